// Stand-in for UnityEngine.Networking and WWW, made for real with HttpClient. Every request goes to the
// host named by the setting UNITY_WEB_HOST (path and query kept); unset, it ends as a connection error
// without leaving the machine. A request is answered within the frame that sends it.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}

	public class WWW : Networking.UnityWebRequestAsyncOperation
	{
		public string text { get; }
		public string error { get; }
		public WWW(string url, WWWForm form)
		{
			var r = Networking.UnityWebRequest.Post(url, form);
			r.SendWebRequest();
			text = r.downloadHandler.text;
			error = r.error;
		}
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequestAsyncOperation() { isDone = true; progress = 1; }
	}

	public class DownloadHandler
	{
		public string text { get; internal set; } = "";
	}

	public class UnityWebRequest : IDisposable
	{
		public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
		/// <summary>
		/// A request that runs past five seconds throws, and SendWebRequest turns that into a
		/// connection error, unlike Unity, whose requests have no timeout unless one is set.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
		readonly string url;
		readonly WWWForm form;
		public Result result { get; private set; } = Result.InProgress;
		public string error { get; private set; }
		public DownloadHandler downloadHandler { get; } = new DownloadHandler();

		UnityWebRequest(string url, WWWForm form) { this.url = url; this.form = form; }
		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, null);
		public static UnityWebRequest Post(string uri, WWWForm formData) => new UnityWebRequest(uri, formData);
		public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			string host = Environment.GetEnvironmentVariable("UNITY_WEB_HOST");
			if (string.IsNullOrEmpty(host)) return Fail(Result.ConnectionError, "Cannot connect to destination host");
			try
			{
				var target = host.TrimEnd('/') + new Uri(url).PathAndQuery;
				using var answer = form == null ? client.GetAsync(target).Result : client.PostAsync(target, new FormUrlEncodedContent(form.fields)).Result;
				downloadHandler.text = answer.Content.ReadAsStringAsync().Result;
				if (!answer.IsSuccessStatusCode) return Fail(Result.ProtocolError, "HTTP/1.1 " + (int)answer.StatusCode + " " + answer.ReasonPhrase);
				result = Result.Success;
			}
			catch (Exception e) { return Fail(Result.ConnectionError, e.GetBaseException().Message); }
			return new UnityWebRequestAsyncOperation();
		}

		UnityWebRequestAsyncOperation Fail(Result r, string message)
		{
			result = r;
			error = message;
			return new UnityWebRequestAsyncOperation();
		}

		public void Dispose() { }
	}
}
