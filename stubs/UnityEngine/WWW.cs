// Stand-in for Unity's WWW and WWWForm (UnityEngine): real HTTP over System.Net.Http, loopback hosts only, no time-out of its own (as
// Unity's); a request is done at the first frame after its answer (a frame waits a short grace for a fresh one).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		internal readonly List<(string field, byte[] data, string file)> files = new List<(string, byte[], string)>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? throw new ArgumentNullException("value")));   // as Unity's
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) => files.Add((fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat"));

		internal HttpContent Content()
		{
			if (files.Count == 0) return new FormUrlEncodedContent(fields);
			var m = new MultipartFormDataContent();
			foreach (var f in fields) m.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
			foreach (var (field, data, file) in files)
			{
				var b = new ByteArrayContent(data);
				b.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
				m.Add(b, field, file);
			}
			return m;
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };
		const int Grace = 5000;   // ms of real time the frames wait for a fresh request's answer
		readonly Task<(byte[] body, string error)> task;
		readonly CancellationTokenSource cts = new CancellationTokenSource();
		readonly Stopwatch clock = Stopwatch.StartNew();

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			task = Send(url, form);
			Engine.requests.Add(this);
		}

		public string error { get; private set; }
		public bool isDone { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}
		public void LoadImageIntoTexture(Texture2D texture) => texture.LoadImage(bytes);
		public void Dispose() => cts.Cancel();

		async Task<(byte[], string)> Send(string url, WWWForm form)
		{
			try
			{
				var uri = new Uri(url);
				if (!uri.IsLoopback) return (new byte[0], "Cannot connect to destination host");
				var req = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
				if (form != null) req.Content = form.Content();
				using var res = await client.SendAsync(req, cts.Token).ConfigureAwait(false);
				var body = await res.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
				return (body, res.IsSuccessStatusCode ? null : (int)res.StatusCode + " " + res.ReasonPhrase);
			}
			catch (OperationCanceledException) { return (new byte[0], "Request timeout"); }
			catch (UriFormatException) { return (new byte[0], "Malformed URL"); }
			catch (Exception) { return (new byte[0], "Cannot connect to destination host"); }
		}

		internal bool InGrace => !isDone && clock.ElapsedMilliseconds < Grace;

		// Done once answered; waits for the answer only while the request is in its grace.
		internal bool Finish()
		{
			if (!isDone && task.Wait(Math.Max(0, Grace - (int)clock.ElapsedMilliseconds))) { (bytes, error) = task.Result; isDone = true; }
			return isDone;
		}
	}
}
