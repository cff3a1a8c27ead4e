// Stand-in for UnityEngine (Unity 4 engine API): plain WWW that reads file:// URLs at once and fetches http(s):// with HttpClient in the background. Not the engine.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	// An IEnumerator that waits while !isDone, so `yield return www;` in a coroutine waits for the download.
	public sealed class WWW : System.Collections.IEnumerator
	{
		static readonly HttpClient http = new HttpClient();

		readonly Task<byte[]> _task;
		byte[] _bytes;
		string _error;

		public WWW(string url)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
					_bytes = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring("file://".Length)));
				else if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
					_task = http.GetByteArrayAsync(url);
				else
					_error = "unsupported URL: " + url;
			}
			catch (Exception e)
			{
				_error = e.Message;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public bool isDone
		{
			get
			{
				if (_task == null || !_task.IsCompleted) return _task == null;
				if (_bytes == null && _error == null)
				{
					if (_task.IsCompletedSuccessfully) _bytes = _task.Result;
					else if (_task.IsCanceled) _error = "aborted";
					else _error = _task.Exception.GetBaseException().Message;
				}
				return true;
			}
		}

		public string error { get { return isDone ? _error : null; } }

		public byte[] bytes { get { return isDone && _bytes != null ? _bytes : new byte[0]; } }

		public string text
		{
			get
			{
				using (StreamReader r = new StreamReader(new MemoryStream(bytes), Encoding.UTF8, true)) return r.ReadToEnd();
			}
		}

		object System.Collections.IEnumerator.Current { get { return null; } }
		bool System.Collections.IEnumerator.MoveNext() { return !isDone; }
		void System.Collections.IEnumerator.Reset() { }
	}
}
