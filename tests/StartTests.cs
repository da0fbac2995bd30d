// Start: first start and data check, Login, language.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class StartTests
{
	/// <summary>The data server: serves stubs/web, or answers "not xml", or never answers.</summary>
	sealed class DataServer : IDisposable
	{
		/// <summary>
		/// Each request is answered on its own thread, so DataRequests is raised with Interlocked.
		/// </summary>
		readonly HttpListener _http = new HttpListener();
		readonly ManualResetEventSlim _stop = new ManualResetEventSlim();
		public readonly string Url;
		public string Mode = "files";
		public int DataRequests;

		public DataServer()
		{
			// Binding port 0 lets the OS pick a free port; the probe is then stopped and its port
			// given to the HttpListener.
			TcpListener _probe = new TcpListener(IPAddress.Loopback, 0);
			_probe.Start();
			int _port = ((IPEndPoint)_probe.LocalEndpoint).Port;
			_probe.Stop();
			Url = "http://127.0.0.1:" + _port + "/";
			_http.Prefixes.Add(Url);
			_http.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			while (_http.IsListening)
			{
				HttpListenerContext c;
				// GetContext throws once the listener is stopped, which ends the loop.
				try { c = _http.GetContext(); } catch { return; }
				// Answering on separate threads keeps a hung answer from blocking later requests.
				new Thread(() => Answer(c)) { IsBackground = true }.Start();
			}
		}

		void Answer(HttpListenerContext c)
		{
			string _file = Path.GetFileName(c.Request.Url.AbsolutePath);
			// Only requests for the data file are counted, not the version check.
			if (_file == "LoadData_HMD.txt") Interlocked.Increment(ref DataRequests);
			// In hang mode the request waits until Dispose sets _stop.
			if (Mode == "hang") { _stop.Wait(); return; }
			byte[] _body = Mode == "notxml"
				? System.Text.Encoding.UTF8.GetBytes("<html>not xml</html>")
				: File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "web", _file));
			// A failed write, as after Dispose, is swallowed so the thread ends without an error.
			try { c.Response.OutputStream.Write(_body, 0, _body.Length); c.Response.Close(); } catch { }
		}

		/// <summary>
		/// _stop is set first so hung answers return before the listener closes.
		/// </summary>
		public void Dispose() { _stop.Set(); try { _http.Stop(); _http.Close(); } catch { } }
	}

	static string DefaultData { get { return Scenes.Resource("DefaultStateData.xml"); } }

	static string WebFile(string name) { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "web", name)); }

	/// <summary>Starts the player at Install (keeping the save) and waits, in real time, for Login.</summary>
	static void StartToLogin(List<string> scenes = null)
	{
		// Engine.Reset keeps the save, unlike Play.Fresh.
		Engine.Reset();
		Engine.LoadScene("Install");
		// Real time sleeps 20 ms a frame, giving the server threads time to answer.
		Play.Until(() => { scenes?.Add(Engine.sceneName); return Engine.sceneName == "Login"; }, 8, realTime: true);
		// One more frame runs so Login's start-up is done before the test reads it.
		Engine.Step();
	}

	static void WithCulture(string name, Action body)
	{
		CultureInfo _old = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo(name);
		// The culture is restored in finally even when an assert fails.
		try { body(); } finally { CultureInfo.CurrentUICulture = _old; }
	}

	// ---------- play ----------

	[Fact]
	public void FirstStart_SeedsSaveAndStoresNewerServerData()
	{
		using DataServer _server = new DataServer();
		Play.Fresh(_server.Url);
		Engine.LoadScene("Install");
		Play.Until(() => Play.Text("Label_LoadingInfo") == "Data Update...", 5, realTime: true);
		// The save is seeded while data is still updating.
		Assert.Equal("1", PlayerPrefs.GetString("Install"));
		Assert.Equal("1", PlayerPrefs.GetString("MyGold"));
		Assert.StartsWith("Player", PlayerPrefs.GetString("UserId"));
		Play.Until(() => Engine.sceneName == "Login", 5, realTime: true);
		// The served file is stored as-is, at version 1, after one request.
		Assert.Equal(WebFile("LoadData_HMD.txt"), PlayerPrefs.GetString("StateData"));
		Assert.Equal(1, PlayerPrefs.GetInt("StateDataVersion"));
		Assert.True(Play.Logged("New data save complete."));
		Assert.Equal(1, _server.DataRequests);
		Play.NoErrors();
	}

	[Fact]
	public void Login_StartOpensIntroOnFirstRunThenIntroOpensMain()
	{
		Play.Fresh();
		Engine.LoadScene("Install");
		Play.Until(() => Engine.sceneName == "Login", 8, realTime: true);
		// Tapped before SystemDataMgr has told LoginMgr that the data is loaded: nothing happens.
		Play.Click("Bn_Start");
		Play.Wait(1);
		Assert.Equal("Login", Engine.sceneName);
		// The early tap does not set ShowIntro; the second tap sets it and opens Intro.
		Assert.Equal(0, PlayerPrefs.GetInt("ShowIntro"));
		Play.Click("Bn_Start");
		Play.Until(() => Engine.sceneName == "Intro", 2);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowIntro"));
		Play.Until(() => Engine.sceneName == "Main", 5);
		Play.Wait(3);
		Play.NoErrors();
	}

	[Fact]
	public void Language_ButtonStoresChoiceAndNextStartShowsIt()
	{
		WithCulture("en-US", () =>
		{
			Play.Fresh();
			StartToLogin();
			Assert.Equal("Touch to start", Play.Text("Label_TouchToStart"));
			Play.Click("Bn_Lang_kr");
			Assert.Equal("Korean", PlayerPrefs.GetString("CurrentLanguage"));
			// The choice is saved but does not change the open Login screen; the next start shows
			// it.
			Assert.Equal("Touch to start", Play.Text("Label_TouchToStart"));
			StartToLogin();
			Assert.Equal("터치하여 시작", Play.Text("Label_TouchToStart"));
			Play.Click("Bn_Lang_en");
			Assert.Equal("English", PlayerPrefs.GetString("CurrentLanguage"));
			Play.NoErrors();
		});
	}

	// ---------- rules ----------

	[Fact]
	public void SecondStart_SameDataVersion_GoesToMainWithoutDownloadOrIntro()
	{
		using DataServer _server = new DataServer();
		Play.Fresh(_server.Url);
		StartToLogin();
		Assert.Equal(1, _server.DataRequests);
		Play.Click("Bn_Start");
		Play.Until(() => Engine.sceneName == "Main", 8);
		Play.Wait(3);

		// The player starts again on the same save: the version is current, so no download.
		PlayerPrefs.SetString("StateData", DefaultData.Replace("<TapGoldValue>5<", "<TapGoldValue>7<"));
		Debug.Logs.Clear();
		List<string> _scenes = new List<string>();
		StartToLogin(_scenes);
		Assert.True(Play.Logged("Last Version!!"));
		// The version is current, so there is no second download and the change stays.
		Assert.Equal(1, _server.DataRequests);
		Assert.Contains("<TapGoldValue>7<", PlayerPrefs.GetString("StateData"));
		Assert.Equal(1, PlayerPrefs.GetInt("StateDataVersion"));
		Play.Click("Bn_Start");
		Play.Until(() => { _scenes.Add(Engine.sceneName); return Engine.sceneName == "Main"; }, 8);
		Assert.DoesNotContain("Intro", _scenes);
		Play.Wait(3);
		Play.NoErrors();
	}

	[Fact]
	public void DataCheck_ServerDownOrNotXml_GoesOnWithStoredData()
	{
		Play.Fresh();
		StartToLogin();
		// The default server on port 9 is down: a failure is logged and the default data stays at
		// version 0.
		Assert.True(Play.Logged("파일 없음"));
		Assert.Equal(DefaultData, PlayerPrefs.GetString("StateData"));
		Assert.Equal(0, PlayerPrefs.GetInt("StateDataVersion"));

		using DataServer _server = new DataServer { Mode = "notxml" };
		Play.Fresh(_server.Url);
		StartToLogin();
		Assert.True(Play.Logged("파일 없음"));
		Assert.Equal(DefaultData, PlayerPrefs.GetString("StateData"));
		Assert.Equal(0, PlayerPrefs.GetInt("StateDataVersion"));
		// With a reply that is not XML, the check fails before any data request is made.
		Assert.Equal(0, _server.DataRequests);
		Play.NoErrors();
	}

	[Fact]
	public void DataCheck_NoAnswer_TimesOutAfter3SecondsAndReachesLogin()
	{
		using DataServer _server = new DataServer { Mode = "hang" };
		Play.Fresh(_server.Url);
		Engine.LoadScene("Install");
		Play.Until(() => Engine.time >= 2.9, 4, realTime: true);
		// At 2.9 s the loading is still waiting.
		Assert.False(GameObject.Find("PreLoadingLogin").GetComponent<PreLoading>().enabled);
		Assert.Equal("Loading.", Play.Text("Label_LoadingInfo"));
		// Within the next 0.5 s the wait gives up, logs the download failure and enables
		// preloading of Login.
		Play.Until(() => GameObject.Find("PreLoadingLogin").GetComponent<PreLoading>().enabled, 0.5f, realTime: true);
		Assert.True(Play.Logged("다운로드 실패"));
		Play.Until(() => Engine.sceneName == "Login", 2, realTime: true);
		Assert.Equal(DefaultData, PlayerPrefs.GetString("StateData"));
		Assert.Equal(0, PlayerPrefs.GetInt("StateDataVersion"));
		Play.NoErrors();
	}

	[Fact]
	public void Language_SavedWinsElseSystemElseEnglish()
	{
		Play.Fresh();
		WithCulture("sv-SE", () =>
		{
			// A system language without a translation falls back to English.
			StartToLogin();
			Assert.Equal("Touch to start", Play.Text("Label_TouchToStart"));
		});
		WithCulture("ko-KR", () =>
		{
			StartToLogin();
			Assert.Equal("터치하여 시작", Play.Text("Label_TouchToStart"));
			PlayerPrefs.SetString("CurrentLanguage", "English");
			// A saved English choice wins over the Korean system language.
			StartToLogin();
			Assert.Equal("Touch to start", Play.Text("Label_TouchToStart"));
			// An unknown saved value, "Klingon", gives English rather than the system's Korean.
			PlayerPrefs.SetString("CurrentLanguage", "Klingon");
			StartToLogin();
			Assert.Equal("Touch to start", Play.Text("Label_TouchToStart"));
		});
		Play.NoErrors();
	}
}
