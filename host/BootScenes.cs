// The scenes before the cities: what each holds, read from the code that runs there (X.instance singletons,
// FindObjectOfType, GetComponent on the same object, GameObject.Find names, inspector fields on the boot path).
// Build is the engine's scene builder: it dispatches by name, then Wiring.Finish fills the fields and activates.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CompleteProject;
using Miveria;

namespace Host
{
	public static class BootScenes
	{
		public static void Build(string scene)
		{
			Wiring.Begin();
			try
			{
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
			}
			catch (Exception e)
			{
				// As a broken scene file would: what was made still wakes.
				Debug.LogException(e);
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
			GameObject session = Wiring.NewUnlessExists<SessionHandler>("SessionHandler");
			if (session != null)
			{
				// The config-sheet asset: the download addresses the code appends a version and file name to.
				var sheets = ScriptableObject.CreateInstance<ServerDataConfigHandler>();
				sheets.partyBusConfigSheetUrl = "https://config.foodtruck.example/Food_Truck/Game+Config+Sheets/PartyBus/V_";
				sheets.offerConfigSheetUrl = "https://config.foodtruck.example/Food_Truck/Game+Config+Sheets/Offer/Offer_Sheet.txt";
				session.GetComponent<SessionHandler>().serverDataConfigHandler = sheets;
			}
			// GoogleCloudSave reads the GameData on its own object; its conflict popup paints 4 images a side and
			// shows one of two radio marks and save buttons.
			GameObject cloudSave = Wiring.NewUnlessExists<GoogleCloudSave>("GoogleCloudSave", typeof(GameData));
			if (cloudSave != null)
			{
				foreach (string f in new[] { "cloudPopUpGreyImages", "cloudPopUpBlueImages" }) Wiring.SizeArray(cloudSave.GetComponent<GoogleCloudSave>(), f, 4);
				foreach (string f in new[] { "resetSyncRadioButton", "resetSyncConfirmButton" }) Wiring.SizeArray(cloudSave.GetComponent<GoogleCloudSave>(), f, 2);
			}
			Wiring.NewUnlessExists<GooglePlayServices>("GooglePlayServices");
			Wiring.NewUnlessExists<DailyQuestServerHandler>("DailyQuestServerHandler");
			Wiring.NewUnlessExists<AnalyticsManager>("AnalyticsManager");
			Wiring.NewUnlessExists<AWSAnalytics>("AWSAnalytics");
			Wiring.NewUnlessExists<FacebookAnalytics>("FacebookAnalytics");
			Wiring.NewUnlessExists<FacebookIAP>("FacebookIAP");
			Wiring.NewUnlessExists<Monetization>("Monetization");
			GameObject aes = Wiring.NewUnlessExists<AESEncryption>("AESEncryption");
			if (aes != null)
			{
				// The save cipher's inspector values (this install's own, not the store build's).
				var cipher = aes.GetComponent<AESEncryption>();
				cipher.password = "host-save-key";
				cipher._hash = "SHA1";
				cipher._salt = "host-salt";
				cipher._vector = "0123456789abcdef";
			}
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

		/// Only the no-internet retry loads ParserScene (ServerDataHandler.DoInvoke); no code shows what it holds.
		static void Parser()
		{
			Keepers();
		}

		static void MainMenu()
		{
			Keepers();
			Wiring.NewObject("AndroidNative", typeof(AndroidNative));
			CityBundles(Wiring.NewObject("Game", typeof(Game)));
			Wiring.NewObject("BundleScript", typeof(BundleScript));
			MenuManagers();
			MenuObject();
		}

		/// Game's per-city scene data: the address of each city's bundle (the stand-in server serves them by file name)
		/// and the city's exterior and kitchen prefabs whose SpriteBundle children take the bundle's sprites.
		public static void CityBundles(GameObject game)
		{
			Game g = game.GetComponent<Game>();
			g.bundleURL = g.bundleFileName.Select(name => "https://downloads.example/Food_Truck/AssetBundles/Android/" + name).ToArray();
			Wiring.SizeArray(g, "exteriorPrefab", g.bundleFileName.Length);
			Wiring.SizeArray(g, "gameplayPrefab", g.bundleFileName.Length);
		}

		/// The managers the menu's screens reach through X.instance, each on an object of its own (made before the
		/// menu object, whose scripts' Awake finds them). Public for the city scenes, which show the same screens.
		public static void MenuManagers()
		{
			foreach (Type t in new[] { typeof(DailyRewardSystem), typeof(DailyQuestManager), typeof(SeasonalEventManager), typeof(AdManager),
				typeof(ChineseNewYearEvent), typeof(ChristmasOffer), typeof(MissionSystemManager), typeof(CustomAchievementsManager),
				typeof(GPAchievementManager), typeof(InAppPurchaseScript), typeof(MiniStoreScript), typeof(CoinToGemConverter), typeof(PitchSystem),
				typeof(UpgradeManager), typeof(BoostUIHandler), typeof(FacebookManager), typeof(InitPlugins), typeof(OnBoarding), typeof(NewMissionManager) })
				Wiring.NewObject(t.Name, t);
			Wiring.SizeArray(Wiring.Get<GPAchievementManager>(), "gpAchievement", Enum.GetValues(typeof(GPAchievementID)).Length);
			// The mission reward flies from a place of its own during the missions tutorial.
			Wiring.SizeArray(Wiring.Get<NewMissionManager>(), "startMissionPosition", 1);
			// The daily reward's 28 days (four rows of seven), each with its picture, amount and the places its coins fly from.
			var daily = Wiring.Get<DailyRewardSystem>();
			foreach (string field in new[] { "dailyRewardUI", "rewardImage", "rewardValueText", "coinStartPos", "goldStartPos" })
				Wiring.SizeArray(daily, field, 28);
			Wiring.SizeArray(daily, "row", 4);
			// The offer popup's prices: two coin packs and two gem packs.
			foreach (string field in new[] { "offerPackCoinPrice", "offerPackGemPrice" })
				Wiring.SizeArray(Wiring.Get<PitchSystem>(), field, 2);
			// The shop: the store's purchaser, the shop's rows and the loading screen a purchase shows.
			Wiring.NewObject("Purchaser", typeof(Purchaser));
			InAppPurchaseScript shop = Wiring.Get<InAppPurchaseScript>();
			shop.iAPMenuUIElements = shop.gameObject.AddComponent<IAPMenuUIElements>();
			foreach (string field in new[] { "elementExtraSlot", "coinElements", "gemElements", "coinStartPos" })
				Wiring.SizeArray(shop.iAPMenuUIElements, field, 8);
			// Its price labels, one a pack as the store's prices are numbered (coins 0 to 6, gems 7 to 13), and the
			// starter packs' two and the offer packs' four prices.
			Wiring.SizeArray(shop.iAPMenuUIElements, "priceLabel", 14);
			Wiring.SizeArray(shop.iAPMenuUIElements, "starterPackPrice", 2);
			Wiring.SizeArray(shop.iAPMenuUIElements, "offerPackPrice", 4);
			shop.thanksGivingEvent = Wiring.NewObject("ThanksGivingEvent", typeof(ThanksGivingEvent)).GetComponent<ThanksGivingEvent>();
			// The coins, gems and XP that fly to the HUD are copies of prefabs carrying MoveCollectable.
			GenerateCollectableCoins coins = Wiring.NewObject("GenerateCollectableCoins", typeof(GenerateCollectableCoins)).GetComponent<GenerateCollectableCoins>();
			// Their flight speed is the one the game gives a flight of its own (MoveCollectable.Awake).
			foreach (string field in new[] { "coinObj", "coinObjInGame", "goldObj", "xpObj", "coinObjFortuneWheel", "goldObjFortuneWheel" })
			{
				GameObject prefab = Wiring.Prefab(field, typeof(Rigidbody2D), typeof(MoveCollectable), typeof(Image));
				prefab.GetComponent<MoveCollectable>().speed = 5f;
				typeof(GenerateCollectableCoins).GetField(field).SetValue(coins, prefab);
			}
			coins.parentObj = Wiring.Child(coins.gameObject, "Collectables").transform;
			// The booster popup (shown when a level's time is up) carries BoostPopupEvent: while it shows, its combo
			// button buys boosters and the menu's HUD replaces the level's.
			BoostUIHandler boost = Wiring.Get<BoostUIHandler>();
			boost.BoostPopUp = Wiring.Child(boost.gameObject, "BoostPopUp", typeof(BoostPopupEvent));
			boost.BoostPopUp.SetActive(false);
			// The tutorial steps: one object a step (indexed by InGameBoardingIDs) under a panel, the hand, girl and hourglass.
			OnBoarding ob = Wiring.Get<OnBoarding>();
			GameObject boarding = ob.gameObject;
			int steps = Enum.GetValues(typeof(InGameBoardingIDs)).Cast<int>().Max() + 1;
			ob.inGameOnBoardingObjs = new GameObject[steps];
			GameObject panel = Wiring.Child(boarding, "OnBoardingPanel");
			for (int i = 0; i < steps; i++)
			{
				ob.inGameOnBoardingObjs[i] = Wiring.Child(panel, ((InGameBoardingIDs)i).ToString());
				ob.inGameOnBoardingObjs[i].SetActive(false);
			}
			ob.handTapObject = Wiring.Child(boarding, "HandTap", typeof(RectTransform));
			Wiring.Path(ob.handTapObject, "Hand", typeof(Animator));
			Wiring.Path(ob.handTapObject, "Hand/Tap With Ripple");
			ob.handTapObject.SetActive(false);
			ob.girlObject = Wiring.Child(boarding, "Girl", typeof(Animator));
			ob.girlObject.SetActive(false);
			ob.girlAnimator = ob.girlObject.GetComponent<Animator>();
			ob.dragAnimator = Wiring.Path(boarding, "DragHint/Drag", typeof(Animator)).GetComponent<Animator>();
			ob.hourGlassObject = Wiring.Child(boarding, "HourGlass");
			ob.hourGlassObject.SetActive(false);
			// The mini store's panel is its first child (LevelSelection.OnBack checks whether it shows); its own Image is
			// the backdrop shown with it.
			GameObject store = Wiring.Get<MiniStoreScript>().gameObject;
			Wiring.Child(store, "MiniStorePanel").SetActive(false);
			store.AddComponent<Image>().enabled = false;
			// The party bus on the city map shows its level's sprite on its first child.
			var bus = Wiring.Get<CoinToGemConverter>();
			bus.cityMapTruckObject = Wiring.NewObject("CityMapTruck");
			Wiring.Child(bus.cityMapTruckObject, "Truck", typeof(Image));
			// The slot machine's five bus levels: a background whose parent holds the animated "Party_Bus", a label, wheels.
			Wiring.SizeArray(bus, "partyBusWheel", 6);
			Wiring.SizeArray(bus, "busLevelTextRef", 5);
			Wiring.SizeArray(bus, "busInfoBGImage", 5);
			bus.doubDeckerNPCCharacter = Wiring.NewObject("DoubleDeckerNPC");
			for (int i = 0; i < 2; i++) Wiring.Child(bus.doubDeckerNPCCharacter, "Character" + i);
			foreach (Image background in bus.busInfoBGImage) Wiring.Child(background.transform.parent.gameObject, "Party_Bus", typeof(Animator));
			// The free-gem video button, its label on "Bg/Free Gem", in its own group: the ad check shows, hides and
			// places the button's parent (at capTVPos1 or capTVPos2).
			AdManager ads = Wiring.Get<AdManager>();
			ads.cappedTVObjects.adEnabledButtton = Wiring.Path(ads.gameObject, "CappedTV/FreeGemButton");
			Wiring.Path(ads.cappedTVObjects.adEnabledButtton, "Bg/Free Gem", typeof(Text));
			// The local notifications scheduled when the player leaves the game (NotificationManager's inspector lists);
			// their titles and messages are Localization keys.
			var notes = Wiring.NewObject("NotificationManager", typeof(NotificationManager)).GetComponent<NotificationManager>();
			notes.daysNotifications = new[] { 1, 3, 7 }.Select(d => new DaysNotification { day = d, notificationId = "day" + d,
				notificationTitle = "notifDay" + d + "Title", notificationMessage = "notifDay" + d + "Msg" }).ToArray();
			notes.hoursNotifications = new[] { new HoursNotification { hours = 8, notificationId = "hours8",
				notificationTitle = "notifHours8Title", notificationMessage = "notifHours8Msg" } };
			notes.dailyRewardNotifications = new[] { new DailyRewardNotification { day = 1, notificationId = "dailyReward",
				notificationTitle = "notifDailyRewardTitle", notificationMessage = "notifDailyRewardMsg" } };
		}

		/// The menu object: MenuSystem with the main menu's screens (states) after the given ones (a city's screens
		/// first: Start begins with states[0]), the arrays its screens index, the achievement row prefab and the
		/// loading cloud, whose clips call the AnimationEvents on it (closing ends in the scene change).
		public static GameObject MenuObject(params Type[] firstStates)
		{
			Type[] screens = { typeof(MainMenuState), typeof(CitySelectionState), typeof(CareerState), typeof(StoreMenuState),
				typeof(SlotMachineState), typeof(AchievementsState), typeof(DailyQuestUIHandler), typeof(SettingScript) };
			GameObject menu = Wiring.NewObject("MenuSystem", new[] { typeof(MenuSystem) }.Concat(firstStates).Concat(screens).ToArray());
			MenuSystem ms = menu.GetComponent<MenuSystem>();
			ms.states = menu.GetComponents<MenuState>().ToList();
			SizeMenuScreens(menu);
			var quests = menu.GetComponent<DailyQuestUIHandler>();
			// The quest panel: its tinted background; the panel, whose in and out clips end by letting the player tap again;
			// its page (the list, whose grid holds the cards); the quest card (an icon a quest type, a coin and a gem
			// picture) and the top bar's five reward steps.
			quests.questBGScreen = Wiring.Child(menu, "QuestBGScreen", typeof(Image));
			quests.questBGScreen.SetActive(false);
			GameObject panel = Wiring.Child(menu, "DailyQuestPanel", typeof(Animator), typeof(DailyQuestAnimationEvent));
			quests._dailyQuestAnimator = panel.GetComponent<Animator>();
			Wiring.AddClip(panel, "DailyQuestIn", (0.5f, "onAnimationEventComplete"));
			Wiring.AddClip(panel, "DailyQuestOut", (0.3f, "onAnimationEventComplete"));
			quests.go_DailyQuest = Wiring.Child(panel, "DailyQuestPage");
			quests.go_DailyQuest.SetActive(false);
			quests.go_QuestUI = Wiring.Child(quests.go_DailyQuest, "QuestList");
			quests.go_DailyQuestGrid = Wiring.Child(quests.go_QuestUI, "Grid");
			quests.go_DailyQuestPrefab = Wiring.Prefab("QuestCard", typeof(UIForDailyQuest));
			quests.go_DailyQuestPrefab_arabic = Wiring.Prefab("QuestCardArabic", typeof(UIForDailyQuest));
			foreach (GameObject card in new[] { quests.go_DailyQuestPrefab, quests.go_DailyQuestPrefab_arabic })
			{
				Wiring.SizeArray(card.GetComponent<UIForDailyQuest>(), "questImageType", 4);
				Wiring.SizeArray(card.GetComponent<UIForDailyQuest>(), "questRewardImage", 2);
			}
			foreach (string field in new[] { "txt_TopRewardProgression", "RewardGlowImages", "img_TopBarRewardImages", "_ParticleStartPos" }) Wiring.SizeArray(quests, field, 5);
			quests.go_AchievementsPrefab = Wiring.Prefab("AchievementRow", typeof(UIForAchievement));
			quests.go_AchievementsPrefab_Arabic = Wiring.Prefab("AchievementRowArabic", typeof(UIForAchievement));
			// A row's claim button has its Button on its first child (the achievements tutorial turns it off and on).
			foreach (GameObject row in new[] { quests.go_AchievementsPrefab, quests.go_AchievementsPrefab_Arabic })
			{
				AchievementUI ui = row.GetComponent<UIForAchievement>().achievementUI;
				ui.claimButtonObject = Wiring.Child(row, "ClaimButton");
				Wiring.Child(ui.claimButtonObject, "Button", typeof(Image), typeof(Button));
			}
			// In a city the achievements screen puts row i under child i of its grid, which sits in a scroll view.
			var achievements = menu.GetComponent<AchievementsState>();
			achievements.uiPrefab = quests.go_AchievementsPrefab;
			achievements.uiPrefabForArabic = quests.go_AchievementsPrefab_Arabic;
			GameObject scroll = Wiring.Child(menu, "AchievementScroll", typeof(ScrollRect));
			achievements.achievementGrid = (RectTransform)Wiring.Path(scroll, "Viewport/AchievementGrid", typeof(RectTransform)).transform;
			for (int i = 0; i < CustomAchievementsManager.noOfAchievements; i++)
				Wiring.Child(achievements.achievementGrid.gameObject, "Row" + i, typeof(RectTransform));
			// The settings screen's texts (ScriptLocalize): a flag, a tab and a name for each language, in SettingScript's order.
			var texts = Wiring.Child(menu, "SettingsTexts", typeof(ScriptLocalize)).GetComponent<ScriptLocalize>();
			string[] languages = { "english", "chinese", "german", "spanish", "french", "indonesian", "italian", "japanese", "korean", "portuguese", "russian", "arabic" };
			Wiring.SizeArray(texts, "languageFlags", languages.Length);
			Wiring.SizeArray(texts, "setectionImg", languages.Length);
			texts.languageSelectionTexts = languages.Select(l => Wiring.Label(texts.gameObject, l)).ToArray();

			GameObject cloudCanvas = Wiring.NewObject("Cloud Canvas");
			ms.cloudObject = Wiring.Child(cloudCanvas, "Cloud", typeof(Animator), typeof(AnimationEvents));
			ms.cloudAnimator = ms.cloudObject.GetComponent<Animator>();
			ms.closedCloudObject = Wiring.Child(cloudCanvas, "Closed Cloud");
			Wiring.AddClip(ms.cloudObject, "CloudClose", (0f, "EnableLoading"), (1f, "StartStateTransition"));
			Wiring.AddClip(ms.cloudObject, "CloudOpen", (1f, "DisableLoading"), (1f, "DisableCloudObject"));
			Wiring.AddClip(ms.cloudObject, "CloudZoomOpen", (1f, "DisableLoading"), (1f, "DisableCloudObject"));
			return menu;
		}

		/// The arrays of the menu object's screens (the main menu's and a city's) that their code indexes; each
		/// element gets blank placeholders at Fill.
		public static void SizeMenuScreens(GameObject menu)
		{
			var map = menu.GetComponent<CitySelectionState>();
			Wiring.SizeArray(map, "cities", Global.totalCitiesImplemented + 1);
			// Each city's card names its street in the player's language, locked or open.
			string[] streets = { "pasta", "pizza", "texMex", "bakers", "sandwich", "oriental", "bbq", "breakfast", "waffle", "icecream",
				"bubbletea", "fishAndChips", "bratwurst", "tapas", "Space" };
			for (int i = 0; i < map.cities.Length; i++)
			{
				GameObject card = Wiring.Child(menu, "CityCard" + i);
				map.cities[i].lockedCityName = map.cities[i].unlockedCityName = Wiring.Label(card, streets[i]);
				map.cities[i].lockedStreetName = map.cities[i].unlockedStreetName = Wiring.Label(card, "street");
			}
			// A city's look once its level is reached, its stat screen's pictures, the locked city's popup (one entry a
			// city) and the popup's unlock button, whose first child is its label.
			Wiring.SizeArray(map, "coloredCitySprites", Global.totalCitiesImplemented + 1);
			Wiring.SizeArray(map, "statScreenIngredientImage", Global.totalCitiesImplemented + 1);
			// The stat screen's road of a challenge or event: 15 stars (the code counts "n/15").
			Wiring.SizeArray(map.stats, "challangeStatRoadImg", 15);
			// The stat screen (under a holder of its own, which the code shows and hides) with its Play button, and its
			// challenge panel with the challenge's: their OnClick events set the play mode, then open the city.
			map.stats.statScreen = Wiring.Child(Wiring.Child(menu, "StatScreenHolder"), "StatScreen", typeof(Canvas));
			map.stats.challangestatScreen = Wiring.Child(map.stats.statScreen, "ChallengeStatScreen", typeof(Canvas));
			foreach (GameObject screen in new[] { map.stats.statScreen, map.stats.challangestatScreen })
			{
				bool play = screen == map.stats.statScreen;
				Button button = Wiring.Child(screen, play ? "StatPlayButton" : "StatChallengeButton", typeof(Image), typeof(Button)).GetComponent<Button>();
				button.onClick.AddListener(() => map.SetIsPlayButtonClicked(play));
				button.onClick.AddListener(map.OnClickStatPlayButton);
				screen.SetActive(false);
			}
			map.cityUnlockInfoObjects.downloadingTextString = Enumerable.Repeat("", 24).ToArray();
			Wiring.SizeArray(map.cityUnlockInfoObjects, "bGIngredientImages", 24);
			Wiring.SizeArray(map.cityUnlockInfoObjects, "dishImages", 24);
			map.cityUnlockInfoObjects.unlockGreen = Wiring.Child(menu, "UnlockGreen", typeof(Image), typeof(Button));
			Wiring.Label(map.cityUnlockInfoObjects.unlockGreen, "unlock");
			Wiring.SizeArray(map, "cruiseRoyaltext", 2);
			Wiring.SizeArray(map, "upgradeButtons", 2);
			Wiring.SizeArray(map, "allLevelsCompletePopUpStars", 3);
			Wiring.SizeArray(map, "bubbleTeaOnboardingCityMap", 1);
			// Three friends' pictures and names a city (the map hides them once a challenge is on).
			foreach (string f in new[] { "profilePics", "name" }) Wiring.SizeArray(map.fbFriendUI, f, 3 * (Global.totalCitiesImplemented + 1));
			// The banner that tells of the party bus's return plays its sound.
			map.partyBusBanner = Wiring.Child(menu, "PartyBusBanner", typeof(AudioSource));
			map.partyBusBanner.SetActive(false);
			var ms = menu.GetComponent<MenuSystem>();
			foreach (string f in new[] { "cloudPopUpGreyImages", "cloudPopUpBlueImages" }) Wiring.SizeArray(ms, f, 4);
			foreach (string f in new[] { "resetSyncRadioButton", "resetSyncConfirmButton" }) Wiring.SizeArray(ms, f, 2);
			var career = menu.GetComponent<CareerState>();
			Wiring.SizeArray(career, "scrollBarDots", Global.totalCitiesImplemented + 2);
			Wiring.SizeArray(career, "foodTrucks", Global.totalCitiesImplemented + 1);
			Wiring.SizeArray(career, "careerCityUI", Global.totalCitiesImplemented + 1);
			Wiring.SizeArray(career, "levelProgressBarPositions", Global.totalLevelsPerCity.Max() + 1);
			// The achievements screen's tab buttons (quests, achievements, missions) and the achievements button's
			// indicators; in a city those from 3 on show a count on their last child.
			var achievements = menu.GetComponent<AchievementsState>();
			Wiring.SizeArray(achievements, "claimIndicators", 10);
			foreach (GameObject indicator in achievements.claimIndicators) Wiring.Child(indicator, "Count", typeof(Text));
			// The screen's tabs (quests, achievements, missions), each with its page and its on and off buttons.
			foreach (string f in new[] { "categories", "enableButtons", "disableButtons" }) Wiring.SizeArray(achievements, f, 3);
		}
	}
}
