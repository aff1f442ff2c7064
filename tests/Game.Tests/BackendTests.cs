using System;
using System.IO;
using System.Net;
using Miveria;
using StubServer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The Splash scene as the host builds it (Host.BootScenes), against the stand-in server: the game's boot fetches the
    /// server time and remote config, downloads the quest sheet and offers the guest login.
    /// </summary>
    public class BackendTests : EngineTest
    {
        // Game seconds to wait: the frames pause a millisecond each (Host.Boot.RunUntil), so the server's answers arrive.
        const float Patience = 200f;
        readonly BackendServer server;
        readonly IWebProxy oldProxy = WebRequest.DefaultWebProxy;

        public BackendTests()
        {
            server = new BackendServer(Path.Combine(DataFolder, "server"));
            server.Start();
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", "*=127.0.0.1:" + server.Port);
            WebRequest.DefaultWebProxy = new WebProxy(server.ProxyUrl);
            // What a fresh launch starts with (these live on in the test process).
            PBManager.FetchAppData = false;
            PBManager.saveDataCalled = false;
            PBManager.User = null;
            Global.ServerTime = string.Empty;
            Engine.SceneBuilder = Host.BootScenes.Build;
            SceneManager.LoadScene("Splash");
        }

        public override void Dispose()
        {
            base.Dispose();
            Engine.SceneBuilder = null;
            server.Stop();
            WebRequest.DefaultWebProxy = oldProxy;
            Environment.SetEnvironmentVariable("UNITY_HOST_MAP", null);
        }

        /// Guest login, a save of the player's record, then a login on a device at the start of the game: the record
        /// the server kept comes back into the game's coins, gems and level.
        [Fact]
        public void GuestLogin_SavesTheRecord_AndALaterLoginRestoresIt()
        {
            Assert.True(Host.Boot.RunUntil(() => ServerDataHandler.instance.facebookButtonParent.activeSelf, Patience), "the sign-in buttons never showed");
            ServerDataHandler.instance.GuestLogin();
            Assert.True(Host.Boot.RunUntil(() => PBManager.instance.isSceneLoadCalled, Patience), "the login never finished");
            string user = "guest:" + SystemInfo.deviceUniqueIdentifier;
            Assert.True(server.Users.Exists(user));
            Assert.False(PBManager.isPBError);

            GameManager.TC = 4321;
            GameManager.TG = 12;
            PlayerExperience.PL = 3;
            GoogleCloudSave.instance.SavePBGameDataToCloud();
            Assert.True(Host.Boot.RunUntil(() => server.Users.Get(user, "-1") != null, Patience), "the record was never saved");
            Assert.Contains("\"coins\":4321", server.Users.Get(user, "-1"));

            GameManager.TC = 0;
            GameManager.TG = 0;
            PlayerExperience.PL = 1;
            PlayerExperience.PX = 0;
            PBManager.FetchAppData = false;
            PBManager.instance.StartCoroutine(PBManager.instance.CallLogin());
            Assert.True(Host.Boot.RunUntil(() => GameManager.TC == 4321, Patience), "the record never came back");
            Assert.Equal(12, GameManager.TG);
            Assert.Equal(3, PlayerExperience.PL);
        }

        /// Once the game data is parsed the Splash boot asks the time service: its clock becomes the game's server time,
        /// its flags the game's switches, and on Splash the party-bus sheet is fetched at the version it names.
        [Fact]
        public void GetServerTime_TakesTheClockFlagsAndPartyBusSheetFromTheServer()
        {
            Global.isDailyQuestEnabledFromServer = false;
            Global.currentOfferType = string.Empty;
            // The ServerDataConfigHandler asset's sheet addresses (fields of the asset in the game's project).
            ServerDataConfigHandler sheets = SessionHandler.instance.serverDataConfigHandler;
            sheets.partyBusConfigSheetUrl = "https://config.foodtruck.example/Food_Truck/Game+Config+Sheets/PartyBus/V_";
            sheets.offerConfigSheetUrl = "https://config.foodtruck.example/Food_Truck/Game+Config+Sheets/Offer/Offer_Sheet.txt";

            Assert.True(Host.Boot.RunUntil(() => Global.ServerTime != string.Empty && sheets.partyBusConfig != null && sheets.partyBusConfig.Length > 0, Patience),
                "no server time or party-bus sheet");
            Assert.InRange(SessionHandler.instance.currentTimeFromServerUTC, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
            Assert.True(Global.isDailyQuestEnabledFromServer);
            Assert.Equal("Monthly", Global.currentOfferType);
            Assert.Equal(600, sheets.partyBusConfig[0].coinCost); // the server's copy (Resources has 500)
            Assert.Equal("1", ServerDataConfigHandler.CurrentPartyBusConfigVersion);
        }

        /// The time service names quest version "1", which differs from the device's: the definitions come from the server.
        [Fact]
        public void DailyQuests_LoadTheirDefinitionsFromTheServer()
        {
            DailyQuestServerHandler quests = null;
            Assert.True(Host.Boot.RunUntil(() => (quests = DailyQuestServerHandler.Instance) != null && quests._dailyQuestHudServerData.Count > 0, Patience),
                "the quests never loaded");
            Assert.Equal(150, quests._dailyQuestHudServerData[0].iCoinReward); // the server's sheet (Resources has 100)
            Assert.NotEmpty(quests.lis_CookTypeDatas);
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "dailyQuestServerData.txt")), "the downloaded sheet is not cached");
        }
    }
}
