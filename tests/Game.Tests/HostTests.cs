using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// The host (Host.Boot) from a fresh data folder, played with the player's commands only (the game's own button
	/// handlers, taps and drags): the agreement, the guest login against the stand-in server, the demo level the game
	/// sends a fresh player to, the level map's "tap level 1" hint, then the main menu, City1 and its level 1.
	/// </summary>
	public class HostTests : EngineTest
	{
		[Fact]
		public void FreshPlayerBootsToTheMainMenuThroughTheFirstTimeFlow()
		{
			ToMainMenu();
			Assert.Equal("CitySelectionState", Say("show MenuSystem.CurrentStateID"));
			Assert.Equal("True", Say("show Global.IsDemoLevelCompleted"));
			Assert.Equal("False", Say("show ServerDataHandler.OpenDemoLevel"));
		}

		[Fact]
		public void CityAndLevelChosenCustomersArriveOneIsServedAndPays()
		{
			ToMainMenu();
			Say("press CitySelectionState.OnSelectCity 0");
			Until(() => Shows("City1", StateID.LevelSelectionState), 20f, "City1's level map");
			Say("press LevelSelection.SelectLevel 0");
			Until(() => State() == StateID.InGameState && Waiting() != null, 20f, "a customer");
			Assert.Equal("1", Say("show Global.levelNumber"));
			string customer = Waiting();
			// Level 1's first customer orders red sauce pasta.
			Say("tap " + Shown("Ingredient0_"));
			Say("tap " + Shown("Ingredient1_Raw"));
			Until(() => Shown("Ingredient1_Cooked") != null, 20f, "the sauce");
			Say("drag " + Shown("Ingredient1_Cooked") + " Plate1");
			Say("drag Plate1 " + customer);
			Say("wait 2");
			Assert.Equal("0", Say("show GameManager.coinsCollected"));
			Say("tap Coin_Gold");
			Assert.True(int.Parse(Say("show GameManager.coinsCollected")) > 0, "the customer did not pay");
		}

		/// A returning guest whose device holds other coins than the cloud's record is asked which to keep (the splash's
		/// sync popup); the device's side chosen, the game goes on and the cloud gets the device's coins.
		[Fact]
		public void ReturningGuestWhoseDeviceDiffersFromTheCloud_PicksASideInThePopup()
		{
			Play.ToMainMenu(DataFolder);
			string user = "guest:" + Miveria.PBManager.User.id;
			Until(() => Boot.Server.Users.Get(user, "-1") != null, 20f, "the record in the cloud");
			GameManager.TC += 40;
			PlayerPrefs.Save();
			// A new launch: the app data is read again at its login.
			Miveria.PBManager.FetchAppData = false;
			GameData.isAllGameDataInit = false;
			Boot.Start(DataFolder);
			Until(() => SceneManager.GetActiveScene().name == "Splash" && ServerDataHandler.instance.facebookButtonParent.activeSelf, 60f, "the sign-in buttons");
			Say("press ServerDataHandler.GuestLogin");
			Until(() => GoogleCloudSave.instance.resetSyncPopUp.activeSelf, 20f, "the conflict popup");
			Assert.False(Boot.RunUntil(() => SceneManager.GetActiveScene().name != "Splash", 3f), "the game went on without the player's pick");
			Say("press GoogleCloudSave.OnClickSelectSyncOption 2");
			Say("press GoogleCloudSave.OnClickConfirm");
			Until(() => Boot.ReachedMainMenu, 30f, "the main menu");
			Assert.Equal(40, GameManager.TC);
			Until(() => Boot.Server.Users.Get(user, "-1").StartsWith("{\"coins\":40,"), 20f, "the device's coins in the cloud");
		}

		/// The third city, unlocked on the city map, is downloaded (its bundle from the stand-in server) and shown; once a
		/// later build expects a newer bundle, the main menu downloads it again.
		[Fact]
		public void CityBundle_DownloadsWhenTheCityIsUnlocked_AndIsUpdatedWhenItsVersionChanges()
		{
			Play.ToMainMenu(DataFolder);
			Global.cityID = 2;
			GameManager.TC = Global.unlockCityCoinsRequired[2];
			GameManager.TG = Global.unlockCityGemsRequired[2];
			Say("press CitySelectionState.OnClickUnlockCityButton");
			// Marked downloaded once its bundle has loaded.
			Until(() => Global.citiesDownloaded[2], 10f, "the city's bundle");
			Assert.True(System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "assetCity3")));
			// The version of the bundle this build expects is kept with it.
			Assert.Equal(1, PlayerPrefs.GetInt("bundleVersion2"));

			Global.bundleVersion[2]++;
			try
			{
				MenuSystem.instance.changeState(StateID.MainMenuState, true);
				Assert.True(MainMenuState.instance.assetDownloadingScreen.activeSelf, "the update screen");
				Until(() => PlayerPrefs.GetInt("bundleVersion2") == Global.bundleVersion[2] && State() == StateID.CitySelectionState, 20f, "the update");
			}
			finally { Global.bundleVersion[2]--; }
		}

		/// An achievement's reward claimed: its coins and XP fly to the HUD and are paid once.
		[Fact]
		public void AchievementRewardClaimed_ItsCoinsAndXPArePaidOnce()
		{
			Play.ToMainMenu(DataFolder);
			var achievement = CustomAchievementsManager.customAchievements[0];
			achievement.isUnlocked = true;
			int coins = GameManager.TC, xp = PlayerExperience.PX;
			Say("press CustomAchievementsManager.ClaimAchievements 0 MenuSystem MenuSystem");
			Until(() => GameManager.TC > coins && PlayerExperience.PX > xp && UnityEngine.Object.FindObjectsOfType<MoveCollectable>().Length == 0, 10f, "the reward");
			Assert.Equal(coins + achievement.coins, GameManager.TC);
			Assert.Equal(xp + achievement.xp, PlayerExperience.PX);
		}

		/// From a fresh data folder to the main menu as a fresh player gets there: agreement, guest login, the demo
		/// level (three customers), its result's exit, City1's level map with the "tap level 1" hint, level 1, and
		/// home from its pause menu.
		private void ToMainMenu()
		{
			// Statics an earlier test in this process may have left (a fresh process starts with these).
			Global.cityID = 0;
			Global.isGamePlayState = false;
			Global.loadLevelSelectionScreen = Global.loadCitySelectionState = Global.loadCitySelectionStateFromIngame = false;
			Global.loadExteriorUpgradeScreen = Global.loadInteriorUpgradeScreen = false;
			MenuSystem.isBackDisabled = false;
			CitySelectionState.isPlayButtonClicked = false;
			Time.timeScale = 1f;
			// The kitchen's upgrade levels, read again from the fresh PlayerPrefs (an earlier test may have bought some).
			if (UpgradeManager.applianceUpgradePerCity != null) UpgradeManager.LoadUpgradeLevel();
			Boot.Start(DataFolder);
			Until(() => SceneManager.GetActiveScene().name == "AgreementScene", 2f, "the agreement");
			Say("wait 1");
			Say("press AgreementChecker.DisableAgreementPopup");
			Until(() => ServerDataHandler.instance != null && ServerDataHandler.instance.facebookButtonParent.activeSelf, 60f, "the sign-in buttons");
			Say("press ServerDataHandler.GuestLogin");

			// The demo level: pasta for the first customer, coffee for the next two.
			Until(() => Hint() == InGameBoardingIDs.tapOnPastaMsg, 60f, "the demo level");
			Assert.Equal("City1", Say("show scene"));
			Say("tap " + Shown("Ingredient0_"));
			Until(() => Hint() == InGameBoardingIDs.tapOnRedSauceMsg, 5f, "the sauce hint");
			Say("tap " + Shown("Ingredient1_Raw"));
			Until(() => Hint() == InGameBoardingIDs.tapNPourRedSauceMsg, 20f, "the cooked sauce");
			Say("drag " + Shown("Ingredient1_Cooked") + " Plate1");
			Say("drag Plate1 " + Waiting());
			Say("wait 2");
			Say("tap Coin_Gold");
			Until(() => Hint() == InGameBoardingIDs.coffeeReadyTapAndHandOverMsg, 30f, "the coffee hint");
			Say("drag \"Main Beverage\" " + Waiting());
			Say("wait 2");
			Say("tap Coin_Gold");
			Say("wait 12");
			// The cup that is ready (three machines, each cup named "Main Beverage"), onto the customer at the counter.
			BeverageDispenser cup = null;
			Until(() => Waiting() != null && (cup = BeverageManager.instance.colaDispencer.FirstOrDefault(d => d.gameObject.activeInHierarchy
				&& d.GetComponent<SpriteRenderer>().enabled)) != null, 30f, "the last coffee customer and a ready cup");
			Play.Drag(cup.transform.position, GameObject.Find(Waiting()).transform.position);
			Say("wait 2");
			Say("tap Coin_Gold");
			Until(() => State() == StateID.LevelResultState && Hint() == InGameBoardingIDs.LevelResultHandOnBoarding, 10f, "the demo's result");

			// The result's exit takes a fresh player to City1's level map, where the hint wants level 1 tapped.
			Say("press LevelResultState.ExitInGame");
			Until(() => Hint() == InGameBoardingIDs.LevelSelectionTapLevel1Again && State() == StateID.LevelSelectionState, 20f, "the level 1 hint");
			Say("press LevelSelection.SelectLevel 0");
			Until(() => State() == StateID.InGameState && Global.isWelcomingOnBoardingDone, 20f, "level 1");
			Say("press InGameState.OnClickPauseButton");
			Until(() => State() == StateID.PauseMenuState, 5f, "the pause menu");
			Say("press PauseMenuState.OnClickPauseScreenEvents 3");
			Until(() => Shows("MainMenu", StateID.CitySelectionState), 20f, "the main menu");
		}

		/// The customer at the counter (not walking off), as the player sees it; null when none.
		private static string Waiting()
		{
			MoveCustomer waiting = null;
			foreach (MoveCustomer c in UnityEngine.Object.FindObjectsOfType<MoveCustomer>())
				if (c.isActiveAndEnabled && !c.isGoing && !c.isComing && waiting == null) waiting = c;
			return waiting != null ? waiting.name : null;
		}

		/// The name of the shown object (of the kitchen's upgrade level) whose name starts with prefix.
		private static string Shown(string prefix)
		{
			foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
				foreach (Transform t in root.GetComponentsInChildren<Transform>())
					if (t.name.StartsWith(prefix)) return t.name;
			return null;
		}

		/// Runs a command line as the host does; returns its answer without the "= ".
		private static string Say(string line)
		{
			string answer = Boot.Command(line).Trim();
			Assert.True(answer.StartsWith("= "), line + " -> " + answer);
			return answer.Substring(2);
		}

		private static void Until(Func<bool> cond, float maxSeconds, string what)
		{
			Assert.True(Boot.RunUntil(cond, maxSeconds), "never reached " + what + " (scene " + SceneManager.GetActiveScene().name
				+ ", screen " + State() + ", hint " + Hint() + ", coins " + GameManager.coinsCollected + ")");
		}

		/// The scene shows the screen and takes taps: its loading cloud has opened.
		private static bool Shows(string scene, StateID screen)
		{
			return SceneManager.GetActiveScene().name == scene && State() == screen && !MenuSystem.instance.cloudObject.activeInHierarchy;
		}

		private static StateID State() { return MenuSystem.instance != null ? MenuSystem.instance.CurrentStateID : (StateID)(-1); }

		private static InGameBoardingIDs Hint() { return OnBoarding.instance != null ? OnBoarding.instance.currentBoardingID : InGameBoardingIDs.defaultID; }

		public override void Dispose()
		{
			Boot.Stop();
			base.Dispose();
		}
	}
}
