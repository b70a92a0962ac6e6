// The start: does the engine player's part (scenes, prefabs, frames) and runs typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ElvaLia;
using Eltanix;

namespace Player
{
	/// <summary>
	/// Boots the game as the engine would and runs the commands of the console: wait, keys, press, screen, quit.
	/// </summary>
	public static class Game
	{
		/// <summary>Game time that a key press runs after pressing the key.</summary>
		public const float KeyRunTime = 0.3f;

		/// <summary>
		/// Running total of engine exceptions already reported; NewExceptions compares it with
		/// EngineHost.ExceptionCount so each exception is printed once.
		/// </summary>
		static int ReportedExceptions;

		/// <summary>
		/// Lookups ignore case, and these names win over KeyCode names: "tap" and "space" both
		/// press Space, while "back" and "escape" both press Escape.
		/// </summary>
		static readonly Dictionary<string, KeyCode> ShortKeys = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase)
		{
			{ "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }, { "up", KeyCode.UpArrow },
			{ "down", KeyCode.DownArrow }, { "space", KeyCode.Space }, { "tap", KeyCode.Space },
			{ "escape", KeyCode.Escape }, { "back", KeyCode.Escape },
		};

		/// <summary>
		/// Resets the engine, registers the scenes and prefabs, loads scene 0 and runs a couple of frames.
		/// Returns the exceptions the game raised meanwhile, one a line.
		/// </summary>
		public static string Boot()
		{
			// The engine reset and the counter reset belong together, so the first report counts
			// from this boot.
			EngineHost.Reset();
			ReportedExceptions = 0;
			// Scenes and prefabs are registered before scene 0 loads, so anything the scene loads
			// by index or path can already be found.
			Scenes.Register();
			Prefabs.Register();
			SceneManager.LoadScene(0);
			// Two frames let the loaded scene's scripts run before the boot report is taken.
			EngineHost.RunFrames(2);
			return NewExceptions();
		}

		public static bool IsQuit(string line)
		{
			// Null counts as empty, and surrounding spaces and case are ignored, so " EXIT "
			// quits.
			string l = (line ?? "").Trim();
			return l.Equals("quit", StringComparison.OrdinalIgnoreCase) || l.Equals("exit", StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Runs one command line and returns what it prints.
		/// </summary>
		public static string Execute(string line)
		{
			// A null separator splits on any whitespace, and empty entries are dropped, so "press
			// A.B" gives three words.
			string[] words = (line ?? "").Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and quit words print nothing here; ending the session is left to the
			// caller.
			if (words.Length == 0 || IsQuit(line))
			{
				return "";
			}
			string result;
			try
			{
				result = Run(words);
			}
			catch (Exception e)
			{
				// A failing command never ends the session; its innermost wrapped exception
				// becomes one "error:" line.
				result = "error: " + Inner(e).GetType().Name + ": " + Inner(e).Message + "\n";
			}
			// Exceptions the engine caught while the command ran are appended after its own
			// output.
			return result + NewExceptions();
		}

		static string Run(string[] words)
		{
			// Only the command word is lowered; arguments keep their case for the type, method and
			// value lookups.
			string cmd = words[0].ToLowerInvariant();
			if (cmd == "wait")
			{
				float seconds;
				// Exactly one non-negative number is accepted, read with the invariant culture so
				// "0.5" parses in any locale.
				if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
				{
					return "usage: wait N (seconds of game time)\n";
				}
				EngineHost.Run(seconds);
				return "";
			}
			// The command words are checked before key names, so they cannot be shadowed by a key.
			if (cmd == "screen")
			{
				return Screen();
			}
			if (cmd == "press")
			{
				return Press(words);
			}
			if (words.Length == 1)
			{
				KeyCode key;
				// Read as short name OR (KeyCode name AND not an integer). Enum.TryParse also
				// accepts numbers, so "32" would become a raw KeyCode value without the IsNumber
				// check. A word like "a" parses to KeyCode.A.
				if (ShortKeys.TryGetValue(words[0], out key) || Enum.TryParse(words[0], true, out key) && !IsNumber(words[0]))
				{
					EngineHost.PressKey(key);
					// Each key press is followed by KeyRunTime of game time, so the press is
					// handled before the next command.
					EngineHost.Run(KeyRunTime);
					return "";
				}
			}
			return "unknown command: " + string.Join(" ", words) + " (wait N, a key name, press Type.Method [args], screen, quit)\n";
		}

		static bool IsNumber(string s)
		{
			int n;
			return int.TryParse(s, out n);
		}

		#region press

		/// <summary>
		/// Calls a public method of the active component whose type is named, as its button would.
		/// </summary>
		static string Press(string[] words)
		{
			// A dot is needed after at least one character, so ".Close" and "Close" both get the
			// usage line.
			if (words.Length < 2 || words[1].IndexOf('.') <= 0)
			{
				return "usage: press Type.Method [args] (or press ObjectName/Type.Method [args])\n";
			}
			// The split is at the last dot, so "Ns.Window.Close" gives type "Ns.Window", which is
			// matched against FullName, and method "Close".
			int dot = words[1].LastIndexOf('.');
			string typeName = words[1].Substring(0, dot);
			string methodName = words[1].Substring(dot + 1);
			string[] args = words.Skip(2).ToArray();

			// "Name/Type" picks the component on the object of that name; pop-up windows come before what lies under them.
			string objectName = null;
			// "Shop/UIManager.Close" limits the search to objects named "Shop"; the last slash is
			// used, so a name may itself contain slashes.
			int slash = typeName.LastIndexOf('/');
			if (slash >= 0)
			{
				objectName = typeName.Substring(0, slash);
				typeName = typeName.Substring(slash + 1);
			}
			// OrderBy is stable: components under a PopUpManager sort first with key 0, others
			// keep their found order, and found[0] is the target.
			List<MonoBehaviour> found = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()
				.Where(c => c != null && c.isActiveAndEnabled && (c.GetType().Name == typeName || c.GetType().FullName == typeName)
					&& (objectName == null || c.gameObject.name == objectName))
				.OrderBy(c => c.GetComponentInParent<ElvaLia.PopUpManager>() != null ? 0 : 1).ToList();
			if (found.Count == 0)
			{
				// With nothing found, it tells apart a type that exists but is not active on
				// screen from a name that matches no loaded type at all.
				bool known = AppDomain.CurrentDomain.GetAssemblies().Any(a => SafeTypes(a).Any(t => t.Name == typeName || t.FullName == typeName));
				return known ? "no active " + (objectName != null ? objectName + "/" : "") + typeName + " on screen\n" : "unknown type: " + typeName + "\n";
			}
			Type type = found[0].GetType();
			// Static methods are included; for those, Invoke ignores the target.
			List<MethodInfo> methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Where(m => m.Name == methodName).ToList();
			if (methods.Count == 0)
			{
				return "unknown method: " + type.Name + "." + methodName + "\n";
			}
			// The first overload that takes this many words wins, which needs enough required
			// parameters and convertible types for the words given.
			MethodInfo method = methods.FirstOrDefault(m => Fits(m, args.Length));
			if (method == null)
			{
				// Lists each distinct accepted count, for example "takes 1 or 0-2 argument(s)".
				return type.Name + "." + methodName + " takes " + string.Join(" or ", methods.Select(m => Arity(m)).Distinct()) + " argument(s)\n";
			}
			ParameterInfo[] ps = method.GetParameters();
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				if (i < args.Length)
				{
					object value;
					if (!TryConvert(args[i], ps[i].ParameterType, out value))
					{
						return "cannot read '" + args[i] + "' as " + ps[i].ParameterType.Name + " for " + ps[i].Name + "\n";
					}
					values[i] = value;
				}
				else
				{
					// Fits guaranteed the words cover every required parameter, so only optional
					// ones reach here and they get their declared defaults.
					values[i] = ps[i].DefaultValue;
				}
			}
			MonoBehaviour target = found[0];
			// The button that calls the method (the object's own, or the window's "<Method>Button") must be on and enabled.
			Transform own = target.transform.Find(methodName + "Button");
			Button button = own != null ? own.GetComponent<Button>() : target.GetComponent<Button>();
			// A non-interactable button refuses the call, as a greyed-out button would; with no
			// button at all the method is called anyway.
			if (button != null && !button.IsInteractable())
			{
				return "the button " + button.gameObject.name + " is off\n";
			}
			try
			{
				method.Invoke(target, values);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = Inner(e);
				// Only the first "at " frame is kept, giving one line that points at where the
				// game code threw.
				string at = (inner.StackTrace ?? "").Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("at "));
				return "error in " + type.Name + "." + methodName + ": " + inner.GetType().Name + ": " + inner.Message + (at != null ? " (" + at + ")" : "") + "\n";
			}
			return "";
		}

		static IEnumerable<Type> SafeTypes(Assembly a)
		{
			try
			{
				// ReflectionTypeLoadException still carries the types that did load, with nulls
				// for the rest, so a partly broken assembly is searched as far as it can be.
				return a.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return e.Types.Where(t => t != null);
			}
		}

		static bool Fits(MethodInfo m, int count)
		{
			ParameterInfo[] ps = m.GetParameters();
			int required = ps.Count(p => !p.IsOptional);
			// Only the parameters actually supplied must be of a convertible type; omitted
			// optional ones may be any type.
			return count >= required && count <= ps.Length && ps.Take(count).All(p => Convertible(p.ParameterType));
		}

		static string Arity(MethodInfo m)
		{
			ParameterInfo[] ps = m.GetParameters();
			int required = ps.Count(p => !p.IsOptional);
			// "2" when every parameter is required, and "1-3" for one required of three.
			return required == ps.Length ? ps.Length.ToString() : required + "-" + ps.Length;
		}

		static bool Convertible(Type t)
		{
			return t == typeof(string) || t == typeof(int) || t == typeof(float) || t == typeof(bool) || t == typeof(double) || t == typeof(long) || t.IsEnum;
		}

		static bool TryConvert(string s, Type t, out object value)
		{
			value = null;
			try
			{
				if (t == typeof(string))
				{
					value = s;
				}
				else if (t.IsEnum)
				{
					value = Enum.Parse(t, s, true);
				}
				else if (t == typeof(bool))
				{
					// "1" and bool.Parse's "true"/"false" (any case) are read; any other text, "0"
					// included, fails.
					value = s == "1" || bool.Parse(s);
				}
				else
				{
					// Int, long, float and double are parsed with the invariant culture; any
					// exception from these branches means the text cannot be read.
					value = Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		static Exception Inner(Exception e)
		{
			// Reflection can nest wrappers, so unwrapping repeats until a real exception or one
			// without an inner one.
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			return e;
		}

		#endregion

		#region screen

		/// <summary>
		/// The scene, the game mode, the open pop-ups, every active text and, during a run, the player and the boss.
		/// </summary>
		public static string Screen()
		{
			StringBuilder sb = new StringBuilder();
			Scene scene = SceneManager.GetActiveScene();
			// The scene is named by SceneEnum when its build index has a member, otherwise by the
			// scene's own name.
			sb.Append("scene: ").Append(scene.buildIndex).Append(' ').Append(Enum.GetName(typeof(SceneEnum), scene.buildIndex) ?? scene.name).Append('\n');

			GameMode mode = CurrentMode();
			sb.Append("mode: ").Append(mode == null ? "None" : (Enum.GetName(typeof(Ben10GameModeType), mode.GameModeType) ?? mode.GameModeType.ToString())).Append('\n');
			sb.Append("popups: ").Append(string.Join(", ", OpenPopUps())).Append('\n');

			// Only objects active in the hierarchy are listed; line breaks in a text become " | "
			// so each text stays on one output line.
			foreach (GameObject go in EngineHost.AllSceneObjects())
			{
				if (go == null || !go.activeInHierarchy)
				{
					continue;
				}
				foreach (Text text in go.GetComponents<Text>())
				{
					if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
					{
						sb.Append("  ").Append(go.name).Append(": ").Append(text.text.Replace("\n", " | ")).Append('\n');
					}
				}
				Button button = go.GetComponent<Button>();
				if (button != null && !button.IsInteractable())
				{
					sb.Append("  ").Append(go.name).Append(": (button off)\n");
				}
			}

			// The player line exists only in the Gameplay mode with a player present, and the boss
			// is reported only then.
			string player = PlayerLine(mode);
			if (player != null)
			{
				sb.Append(player).Append('\n');
				Ben10BossEnemyController boss = UnityEngine.Object.FindObjectOfType<Ben10BossEnemyController>();
				if (boss != null)
				{
					Vector3 p = boss.transform.position;
					string state = boss.ActiveStates != null ? boss.ActiveStates.Id + " " + boss.ActiveStates.GetType().Name : "None";
					// Each hex projectile adds its own " (x,y,z)" with up to two decimals; with
					// none, "shots:" stays empty.
					string shots = string.Concat(UnityEngine.Object.FindObjectsOfType<Ben10HexProjectile>().Select(s => string.Format(CultureInfo.InvariantCulture, " ({0:0.##},{1:0.##},{2:0.##})", s.transform.position.x, s.transform.position.y, s.transform.position.z)));
					sb.AppendFormat(CultureInfo.InvariantCulture, "boss: {0} lives={1} state={2} pos=({3:0.##},{4:0.##},{5:0.##}) shots:{6}\n", boss.name, boss.BossData.Lives, state, p.x, p.y, p.z, shots);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// The game manager's current mode, read without searching the scene (screen changes nothing).
		/// </summary>
		static GameMode CurrentMode()
		{
			// An enabled GameManager is preferred, and any GameManager is used otherwise.
			GameManager manager = UnityEngine.Object.FindObjectsOfType<GameManager>().FirstOrDefault(m => m != null && m.enabled)
				?? UnityEngine.Object.FindObjectOfType<GameManager>();
			if (manager == null)
			{
				return null;
			}
			// The mode is read from a private field by reflection; if the field is gone the mode
			// shows as None.
			FieldInfo field = typeof(GameManager).GetField("_currentGameMode", BindingFlags.NonPublic | BindingFlags.Instance);
			GameMode mode = field == null ? null : field.GetValue(manager) as GameMode;
			return mode != null ? mode : null;
		}

		/// <summary>
		/// Names of the open pop-up windows (active window managers), by their pop-up id.
		/// </summary>
		static IEnumerable<string> OpenPopUps()
		{
			List<string> names = new List<string>();
			foreach (UIManager popUp in UnityEngine.Object.FindObjectsOfType<UIManager>())
			{
				// Only active, enabled UIManagers under a PopUpManager count as open pop-ups.
				if (popUp != null && popUp.isActiveAndEnabled && popUp.GetComponentInParent<ElvaLia.PopUpManager>() != null)
				{
					names.Add(Enum.GetName(typeof(Ben10PopUpType), popUp.PopUpType) ?? popUp.gameObject.name);
				}
			}
			return names;
		}

		static string PlayerLine(GameMode mode)
		{
			if (mode == null || mode.GameModeType != (int)Ben10GameModeType.Gameplay)
			{
				return null;
			}
			Ben10PlayerController player = UnityEngine.Object.FindObjectOfType<Ben10PlayerController>();
			if (player == null)
			{
				return null;
			}
			Vector3 p = player.transform.position;
			string state = "None";
			// Only the first active state is shown, named by Ben10PlayerStateEnum when its id has
			// a member.
			if (player.ActiveStates != null && player.ActiveStates.Count > 0 && player.ActiveStates[0] != null)
			{
				int id = player.ActiveStates[0].Id;
				state = Enum.GetName(typeof(Ben10PlayerStateEnum), id) ?? id.ToString();
			}
			string character = player.CurrentCharacter != null ? player.CurrentCharacter.Id : "none";
			// -1 marks a player without controller data.
			int lane = player.Data != null ? player.Data.ActualLane : -1;
			return string.Format(CultureInfo.InvariantCulture, "player: lane={0} pos=({1:0.##},{2:0.##},{3:0.##}) state={4} character={5}",
				lane, p.x, p.y, p.z, state, character);
		}

		#endregion

		/// <summary>
		/// Exceptions the engine caught in the game's code since the last report, one a line.
		/// </summary>
		static string NewExceptions()
		{
			// Only the newest exceptions since the last report are printed, capped by how many the
			// engine still keeps. For a count of 7, 4 reported and 5 kept, fresh is 3, the first 2
			// kept are skipped, and the last 3 are printed.
			int fresh = Math.Min(EngineHost.ExceptionCount - ReportedExceptions, EngineHost.LastExceptions.Count);
			ReportedExceptions = EngineHost.ExceptionCount;
			StringBuilder sb = new StringBuilder();
			foreach (string e in EngineHost.LastExceptions.Skip(EngineHost.LastExceptions.Count - Math.Max(fresh, 0)))
			{
				string[] lines = e.Split('\n');
				sb.Append("exception: ").Append(lines[0].Trim());
				string at = lines.Skip(1).Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("at "));
				if (at != null)
				{
					sb.Append(" (").Append(at).Append(')');
				}
				sb.Append('\n');
			}
			return sb.ToString();
		}

		/// <summary>
		/// Ends the game as the application quitting does (OnApplicationQuit to every script).
		/// </summary>
		public static string Quit()
		{
			// Exceptions thrown by the quit handlers are reported like any command's.
			EngineHost.Quit();
			return NewExceptions();
		}
	}
}
