using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
	/// The screen state machine (MenuSystem.changeState) and the pause screen, in the game started as the host starts it.
	public class MenuTests : EngineTest
	{
		public override void Dispose()
		{
			Play.Leave();
			base.Dispose();
		}

		[Fact]
		public void Pause_StopsTheLevelClock_AndResumeTakesThePlayerBackToTheLevel()
		{
			Play.ToLevel(DataFolder, 0);
			PauseMenuState pause = MenuSystem.instance.GetComponent<PauseMenuState>();
			// The buttons as the host presses them (an exception in a listener is logged, as Unity does).
			Boot.Command("press InGameState.OnClickPauseButton");
			Assert.Equal(StateID.PauseMenuState, Play.Screen());
			Assert.Equal(StateID.InGameState, pause.backID);
			Assert.Equal(0f, Time.timeScale);
			Assert.True(pause.pauseMenu.activeSelf);
			float left = GameManager.instance.timeRemaining;
			RunUntil(() => false, 2f);
			Assert.Equal(left, GameManager.instance.timeRemaining);

			// The resume button: back to the level (a one-argument changeState), the pause screen gone, the clock running.
			Boot.Command("press PauseMenuState.OnClickPauseScreenEvents 0");
			Assert.Equal(StateID.InGameState, Play.Screen());
			Assert.Equal(1f, Time.timeScale);
			Assert.False(pause.pauseMenu.activeSelf);
			Assert.False(pause.enabled);
			RunUntil(() => false, 1f);
			Assert.True(GameManager.instance.timeRemaining < left);
		}

		/// The splash's sync popup, as HostTests' returning guest meets it, but the cloud holds more coins: the device's
		/// side picked, the confirmation asks first (the cloud's coins would be lost).
		[Fact]
		public void CloudConflict_TheCloudHoldsMoreCoins_PickingTheDeviceAsksFirst()
		{
			Play.ToMainMenu(DataFolder);
			string user = "guest:" + Miveria.PBManager.User.id;
			GameManager.TC = 40;
			Global.listOfKeysToBePushedtoCloud.Add(-1);
			GoogleCloudSave.instance.SavePBGameDataToCloud();
			Miveria.PBManager.instance.PostAllKeyDictionaryToCloud();
			Assert.True(Boot.RunUntil(() => (Boot.Server.Users.Get(user, "-1") ?? "").StartsWith("{\"coins\":40,"), 20f), "the cloud's coins");
			GameManager.TC = 10;
			PlayerPrefs.Save();
			Miveria.PBManager.FetchAppData = false;
			GameData.isAllGameDataInit = false;
			Boot.Start(DataFolder);
			Assert.True(Boot.RunUntil(() => SceneManager.GetActiveScene().name == "Splash" && ServerDataHandler.instance.facebookButtonParent.activeSelf, 60f), "sign-in");
			Boot.Command("press ServerDataHandler.GuestLogin");
			Assert.True(Boot.RunUntil(() => GoogleCloudSave.instance.resetSyncPopUp.activeSelf, 20f), "the conflict popup");

			Boot.Command("press GoogleCloudSave.OnClickSelectSyncOption 2");
			Boot.Command("press GoogleCloudSave.OnClickConfirm");
			Assert.True(GoogleCloudSave.instance.cloudConfirmationPopUp.activeSelf);
			Assert.False(Boot.RunUntil(() => SceneManager.GetActiveScene().name != "Splash", 3f), "the device's side applied unasked");
		}

		[Fact]
		public void ChangeState_ToAScreenNotInTheList_LeavesTheCurrentScreenAsItIs()
		{
			Play.ToLevelMap(DataFolder, 0);
			LevelSelection map = MenuSystem.instance.GetComponent<LevelSelection>();
			Assert.True(map.enabled);
			MenuSystem.instance.changeState(StateID.None, true);
			Assert.Equal(StateID.LevelSelectionState, Play.Screen());
			Assert.True(map.enabled);
		}
	}
}
