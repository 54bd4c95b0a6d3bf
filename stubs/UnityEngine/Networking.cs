// Stand-in for the Unity engine: WWW and UnityWebRequest, real HTTP through one shared HttpClient (it honours HTTP_PROXY), observed from the player loop.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace UnityEngine.StandIn
{
	static class Http
	{
		static readonly HttpClient s_Client = new HttpClient();

		internal sealed class Result { internal byte[] Data = new byte[0]; internal long Code; internal string Status, Error; internal volatile float Progress; }

		internal static Task<Result> Get(string url, Result r, CancellationToken ct) => Task.Run(async () =>
		{
			try
			{
				var uri = new Uri(url);
				if (uri.IsFile) { r.Data = await File.ReadAllBytesAsync(uri.LocalPath, ct); return r; }
				using HttpResponseMessage resp = await s_Client.GetAsync(uri, HttpCompletionOption.ResponseHeadersRead, ct);
				r.Code = (long)resp.StatusCode;
				r.Status = (int)resp.StatusCode + " " + resp.ReasonPhrase;
				long? len = resp.Content.Headers.ContentLength;
				using Stream s = await resp.Content.ReadAsStreamAsync(ct);
				var m = new MemoryStream();
				var buf = new byte[81920];
				int n;
				while ((n = await s.ReadAsync(buf, 0, buf.Length, ct)) > 0)
				{
					m.Write(buf, 0, n);
					if (len > 0) r.Progress = (float)m.Length / len.Value;
				}
				r.Data = m.ToArray();
			}
			catch (Exception e) { r.Error = e.Message; r.Code = 0; }
			return r;
		});
	}
}

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		readonly Http.Result m_Result = new Http.Result();
		readonly Task<Http.Result> m_Task;

		public WWW(string url) { this.url = url; m_Task = Http.Get(url, m_Result, m_Cancel.Token); }
		public string url { get; }
		public bool isDone => m_Task.IsCompleted;
		public override bool keepWaiting => !isDone;
		public float progress => isDone ? 1f : m_Result.Progress;
		public string error => !isDone ? null : m_Result.Error ?? (m_Result.Code >= 400 ? m_Result.Status : null);
		public byte[] bytes => isDone ? m_Result.Data : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public void Dispose() => m_Cancel.Cancel();
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		internal readonly Http.Result m_Result = new Http.Result();
		Task<Http.Result> m_Task;
		readonly uint m_Version;

		UnityWebRequest(string url, uint version) { this.url = url; m_Version = version; downloadHandler = new DownloadHandlerAssetBundle { m_Request = this }; }
		public string url { get; }
		public DownloadHandler downloadHandler { get; }

		/// <summary>
		/// The crc argument is ignored here, unlike Unity, which checks a nonzero crc against the
		/// downloaded bundle and logs an error without loading the bundle when they differ.
		/// </summary>
		public static UnityWebRequest GetAssetBundle(string uri, uint version, uint crc) => new UnityWebRequest(uri, version);

		// Serves the cached copy when this version of the bundle is cached, else downloads and caches it.
		public AsyncOperation Send()
		{
			string cache = Caching.CachePath(url, (int)m_Version);
			m_Task = File.Exists(cache)
				? Task.Run(() => { m_Result.Data = File.ReadAllBytes(cache); return m_Result; })
				: Http.Get(url, m_Result, m_Cancel.Token).ContinueWith(t =>
				{
					if (t.Result.Error == null && t.Result.Code < 400) { Directory.CreateDirectory(Path.GetDirectoryName(cache)); File.WriteAllBytes(cache, t.Result.Data); }
					return t.Result;
				});
			return new AsyncOperation { m_IsDone = () => isDone };
		}

		public bool isDone => m_Task != null && m_Task.IsCompleted;
		public string error => !isDone ? null : m_Result.Error ?? (m_Result.Code >= 400 ? "HTTP/1.1 " + m_Result.Status : null);
		public float downloadProgress => isDone ? 1f : m_Task == null ? -1f : m_Result.Progress;
		public void Dispose() => m_Cancel.Cancel();
	}

	public class DownloadHandler
	{
		internal UnityWebRequest m_Request;
	}

	public sealed class DownloadHandlerAssetBundle : DownloadHandler
	{
		AssetBundle m_Bundle;

		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle != null || !m_Request.isDone || m_Request.error != null) return m_Bundle;
				try { m_Bundle = new AssetBundle(m_Request.m_Result.Data, Path.GetFileName(new Uri(m_Request.url).AbsolutePath)); }
				catch (InvalidDataException) { Debug.LogError("Failed to decompress data for the AssetBundle '" + m_Request.url + "'."); }
				return m_Bundle;
			}
		}

		public static AssetBundle GetContent(UnityWebRequest www) => ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle;
	}
}
