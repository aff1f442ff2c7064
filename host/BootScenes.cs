// The scenes before the cities: what each holds, read from the code that runs there (X.instance singletons,
// FindObjectOfType, GetComponent on the same object, GameObject.Find names, inspector fields on the boot path).
// Build is the engine's scene builder: it dispatches by name, then Wiring.Finish fills the fields and activates.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Miveria;

namespace Host
{
	public static class BootScenes
	{
		public static void Build(string scene)
		{
			Wiring.Begin();
			switch (scene)
			{
				case "AgreementScene": Agreement(); break;
				case "Splash": Splash(); break;
				case "ParserScene": Parser(); break;
				case "MainMenu": MainMenu(); break;
				default:
					if (scene.StartsWith("City")) CityScene.Build(scene);
					else Debug.LogWarning("host: no such scene " + scene);
					break;
			}
			Wiring.Finish();
		}

		/// The singletons kept across scenes (DontDestroyOnLoad), made only where none lives yet.
		static void Keepers()
		{
			Wiring.NewUnlessExists<SoundManager>("SoundManager");
		}

		static void Agreement()
		{
			Keepers();
			Wiring.NewObject("AndroidNative", typeof(AndroidNative));
			Wiring.NewObject("AgreementChecker", typeof(AgreementChecker));
		}

		static void Splash()
		{
			Keepers();
			Wiring.NewObject("AndroidNative", typeof(AndroidNative));
			// The services that live on across scenes (DontDestroyOnLoad) start here.
			Wiring.NewUnlessExists<PBManager>("PBManager");
			Wiring.NewUnlessExists<SessionHandler>("SessionHandler");
			// GoogleCloudSave reads the GameData on its own object.
			Wiring.NewUnlessExists<GoogleCloudSave>("GoogleCloudSave", typeof(GameData));
			Wiring.NewUnlessExists<GooglePlayServices>("GooglePlayServices");
			Wiring.NewUnlessExists<DailyQuestServerHandler>("DailyQuestServerHandler");
			Wiring.NewUnlessExists<AnalyticsManager>("AnalyticsManager");
			Wiring.NewUnlessExists<AWSAnalytics>("AWSAnalytics");
			Wiring.NewUnlessExists<FacebookAnalytics>("FacebookAnalytics");
			Wiring.NewUnlessExists<FacebookIAP>("FacebookIAP");
			Wiring.NewUnlessExists<Monetization>("Monetization");
			Wiring.NewUnlessExists<AESEncryption>("AESEncryption");
			Wiring.NewObject("FacebookManager", typeof(FacebookManager));
			Wiring.NewObject("SoundManagerForSplash", typeof(SoundManagerForSplash));
			var data = Wiring.NewObject("ServerDataHandler", typeof(ServerDataHandler), typeof(AudioSource)).GetComponent<ServerDataHandler>();
			// The cloud that closes over the splash for a fresh player; its clip ends by loading the demo level.
			GameObject cloud = Wiring.Child(Wiring.NewObject("CloudCanvas", typeof(Canvas)), "Cloud", typeof(AnimationEvents));
			cloud.SetActive(false);
			Wiring.AddClip(cloud, null, (0f, "PlayCloudSound"), (1f, "LoadCityForDemoLevel"));
			data.cloudObj = new[] { cloud };
			// The loading tips (Localization keys tip1..tip10); GetRandomNo draws from their count.
			data.loadingTextData.Tips = Enumerable.Range(1, 10).Select(i => "tip" + i).ToArray();
		}

		static void Parser()
		{
			Keepers();
		}

		static void MainMenu()
		{
			Keepers();
			Wiring.NewObject("AndroidNative", typeof(AndroidNative));
			Wiring.NewObject("Game", typeof(Game));
			Wiring.NewObject("BundleScript", typeof(BundleScript));
			// The managers the menu's screens reach through X.instance.
			foreach (Type t in new[] { typeof(DailyRewardSystem), typeof(DailyQuestManager), typeof(SeasonalEventManager), typeof(AdManager),
				typeof(ChineseNewYearEvent), typeof(ChristmasOffer), typeof(MissionSystemManager), typeof(CustomAchievementsManager),
				typeof(GPAchievementManager), typeof(InAppPurchaseScript), typeof(MiniStoreScript), typeof(CoinToGemConverter), typeof(PitchSystem),
				typeof(UpgradeManager), typeof(BoostUIHandler), typeof(FacebookManager), typeof(InitPlugins) })
				Wiring.NewObject(t.Name, t);
			Wiring.SizeArray(Wiring.Get<GPAchievementManager>(), "gpAchievement", Enum.GetValues(typeof(GPAchievementID)).Length);
			// The party bus on the city map shows its level's sprite on its first child.
			var bus = Wiring.Get<CoinToGemConverter>();
			bus.cityMapTruckObject = Wiring.NewObject("CityMapTruck");
			Wiring.Child(bus.cityMapTruckObject, "Truck", typeof(Image));

			// The menu object last: its scripts' Awake finds the managers above.
			GameObject menu = Wiring.NewObject("MenuSystem", typeof(MenuSystem), typeof(MainMenuState), typeof(CitySelectionState), typeof(CareerState),
				typeof(StoreMenuState), typeof(SlotMachineState), typeof(AchievementsState), typeof(DailyQuestUIHandler), typeof(SettingScript));
			// The states list is filled in the inspector; Start begins with states[0].
			menu.GetComponent<MenuSystem>().states = menu.GetComponents<MenuState>().ToList();
			var quests = menu.GetComponent<DailyQuestUIHandler>();
			quests.go_AchievementsPrefab = Wiring.Prefab("AchievementRow", typeof(UIForAchievement));
			quests.go_AchievementsPrefab_Arabic = Wiring.Prefab("AchievementRowArabic", typeof(UIForAchievement));
		}
	}
}
