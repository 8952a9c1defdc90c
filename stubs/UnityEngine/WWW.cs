// Stand-in for Unity's engine API (UnityEngine.WWW, WWWForm): not Unity itself.
// Real HTTP through HttpClient, started at construction on a background task. WWW_REDIRECT
// ("from=to,from2=to2") rewrites URL prefixes first. From the frame after its creation on, a request that is
// still running is waited for (up to 30 s) when the game looks at it, so runs do not depend on timing.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();

		public WWWForm() { }
		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}

	public sealed class WWW : IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task m_task;
		readonly int m_frame;
		volatile bool m_done;
		string m_error, m_text = "";
		byte[] m_bytes = new byte[0];
		Texture2D m_texture;

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, form == null ? null : new FormUrlEncodedContent(form.m_fields)) { }
		WWW(string url, HttpContent post)
		{
			m_frame = Time.s_frameCount;
			string target = Redirect(url);
			m_task = Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage r = post == null ? await s_client.GetAsync(target) : await s_client.PostAsync(target, post))
					{
						m_bytes = await r.Content.ReadAsByteArrayAsync();
						m_text = Encoding.UTF8.GetString(m_bytes);
						if (!r.IsSuccessStatusCode) m_error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					Exception inner = e;
					while (inner.InnerException != null) inner = inner.InnerException;
					m_error = inner.Message;
				}
				m_done = true;
			});
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		static string Redirect(string url)
		{
			string pairs = Environment.GetEnvironmentVariable("WWW_REDIRECT");
			if (string.IsNullOrEmpty(pairs) || url == null) return url;
			foreach (string pair in pairs.Split(','))
			{
				int eq = pair.IndexOf('=');
				if (eq <= 0) continue;
				string from = pair.Substring(0, eq).Trim();
				if (url.StartsWith(from, StringComparison.Ordinal)) return pair.Substring(eq + 1).Trim() + url.Substring(from.Length);
			}
			return url;
		}

		// the request is settled from the frame after the one that created it
		bool Settle()
		{
			if (!m_done && Time.s_frameCount > m_frame && !m_task.Wait(TimeSpan.FromSeconds(30)))
			{
				m_error = "timeout";
				m_done = true;
			}
			return m_done;
		}

		internal bool isDone { get { return Settle(); } }
		public string error { get { return Settle() ? m_error : null; } }
		public string text { get { return Settle() ? m_text : ""; } }
		public string data { get { return text; } }
		public Texture2D texture { get { return m_texture ?? (m_texture = new Texture2D()); } }
		public void Dispose() { }
	}
}
