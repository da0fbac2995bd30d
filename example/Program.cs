// The player program: starts the game at Install, runs frames in real time and passes on the
// player's input, read as commands from standard input:
//   click NAME | hold NAME SECONDS | back | pause | resume | wait SECONDS | show [NAME] | quit
// NAME may be a path such as RareItemSlot_3/Bn_MakeItem. The end of the input quits too.
// Settings: --prefs FILE (the PlayerPrefs file, default player.prefs) and --server URL (the
// data server, default http://127.0.0.1:8765/).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class Program
{
	static bool _quit;

	public static void Main(string[] args)
	{
		string _prefs = "player.prefs", _server = "http://127.0.0.1:8765/";
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--prefs") _prefs = args[i + 1];
			else if (args[i] == "--server") _server = args[i + 1].EndsWith("/") ? args[i + 1] : args[i + 1] + "/";
		}
		PlayerPrefs.FilePath = _prefs;
		Application.platform = RuntimePlatform.Android;
		Application.quitting = () => _quit = true;
		Scenes.Register(_server);

		BlockingCollection<string> _commands = new BlockingCollection<string>();
		new Thread(() =>
		{
			string _line;
			while ((_line = Console.ReadLine()) != null) _commands.Add(_line);
			_commands.CompleteAdding();
		}) { IsBackground = true }.Start();

		Stopwatch _clock = Stopwatch.StartNew();
		Engine.LoadScene("Install");
		double _busyUntil = 0;
		GameObject _held = null;
		while (!_quit)
		{
			// One frame per Time.deltaTime of real time.
			double _due = Engine.time + Time.deltaTime;
			int _sleep = (int)((_due - _clock.Elapsed.TotalSeconds) * 1000);
			if (_sleep > 0) Thread.Sleep(_sleep);
			Engine.Step();
			if (Engine.time < _busyUntil) continue;
			if (_held != null) { UICamera.Press(_held, false); _held = null; }
			if (_commands.TryTake(out string _command)) Run(_command.Trim(), ref _busyUntil, ref _held);
			else if (_commands.IsCompleted) _quit = true;
		}
	}

	static void Run(string command, ref double busyUntil, ref GameObject held)
	{
		string[] _words = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (_words.Length == 0) return;
		Console.WriteLine("> " + command);
		string _name = _words.Length > 1 ? _words[1] : null;
		switch (_words[0])
		{
			case "click":
				if (!UICamera.Tap(GameObject.Find(_name))) Console.WriteLine("(" + _name + " can't be tapped)");
				break;
			case "hold":
				GameObject _button = GameObject.Find(_name);
				if (UICamera.Press(_button, true))
				{
					held = _button;
					busyUntil = Engine.time + Seconds(_words, 2);
				}
				else Console.WriteLine("(" + _name + " can't be tapped)");
				break;
			case "back": Input.PressBack(); break;
			case "pause": Engine.Broadcast("OnApplicationFocus", false); break;
			case "resume": Engine.Broadcast("OnApplicationFocus", true); break;
			case "wait": busyUntil = Engine.time + Seconds(_words, 1); break;
			case "show": Show(_name); break;
			case "quit": _quit = true; break;
			default: Console.WriteLine("(unknown command: " + _words[0] + ")"); break;
		}
	}

	static double Seconds(string[] words, int at)
	{
		return words.Length > at && double.TryParse(words[at], NumberStyles.Float, CultureInfo.InvariantCulture, out double s) ? s : 0;
	}

	static void Show(string name)
	{
		GameObject _root = name == null ? null : GameObject.Find(name);
		if (name != null && _root == null) { Console.WriteLine("(no active " + name + ")"); return; }
		foreach (GameObject g in Engine.Objects().Where(g => _root == null || Under(g, _root)))
		{
			UILabel _label = g.GetComponent<UILabel>();
			if (_label != null && _label.text != "") Console.WriteLine(g.name + ": " + _label.text.Replace("\n", " | "));
		}
	}

	static bool Under(GameObject g, GameObject root)
	{
		for (Transform t = g.transform; t != null; t = t.parent) if (t.gameObject == root) return true;
		return false;
	}
}
