// The start: boots the game and reads typed commands from standard input, one a line.
using System;

namespace Player
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Console.Write(Game.Boot());
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (Game.IsQuit(line))
				{
					break;
				}
				Console.Write(Game.Execute(line));
			}
			Console.Write(Game.Quit());
		}
	}
}
