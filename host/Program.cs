// The start: plays Unity's part for the game's scripts. It starts the stand-in server, points the engine's host map
// at it, builds each scene the game loads (BootScenes.cs, CityScene.cs), runs the frames in real time (30 a second)
// and reads the player's commands from standard input between frames (Commands.cs).
// At the end of input it runs on until the boot has reached MainMenu and 5 more seconds have passed, then stops
// (exit code 1 if MainMenu is not reached within 60 s after the input ended).
// The game turns Debug output off once SessionHandler wakes (as in its release build); `--log` keeps it on.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using StubServer;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	/// What Unity does at launch, for the host and the tests.
	public static class Boot
	{
		public const float FrameTime = 1f / 30f;
		public static BackendServer Server;
		/// True once the MainMenu scene has been loaded.
		public static bool ReachedMainMenu;
		/// Keeps Debug output on although the game turns it off (SessionHandler.Awake sets logEnabled false).
		public static bool KeepLog;

		/// Uses dataFolder (null: UNITY_DATA_DIR or ./data), starts the stand-in server, maps every host to it,
		/// sets the scene builder and loads AgreementScene.
		public static void Start(string dataFolder)
		{
			if (dataFolder != null) Environment.SetEnvironmentVariable("UNITY_DATA_DIR", Path.GetFullPath(dataFolder));
			if (Server != null) Server.Stop();
			Server = new BackendServer(Path.Combine(Engine.DataFolder, "server"));
			Server.Start();
			Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "*=127.0.0.1:" + Server.Port);
			// The game's plain .NET web calls (MenuSystem's connection check) go through the server's proxy.
			System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy(Server.ProxyUrl);
			Engine.SceneBuilder = BootScenes.Build;
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = DeviceCulture();
			Engine.Reset();
			ReachedMainMenu = false;
			SceneManager.LoadScene("AgreementScene");
		}

		/// The phone's culture (English, US) as the game's runtime there gives it: among a date's formats the first
		/// with a designator is the short date and time ("3/14/2024 2:05 PM"; SessionHandler.CalculateOptimalTime
		/// reads its third word), with plain spaces. This runtime lists the long date forms first and puts a narrow
		/// space before the designator, so the long date takes the short form here.
		static CultureInfo DeviceCulture()
		{
			var culture = (CultureInfo)CultureInfo.GetCultureInfo("en-US").Clone();
			culture.DateTimeFormat.SetAllDateTimePatterns(new[] { "M/d/yyyy" }, 'D');
			culture.DateTimeFormat.SetAllDateTimePatterns(new[] { "h:mm tt" }, 't');
			culture.DateTimeFormat.SetAllDateTimePatterns(new[] { "h:mm:ss tt" }, 'T');
			return culture;
		}

		/// Steps frames of FrameTime (no real-time wait, but the server's answers are waited for: Settle)
		/// until cond holds or maxSeconds of game time have passed; returns cond.
		public static bool RunUntil(Func<bool> cond, float maxSeconds)
		{
			for (float t = 0f; t < maxSeconds; t += FrameTime)
			{
				if (cond()) return true;
				Frame();
				Settle();
			}
			return cond();
		}

		/// Runs one command line as the host does (see Commands.cs), stepping frames quickly; returns its answer.
		public static string Command(string line)
		{
			var output = new StringWriter();
			IEnumerator run = Commands.Run(line, output);
			while (run.MoveNext()) { Frame(); Settle(); }
			return output.ToString();
		}

		/// Between quick frames: a millisecond's pause, and while a web request is out, a wait for its answer (up to 2 s),
		/// as the game's real-time frames would give the server the time to answer.
		static void Settle()
		{
			var clock = Stopwatch.StartNew();
			do Thread.Sleep(1);
			while (Engine.WebCallsInFlight > 0 && clock.ElapsedMilliseconds < 2000);
		}

		/// One frame.
		public static void Frame()
		{
			Commands.Clock += FrameTime;
			if (KeepLog) UnityEngine.Debug.unityLogger.logEnabled = true;
			Engine.Step(FrameTime);
			if (SceneManager.GetActiveScene().name == "MainMenu") ReachedMainMenu = true;
		}

		public static void Stop()
		{
			if (Server != null) Server.Stop();
			Server = null;
		}
	}

	public static class Program
	{
		public static int Main(string[] args)
		{
			var lines = new BlockingCollection<string>();
			var reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null) lines.Add(line);
				lines.CompleteAdding();
			}) { IsBackground = true };

			Boot.KeepLog = Array.IndexOf(args, "--log") >= 0;
			Boot.Start(null);
			Console.WriteLine("host: server on " + Boot.Server.BaseUrl + ", data in " + Engine.DataFolder);
			reader.Start();

			var clock = Stopwatch.StartNew();
			double next = 0;
			IEnumerator running = null;
			float endAt = -1f, inputEnd = -1f;
			int exitCode = 0;
			while (true)
			{
				if (running != null && !running.MoveNext()) running = null;
				string line;
				if (running == null && lines.TryTake(out line))
				{
					if (line.Trim() == "quit") break;
					running = Commands.Run(line, Console.Out);
					if (!running.MoveNext()) running = null;
				}
				if (running == null && lines.IsCompleted)
				{
					if (inputEnd < 0f) inputEnd = Commands.Clock;
					if (endAt < 0f && Boot.ReachedMainMenu) endAt = Commands.Clock + 5f;
					if (endAt >= 0f && Commands.Clock >= endAt) break;
					if (endAt < 0f && Commands.Clock > inputEnd + 60f)
					{
						Console.WriteLine("host: input ended and the boot did not reach MainMenu within 60 s");
						exitCode = 1;
						break;
					}
				}
				Boot.Frame();
				next += Boot.FrameTime * 1000.0;
				double wait = next - clock.Elapsed.TotalMilliseconds;
				if (wait > 0) Thread.Sleep((int)wait);
				else if (wait < -500) next = clock.Elapsed.TotalMilliseconds; // after a long frame (a scene load), no catch-up burst
			}
			PlayerPrefs.Save();
			Boot.Stop();
			Console.WriteLine("host: stopped in scene " + SceneManager.GetActiveScene().name);
			return exitCode;
		}
	}
}
