using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
	public class GameRulesTests : EngineTest
	{
		readonly ITestOutputHelper output;
		public GameRulesTests(ITestOutputHelper o) { output = o; }

		[Fact]
		public void Explore()
		{
			var err = new StringWriter();
			var old = Console.Error;
			Console.SetError(err);
			try
			{
				Boot.Start(DataFolder);
				Boot.KeepLog = true;
				Boot.RunUntil(() => false, 0.5f);
				output.WriteLine(Boot.Command("press AgreementChecker.DisableAgreementPopup"));
				bool ok = Boot.RunUntil(() => Boot.ReachedMainMenu || SceneManager.GetActiveScene().name.StartsWith("City"), 120f);
				output.WriteLine("main " + ok + " " + SceneManager.GetActiveScene().name + " " + Time.time);
				Boot.RunUntil(() => false, 10f);
				output.WriteLine("main " + ok + " " + SceneManager.GetActiveScene().name + " " + Time.time+" "+MenuSystem.instance.CurrentStateID);
				output.WriteLine("state " + MenuSystem.instance.CurrentStateID);
			}
			finally { Console.SetError(old); }
			output.WriteLine(string.Join("\n", err.ToString().Split('\n').Take(80)));
		}
	}
}
