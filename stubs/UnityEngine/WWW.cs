// Stand-in for the Unity engine: WWW does a real HTTP GET (or POST with bytes) in the background.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>Polled with isDone (or yielded from a coroutine); error is null on success.</summary>
	public class WWW : CustomYieldInstruction
	{
		static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly string m_Url;
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;
		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, byte[] postData) : this(url, postData == null ? null : new ByteArrayContent(postData)) { }
		static readonly List<KeyValuePair<Task, float>> s_Pending = new List<KeyValuePair<Task, float>>();
		/// <summary>
		/// While a request is in flight (for up to 10 s of game time) a frame lasts at least its real length,
		/// so the game's own timeouts, counted in game time, match the clock.
		/// </summary>
		internal static void Pace()
		{
			Task[] pending;
			lock (s_Pending)
			{
				s_Pending.RemoveAll(p => p.Key.IsCompleted || Time.unscaledTime - p.Value > 10f);
				pending = s_Pending.Select(p => p.Key).ToArray();
			}
			if (pending.Length > 0) Task.WaitAny(pending, (int)Math.Ceiling(EngineHost.FrameTime * 1000f));
		}
		WWW(string url, HttpContent post)
		{
			m_Url = url;
			Task task = Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage r = post == null ? await s_Client.GetAsync(url) : await s_Client.PostAsync(url, post))
					{
						m_Bytes = await r.Content.ReadAsByteArrayAsync();
						if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e) { m_Error = e is TaskCanceledException ? "Request timeout" : e.Message; }
				finally { m_Done = true; }
			});
			lock (s_Pending) s_Pending.Add(new KeyValuePair<Task, float>(task, Time.unscaledTime));
		}
		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public override bool keepWaiting { get { return !m_Done; } }
	}
}
