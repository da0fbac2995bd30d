// Stand-in for the Unity engine's WWW: a real HTTP GET, done once it has an answer or has failed.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient _client = new HttpClient();
		readonly CancellationTokenSource _cancel = new CancellationTokenSource();
		readonly Task _request;
		string _text = "";
		string _error;

		public WWW(string url)
		{
			_request = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage _answer = await _client.GetAsync(url, _cancel.Token);
					_text = await _answer.Content.ReadAsStringAsync();
					if (!_answer.IsSuccessStatusCode) _error = (int)_answer.StatusCode + " " + _answer.ReasonPhrase;
				}
				catch (Exception e) { _text = ""; _error = e.Message; }
			});
		}

		public bool isDone { get { return _request.IsCompleted; } }
		public string text { get { return isDone ? _text : ""; } }
		public string error { get { return isDone ? _error : null; } }

		public void Dispose() { _cancel.Cancel(); }
	}
}
