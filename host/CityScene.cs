// The city scenes (City1..City24), built by the host's scene builder. Written by the "city" helper.
// Build creates the scene's objects with Wiring.NewObject/Child/Path; the dispatcher (BootScenes.Build) calls
// Wiring.Begin() before and Wiring.Finish() (Fill then Activate) after it.
// A city scene holds the menu object (MenuSystem with the same screens as the main menu plus the city's: level map,
// upgrades, the level itself, pause, result, rate us), the level's managers (GameManager, CustomerHandler,
// CustomerSpawnHandler, BeverageManager, PotatoWedgesManager, OnBoarding...) and the city's kitchen manager with the
// objects its code finds by name, path, child index or inspector field. The world is laid out in screen pixels
// (the engine's camera maps them 1:1), with a box collider on everything the player taps or drops things on.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	public static class CityScene
	{
		/// The kitchen manager of each city (Global.cityID), as InGameState.DisplayLevelGoals and GameManager pick
		/// them; the cities past 14 have none yet.
		static readonly Type[] managers =
		{
			typeof(KitchenManager), typeof(PizzaKitchenManager), typeof(MaxiconKitchenManager), typeof(BakeryKitchenManager),
			typeof(SandwichKitchenManager), typeof(AsianKitchenManager), typeof(BBQKitchenManager), typeof(BreakfastKitchenManager),
			typeof(WaffleKitchenManager), typeof(IcecreamKitchenManager), typeof(BubbleTeaKitchenManager), typeof(FishAndChipsKitchenManager),
			typeof(AlpineKitchenManager), typeof(TapasKitchenManager), typeof(SpaceStreetKitchenManager),
		};

		/// Customer figures (CustomerHandler.Customers), counter places and the layout, in screen pixels.
		const int Figures = 6, Places = 4;
		const float PlaceY = 820f, DoorX = -300f, ExitX = 2300f;

		public static void Build(string sceneName)
		{
			int city = Global.cityID;
			Wiring.NewUnlessExists<SoundManager>("SoundManager");
			Wiring.NewObject("AndroidNative", typeof(AndroidNative));
			GameObject game = Wiring.NewUnlessExists<Game>("Game");
			if (game != null) BootScenes.CityBundles(game);
			// The seasonal event's sprites, as in MainMenu: the city map's stat screen and SeasonalEventManager reach it by BundleScript.instance.
			Wiring.NewObject("BundleScript", typeof(BundleScript));
			GameObject cam = Wiring.NewObject("Main Camera", typeof(Camera));
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(960f, 540f, -10f);

			// The managers and the menu object of the main menu, with the city's screens first (Start begins with
			// states[0]): the level map, upgrades, the level, pause, result, rate us.
			BootScenes.MenuManagers();
			GameObject menu = BootScenes.MenuObject(typeof(LevelSelection), typeof(UpgradeMenuState), typeof(ExteriorUpgradeState),
				typeof(InGameState), typeof(PauseMenuState), typeof(LevelResultState), typeof(RateUsState));
			Screens(city, menu);
			GameObject level = Level(city, menu);
			if (city < managers.Length) Kitchen(city, level);
			Wiring.Fill();
			// A UI placeholder's holder is a UI object too (code moves the parent of a label by its RectTransform).
			foreach (var root in Wiring.Scene.ToList())
				foreach (var t in root.GetComponentsInChildren<RectTransform>(true))
					if (t.parent != null && t.parent.name.EndsWith(" (holder)") && !(t.parent is RectTransform)) t.parent.gameObject.AddComponent<RectTransform>();
		}

		static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

		// ---- the city's screens on the menu object ----
		static void Screens(int city, GameObject menu)
		{
			Get<AnimationEvents>(Get<MenuSystem>(menu).cloudObject).levelselection = Get<LevelSelection>(menu);

			// The level map: one button per level, found by tag, each with its LevelDetails.
			LevelSelection ls = Get<LevelSelection>(menu);
			int levels = Global.totalLevelsPerCity.Length > city ? Global.totalLevelsPerCity[city] : 40;
			GameObject map = Wiring.NewObject("Level Select Canvas");
			ls.levelSelectScreen = Wiring.Child(map, "Level Select Screen");
			ls.levelDetails = LevelCells(Wiring.Child(ls.levelSelectScreen, "Grid"), levels, "Level Button City 1", 3, city);
			// The items the city's levels unlock, shown on the map (up to 12 a city).
			foreach (string field in new[] { "itemUnlockImage", "itemSprites" })
				Size(ls.itemUnlockDetails, field, 12);
			ls.itemUnlockDetails.itemUnlockParent = Enumerable.Range(0, 12).Select(i => Wiring.Child(map, "Unlock" + i, typeof(Image)).transform).ToArray();
			// The upgrade screen: one row per appliance, ingredient and product of the city's upgrade tables.
			UpgradeMenuState up = Get<UpgradeMenuState>(menu);
			int[] rows = { 0, 0, 0 };
			if (UpgradeManager.applianceUpgradePerCity != null && city < UpgradeManager.applianceUpgradePerCity.Length)
				rows = new[] { UpgradeManager.applianceUpgradePerCity[city].applianceUpgrade.Length,
					UpgradeManager.ingredientUpgardePerCity[city].ingredientUpgrade.Length, UpgradeManager.productUpgradePerCity[city].productUpgrade.Length };
			Size(up, "kitchenUpgradeDetails", 1);
			Size(up, "ingredientUpgradeDetails", 1);
			Size(up, "productUpgradeDetails", 1);
			Size(up.kitchenUpgradeDetails[0], "upgradeDetailsForKitchen", rows[0]);
			Size(up.ingredientUpgradeDetails[0], "upgradeDetailsForIngredients", rows[1]);
			Size(up.productUpgradeDetails[0], "upgradeDetailsForProduct", rows[2]);
			// Each row has a sprite, a name and a text per upgrade level.
			foreach (var row in up.kitchenUpgradeDetails[0].upgradeDetailsForKitchen.Concat(up.ingredientUpgradeDetails[0].upgradeDetailsForIngredients)
				.Concat(up.productUpgradeDetails[0].upgradeDetailsForProduct))
			{
				SizeAll(row, 8);
				row.itemInfo = Wiring.Child(map, "ItemInfo");
				row.itemTransform = Wiring.Child(map, "Item").transform;
				for (int c = 0; c < 5; c++) Wiring.Child(row.itemInfo, "Info" + c, typeof(Text));
				row.unlockLevelText = Wiring.Child(map, "UnlockLevel", typeof(Text)).GetComponent<Text>();
				Wiring.Child(row.unlockLevelText.gameObject, "Badge");
				for (int c = 0; c < 5; c++) Wiring.Child(row.itemTransform.gameObject, "Part" + c, typeof(Image));
				// The refill button beside a special item's row (the ice-cream city's cake pops).
				Wiring.Child(row.itemTransform.gameObject, "Refill Button").SetActive(false);
			}
			// The exterior upgrade screen: one item per row of the city's exterior table, its picture a button, with a sprite,
			// name and mark per upgrade level and, beside its instant install button, the mark the ad's speed-up button is
			// put at; the info popup's bars (now, next); the alphas (disabled, enabled, shadow); the shadows cities 6 and 7 share.
			ExteriorUpgradeState ext = Get<ExteriorUpgradeState>(menu);
			InteriorUpgrade[] items = UpgradeManager.exteriorUpgradePerCity != null && city < UpgradeManager.exteriorUpgradePerCity.Length
				? UpgradeManager.exteriorUpgradePerCity[city].interiorUpgrade : new InteriorUpgrade[0];
			int steps = items.Select(u => u.maxUpgradeLevel + 1).DefaultIfEmpty(1).Max();
			Size(ext, "exteriorUpgradeDetails", 1);
			Size(ext.exteriorUpgradeDetails[0], "exteriorUpgradeItems", items.Length);
			for (int i = 0; i < items.Length; i++)
			{
				ExteriorUpgradeItemsUI item = ext.exteriorUpgradeDetails[0].exteriorUpgradeItems[i];
				SizeAll(item, steps);
				item.itemImage.gameObject.AddComponent<Button>();
				GameObject cell = Wiring.Child(map, "ExteriorItem" + i);
				item.instantInstallButtonObj = Wiring.Child(cell, "InstantInstallButton", typeof(Image), typeof(Button));
				item.instantInstallButtonObj.SetActive(false);
				Wiring.Child(cell, "RewardButtonPos");
			}
			Size(ext.itemInfo, "upgradeLevelIndicator", steps - 1);
			SizeAll(ext.itemInfo, 2);
			SizeAll(ext.exteriorShadowUI, 5);
			ext.alphaValue = new[] { 1f, 1f, 1f };
			up.availabilityIndicators.indicators = Enumerable.Range(0, 4).Select(i => Wiring.Child(map, "Indicator" + i)).ToArray();
			foreach (var ind in up.availabilityIndicators.indicators) Wiring.Child(ind, "Count", typeof(Text));
			// The missions list of the achievements screen.
			AchievementsState ach = Get<AchievementsState>(menu);
			Size(ach, "missionUI", 1);
			// The tabs (achievements, missions, quests) and their claim marks (up to index 9), whose last child counts.
			if (ach.claimIndicators.Length == 0)
			{
				ach.claimIndicators = Enumerable.Range(0, 10).Select(i => Wiring.Child(menu, "ClaimIndicator" + i)).ToArray();
				foreach (var mark in ach.claimIndicators) Wiring.Child(mark, "Count", typeof(Text));
			}
			// Awake puts the city's mission row i (24 a city) under child i of the mission grid, in a scroll view.
			GameObject scroll = Wiring.Child(menu, "MissionScroll", typeof(ScrollRect));
			ach.missionGrid = (RectTransform)Wiring.Path(scroll, "Viewport/MissionGrid", typeof(RectTransform)).transform;
			for (int i = 0; i < 24; i++) Wiring.Child(ach.missionGrid.gameObject, "Row" + i, typeof(RectTransform));
			// The level map shows the city map's party-bus banner.
			ls.partyBusBanner = Get<CitySelectionState>(menu).partyBusBanner;
			// The challenge map (shown while the city's challenge is on): its levels likewise, one star each.
			ls.levelSelectChallangeScreen = Wiring.Child(Wiring.NewObject("Challenge Select Canvas"), "Challenge Select Screen");
			ls.challengeLevelDetails = LevelCells(Wiring.Child(ls.levelSelectChallangeScreen, "Grid"), Global.totalChallengeLevelsPerCity[city],
				"Challange Level Button City 1", 1, city);
			// The rate-us button's store page.
			Get<RateUsState>(menu).GameLink = "https://play.google.com/store/apps/details?id=" + Application.identifier;
		}

		/// A map's level cells under grid: each a tagged button, a truck (the ice-cream city's a balloon child) and stars.
		static LevelDetails[] LevelCells(GameObject grid, int levels, string tag, int stars, int city)
		{
			var cells = new LevelDetails[levels];
			for (int i = 0; i < levels; i++)
			{
				GameObject cell = Wiring.Child(grid, "Level" + (i + 1));
				GameObject button = Wiring.Child(cell, "Button", typeof(Image));
				button.tag = tag;
				LevelDetails d = cells[i] = new LevelDetails();
				d.truckObj = Wiring.Child(cell, "Truck", typeof(Image));
				if (city == 9) Wiring.Child(d.truckObj, "HotAir_Ballon_A", typeof(Image));
				d.disabledStars = Wiring.Child(cell, "Stars");
				d.starsAchieved = Enumerable.Range(0, stars).Select(s => Wiring.Child(d.disabledStars, "Star" + s)).ToArray();
			}
			return cells;
		}

		// ---- the level's managers and customers ----
		static GameObject Level(int city, GameObject menu)
		{
			Wiring.NewUnlessExists<AnalyticsManager>("AnalyticsManager");
			GameObject level = Wiring.NewObject("Level", typeof(CustomerSpawnHandler));
			// Each manager on its own object: several treat their object's children as theirs (the dessert's pieces,
			// the drink machines, the mini store's panel).
			foreach (Type t in new[] { typeof(BeverageManager), typeof(PotatoWedgesManager), typeof(NewMissionManager),
				typeof(SpecialItem1), typeof(SpecialItem2), typeof(IcedTea), typeof(AutoCookerManager) })
				if (Wiring.Existing(t) == null) Wiring.NewObject(t.Name, typeof(InspectorNone), t);
			// The mini store shows and hides its first child.
			GameObject store = Wiring.Get<MiniStoreScript>().gameObject;
			if (store.transform.childCount == 0) Wiring.Child(store, "MiniStore").SetActive(false);
			InGameState ig = Get<InGameState>(menu);

			// CustomerHandler and GameManager sit on their own objects: InGameState switches them on for the level.
			GameObject handler = Wiring.Child(level, "CustomerHandler", typeof(CustomerHandler));
			GameObject manager = Wiring.Child(level, "GameManager", typeof(GameManager));
			handler.SetActive(false);
			manager.SetActive(false);
			// The HUD: three stars and the challenge ticket, each shown through its child.
			ig.StarHUD = Wiring.Child(level, "StarHUD");
			ig.TicketHUD = Wiring.Child(level, "TicketHUD");
			for (int i = 0; i < 3; i++) Wiring.Child(ig.StarHUD, "Star" + (i + 1));
			Wiring.Child(ig.TicketHUD, "Ticket").SetActive(false);
			// The HUD stars are GameManager's gold stars.
			GameManager gm = Get<GameManager>(manager);
			gm.goldStar = ig.StarHUD.transform.Cast<Transform>().Select(t => t.gameObject).ToArray();
			// The result screen plays its animation when shown; the clip's events light the stars and end it.
			LevelResultState result = Get<LevelResultState>(menu);
			GameObject resultCanvas = Wiring.Child(level, "ResultCanvas");
			result.resultScreen = Wiring.Child(resultCanvas, "ResultScreen", typeof(Animator), typeof(AnimationEvents));
			result.resultScreenStars = Enumerable.Range(1, 3).Select(i => Wiring.Child(result.resultScreen, "Star" + i, typeof(AudioSource))).ToArray();
			Get<AnimationEvents>(result.resultScreen).stars = result.resultScreenStars;
			Size(result, "starParticles", 3);
			Get<AnimationEvents>(result.resultScreen).levelselection = Get<LevelSelection>(menu);
			Wiring.AddClip(result.resultScreen, null, (0.5f, "PlaySoundStar1"), (0.8f, "PlaySoundStar2"), (1.1f, "PlaySoundStar3"),
				(1.5f, "LevelResultAnimationEnd"), (1.5f, "ShowMissionOrAchievementOnBoarding"));
			Wiring.Child(result.resultScreen, "ChineseEventOfferButton");
			result.resultScreen.SetActive(false);
			result.buttonsParent = Wiring.Child(resultCanvas, "Buttons", typeof(Animator));
			ig.levelGoalDisplay = Wiring.Child(level, "LevelGoal", typeof(Animator));
			ig.levelGoalDisplay.SetActive(false);
			ig.pauseBtn = Wiring.Child(level, "PauseButton", typeof(Button));
			ig.missionButton = Wiring.Child(level, "MissionButton");
			Wiring.Child(ig.missionButton, "Button", typeof(Button));
			ig.customerHandler = handler;
			ig.gameManager = manager;

			// Counter places, with the bill coin of each (tapped as "Coin_Gold").
			CustomerSpawnHandler spawn = Get<CustomerSpawnHandler>(level);
			GameObject placesRoot = Wiring.Child(level, "Places");
			spawn.place = new Transform[Places];
			spawn.coinObj = new GameObject[Places];
			spawn.tipObj = new GameObject[Places];
			for (int i = 0; i < Places; i++)
			{
				// Places are named C1..C4 (the coin tap flies coins from them); the bill coin is a child of its place.
				GameObject place = Wiring.Child(placesRoot, "C" + (i + 1));
				place.transform.position = new Vector3(360f + 400f * i, PlaceY, 0f);
				spawn.place[i] = place.transform;
				GameObject coin = Wiring.Child(place, "Coin_Gold", typeof(CoinValue), typeof(SpriteRenderer), typeof(BoxCollider));
				coin.transform.position = new Vector3(360f + 400f * i, PlaceY - 340f, 0f);
				Get<BoxCollider>(coin).size = new Vector3(120f, 120f, 1f);
				Wiring.Child(coin, "Tip");
				coin.SetActive(false);
				spawn.coinObj[i] = coin;
				spawn.tipObj[i] = Wiring.Child(placesRoot, "Tip" + (i + 1));
				spawn.tipObj[i].SetActive(false);
			}

			// The customer figures: inactive until CustomerHandler lets one in; the figure's own children come
			// first (customerDefaultChildCount of them), the order bubbles are added after them.
			CustomerHandler ch = Get<CustomerHandler>(handler);
			int ownChildren = (city == 6 || city == 4 || city == 3 || city == 9 || city == 10 || city == 11) ? 8 : 7;
			GameObject exits = Wiring.Child(level, "Exits");
			Transform[] going = { Wiring.Child(exits, "ExitLeft").transform, Wiring.Child(exits, "ExitRight").transform };
			going[0].position = new Vector3(DoorX, PlaceY, 0f);
			going[1].position = new Vector3(ExitX, PlaceY, 0f);
			GameObject figures = Wiring.Child(level, "Customers");
			ch.Customers = new Transform[Figures];
			gm.customerSpriteHandler = new CustomerSpriteHandler[Figures];
			for (int i = 0; i < Figures; i++)
			{
				GameObject f = Wiring.Child(figures, "Customer" + (i + 1), typeof(SpriteRenderer), typeof(BoxCollider), typeof(CustomerID),
					typeof(MoveCustomer), typeof(Animator), typeof(CustomerCharacterstics));
				f.transform.position = new Vector3(DoorX, PlaceY, 0f);
				Get<BoxCollider>(f).size = new Vector3(300f, 500f, 1f);
				// Behind the counter: where a figure walking past covers a kitchen object, a tap or a drop takes the object.
				Get<BoxCollider>(f).center = new Vector3(0f, 0f, 0.1f);
				var parts = new List<SpriteRenderer>();
				for (int c = 0; c < ownChildren; c++)
					parts.Add(Wiring.Child(f, c == 0 ? "WaitingBar" : "Part" + c, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
				MoveCustomer mc = Get<MoveCustomer>(f);
				mc.waitingBar = parts[0].gameObject;
				mc.customerAnimator = Get<Animator>(f);
				mc.customerGoingTarget = going;
				mc.target = going[0];
				// Voices: 0 on arrival, 4 and 5 when served, the last one when the customer is lost.
				Size(mc, "customerVoices", 6);
				mc.speed = 900f;
				mc.enabled = false;
				gm.customerSpriteHandler[i] = new CustomerSpriteHandler { sprites = parts.ToArray() };
				ch.Customers[i] = f.transform;
				f.SetActive(false);
			}

			// The order bubbles: one per item the city's customers order (read from the levels' data), told apart by
			// ProductDetails.ID.
			GameObject bubbles = Wiring.Child(level, "OrderItems");
			bubbles.SetActive(false);
			ch.item = OrderedItems(city).Select(id =>
			{
				GameObject b = Wiring.Child(bubbles, id.ToString(), typeof(SpriteRenderer), typeof(ProductDetails));
				Get<ProductDetails>(b).ID = id;
				return b;
			}).ToArray();

			// The tutorial steps: one object a step, indexed by InGameBoardingIDs; the hand, girl, drag hint and hourglass.
			OnBoarding ob = Wiring.Get<OnBoarding>();
			GameObject boarding = ob.gameObject;
			if (ob.inGameOnBoardingObjs.Length == 0)
			{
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
				ob.girlAnimator = Get<Animator>(ob.girlObject);
				ob.dragAnimator = Wiring.Path(boarding, "DragHint/Drag", typeof(Animator)).GetComponent<Animator>();
				ob.hourGlassObject = Wiring.Child(boarding, "HourGlass");
				ob.hourGlassObject.SetActive(false);
			}
			// Each hint takes a tap after a second and moves on by itself after five.
			ob.onBoardingWaitTime = 1f;
			ob.maxWaitTime = 5f;
			ob.customerHandler = handler;
			ob.gameManager = manager;
			return level;
		}

		// ---- the kitchen ----
		static void Kitchen(int city, GameObject level)
		{
			// The kitchen is under InGameState.gamePlay, which the level screen switches on: the manager wakes in the
			// level (its Awake unlocks the level's items) and not on the level map.
			InGameState ig = Wiring.Get<InGameState>();
			ig.gamePlay = Wiring.Child(level, "GamePlay");
			ig.gamePlay.SetActive(false);
			GameObject kitchen = Wiring.Child(ig.gamePlay, "Kitchen", typeof(InspectorNone), managers[city]);
			// Sprite tables are indexed by upgrade level (up to 8 a kind).
			foreach (var c in new Component[] { kitchen.GetComponent(managers[city]), Wiring.Get<BeverageManager>(), Wiring.Get<PotatoWedgesManager>(),
				Wiring.Get<SpecialItem1>(), Wiring.Get<SpecialItem2>(), Wiring.Get<IcedTea>(), Wiring.Get<AutoCookerManager>() })
				Tables(c, 8);
			// The drink machines' lights, one pair a machine.
			foreach (string field in new[] { "redLightBakery", "greenLightBakery", "redLightWaffleStreet", "greenLightWaffleStreet" })
				Size(Wiring.Get<BeverageManager>(), field, 3);
			CustomerHandler ch = level.GetComponentsInChildren<CustomerHandler>(true)[0];
			if (city == 0) Pasta(kitchen.GetComponent<KitchenManager>(), level, ch);
			else CityKitchens.Layout(city, kitchen, level, ch);
		}

		internal static GameObject Tappable(GameObject parent, string name, float x, float y, params Type[] components)
		{
			GameObject go = Wiring.Child(parent, name, components.Concat(new[] { typeof(SpriteRenderer), typeof(BoxCollider) }).Distinct().ToArray());
			go.transform.position = new Vector3(x, y, 0f);
			go.GetComponent<BoxCollider>().size = new Vector3(120f, 120f, 1f);
			return go;
		}

		/// Upgrade levels of one kind (ingredient ID 0, 1...) have one object each, named with the level; the
		/// kitchen shows the one of the current level.
		internal static GameObject[] Levels(GameObject parent, string prefix, int id, float x, float y, int count = 8)
		{
			var list = new GameObject[count];
			for (int l = 0; l < count; l++)
			{
				list[l] = Tappable(parent, prefix + l, x, y, typeof(IngredientDetails));
				list[l].GetComponent<IngredientDetails>().ID = id;
				list[l].SetActive(false);
			}
			return list;
		}

		/// City 1 (cityID 0): pasta on plates ("slabs"), sauces cooked in pans, the toppings, the garlic bread oven, the
		/// cheesecake and bruschetta trays, the iced teas, the bin, the food warmer and the coffee machines (the other
		/// appliances are blank placeholders).
		static void Pasta(KitchenManager km, GameObject level, CustomerHandler ch)
		{
			GameObject k = km.gameObject;
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = ch.Customers.Select(t => new ScaleCustomers { customerobj = t, originalScaleX = 1f, originalScaleY = 1f }).ToArray();

			// Six plates: 0-2 red sauce pasta, 3-5 white sauce pasta; child 0 "Item" holds what is on the plate.
			km.slab = new Transform[6];
			km.slabLock = new GameObject[6];
			km.plateParticleObject = new GameObject[6];
			km.pastaReadyParticleObject = new ParticleSystem[6];
			for (int i = 0; i < 6; i++)
			{
				GameObject plate = Tappable(k, "Plate" + (i + 1), 300f + 220f * i, 300f, typeof(PlateDetails));
				PlateDetails pd = plate.GetComponent<PlateDetails>();
				pd.ID = i;
				pd.isEmpty = true;
				pd.isUnlocked = true;
				GameObject item = Wiring.Child(plate, "Item", typeof(SpriteRenderer), typeof(ProductManager));
				km.slab[i] = plate.transform;
				km.slabLock[i] = Wiring.Child(k, "SlabLock" + (i + 1));
				km.plateParticleObject[i] = Wiring.Child(k, "PlateParticle" + (i + 1));
				km.pastaReadyParticleObject[i] = Wiring.Child(k, "PastaReady" + (i + 1), typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			}

			// Pans: 0-3 red sauce, 4-7 white sauce; child 0 is the dish (renamed as it cooks) with its sauce, the ingredient
			// (1 or 5) it puts on a plate.
			GameObject pans = Wiring.Child(k, "FryingPans");
			km.fryingPanParentObj = pans.transform;
			km.fryingPan = new Transform[8];
			for (int i = 0; i < 8; i++)
			{
				GameObject pan = Wiring.Child(pans, "FryingPan" + (i + 1), typeof(SpriteRenderer), typeof(FryingPanDetails));
				pan.transform.position = new Vector3(300f + 200f * i, 520f, 0f);
				bool red = i < 4;
				GameObject dish = Tappable(pan, red ? "Ingredient1_Raw0Cooking" : "Ingredient5_Raw0Cooking", 300f + 200f * i, 520f, typeof(IngredientDetails));
				dish.GetComponent<IngredientDetails>().ID = red ? 1 : 5;
				Wiring.Child(dish, red ? "RedSauce" : "WhiteSauce", typeof(SpriteRenderer));
				dish.SetActive(false);
				pan.GetComponent<FryingPanDetails>().enabled = false;
				pan.SetActive(false);
				km.fryingPan[i] = pan.transform;
			}

			// The ingredients on the counter, one object per upgrade level; the two raw sauces each under a parent
			// (ingredientSauce), which the auto cooker hides.
			km.ingredients0 = Levels(k, "Ingredient0_", 0, 100f, 300f);
			km.ingredientSauce = new[] { Wiring.Child(k, "RedSauceIngredient"), Wiring.Child(k, "WhiteSauceIngredient") };
			km.ingredients1_Raw = Levels(km.ingredientSauce[0], "Ingredient1_Raw", 1, 100f, 520f);
			km.ingredients2 = Levels(k, "Ingredient2_", 2, 1700f, 300f);
			km.ingredients3 = Levels(k, "Ingredient3_", 3, 1850f, 300f);
			km.ingredients4 = Levels(k, "Ingredient4_", 4, 100f, 160f);
			km.ingredients5_Raw = Levels(km.ingredientSauce[1], "Ingredient5_Raw", 5, 100f, 660f);
			km.ingredients6 = Levels(k, "Ingredient6_", 6, 1850f, 160f);
			// The toppings (cheese 2, olives 3, basil 6) are shown through their chunks, the counter's object of each
			// level, and a tap copies that object.
			km.sandwichCheeseChunk = km.ingredients2.Select(o => new SandwichCheeseChunk { obj = new[] { o } }).ToArray();
			km.sandwichLettuceChunk = km.ingredients3.Select(o => new SandwichLettuceChunk { obj = new[] { o } }).ToArray();
			km.pastaBasilChunk = km.ingredients6.Select(o => new PastaBasilChunk { obj = new[] { o } }).ToArray();
			km.sandwichCheese = km.ingredients2;
			km.sandwichLettuce = km.ingredients3;
			km.whitePastaBasil = km.ingredients6;

			// The garlic bread oven (PotatoWedgesManager): the raw bread of each upgrade level (in front of the oven) tapped
			// starts it, the breads come out onto the tray's plates, children of the oven's manager: each with its lock
			// (child 0) and the bread (child 1), as many as the oven's capacity.
			PotatoWedgesManager pw = Wiring.Get<PotatoWedgesManager>();
			GameObject oven = Tappable(k, "GarlicBreadOven", 700f, 160f);
			km.appetizerRaw = Enumerable.Range(0, 8).Select(l =>
			{
				GameObject raw = Tappable(oven, "Appetizer_Raw", 700f, 160f);
				raw.transform.position = new Vector3(700f, 160f, -1f);
				raw.SetActive(false);
				return raw;
			}).ToArray();
			pw.raw = km.appetizerRaw.Select(a => a.GetComponent<SpriteRenderer>()).ToArray();
			pw.rawAppetizer = Enumerable.Range(0, 4).Select(i => Wiring.Child(oven, "RawBread" + (i + 1), typeof(SpriteRenderer))).ToArray();
			foreach (GameObject raw in pw.rawAppetizer) raw.SetActive(false);
			km.appetizerPlates = Enumerable.Range(0, 4).Select(i =>
			{
				GameObject plate = Wiring.Child(pw.gameObject, "GarlicBreadPlate" + (i + 1), typeof(SpriteRenderer));
				Wiring.Child(plate, "Locked", typeof(SpriteRenderer));
				Tappable(plate, "Appetizer", 850f + 130f * i, 160f, typeof(ProductDetails)).SetActive(false);
				plate.SetActive(false);
				return plate;
			}).ToArray();
			pw.potatoWedges = km.appetizerPlates.Select(p => p.transform.GetChild(1).gameObject).ToArray();

			// The cheesecake tray (SpecialItem2): its children are the pieces (product 11), each tapped as "SpecialItem2",
			// with a shadow each; the refill button shown when they run out.
			SpecialItem2 tray = Wiring.Get<SpecialItem2>();
			tray.name = "SpecialItem Parent";
			tray.transform.position = new Vector3(1450f, 160f, 0f);
			ProductUpgrade cake = UpgradeManager.productUpgradePerCity[0].productUpgrade[5];
			tray.specialItem2SpriteRenderer = Enumerable.Range(0, Global.totalCakeSlices).Select(i =>
			{
				GameObject piece = Tappable(tray.gameObject, "SpecialItem2", 1450f, 160f, typeof(ProductDetails));
				piece.GetComponent<ProductDetails>().ID = 11;
				piece.GetComponent<ProductDetails>().price = cake.price[cake.upgradeLevel];
				return piece.GetComponent<SpriteRenderer>();
			}).ToArray();
			tray.shadowObj = Enumerable.Range(0, Global.totalCakeSlices).Select(i => Wiring.Child(k, "CheeseCakeShadow" + i)).ToArray();
			// The piece taken is None in the scene (InspectorNone clears it); set, it gets no placeholder among the pieces.
			tray.selectedPeace = tray.transform;
			km.refillSpecialItem2 = Tappable(k, "CheeseCakeRefillButton", 1600f, 160f);
			km.refillSpecialItem2.SetActive(false);
			Wiring.Get<InGameState>().refillSpecialItem2 = km.refillSpecialItem2;
			// The first city's hints whose hand InGameState.ComputeSize moves (the out-of-cheesecake one among them).
			OnBoarding ob = Wiring.Get<OnBoarding>();
			foreach (int step in new[] { 32, 33, 34, 35 }) Wiring.Path(ob.inGameOnBoardingObjs[step], "Tapping_Hand_Left", typeof(RectTransform));
			foreach (int step in new[] { 70, 78 }) Wiring.Path(ob.inGameOnBoardingObjs[step], "Tapping_Hand_Right", typeof(RectTransform));
			// The cheesecake's order bubble: offered after a served order, it is not among the levels' orders.
			GameObject bubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "11", typeof(SpriteRenderer), typeof(ProductDetails));
			bubble.GetComponent<ProductDetails>().ID = 11;
			ch.item = ch.item.Concat(new[] { bubble }).ToArray();

			// The bruschetta tray (SpecialItem1, bought on the upgrade screen), in the kitchen: it stands at the level's start
			// once bought. Its children are the pieces (product 10), each tapped as "SpecialItem1"; as the cheesecake, it is
			// offered after a served order, with its order bubble.
			SpecialItem1 bruschetta = Wiring.Get<SpecialItem1>();
			bruschetta.name = "Bruschetta Parent";
			bruschetta.transform.SetParent(k.transform, false);
			bruschetta.gameObject.SetActive(true);
			ProductUpgrade bread = UpgradeManager.productUpgradePerCity[0].productUpgrade[4];
			bruschetta.count = Global.totalCakeSlices;
			for (int i = 0; i < bruschetta.count; i++)
			{
				GameObject piece = Tappable(bruschetta.gameObject, "SpecialItem1", 850f, 660f, typeof(ProductDetails));
				piece.GetComponent<ProductDetails>().ID = 10;
				piece.GetComponent<ProductDetails>().price = bread.price[bread.upgradeLevel];
			}
			GameObject bruschettaBubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "10", typeof(SpriteRenderer), typeof(ProductDetails));
			bruschettaBubble.GetComponent<ProductDetails>().ID = 10;
			ch.item = ch.item.Concat(new[] { bruschettaBubble }).ToArray();

			// The iced teas (IcedTea): a station each (lemonTeaDispenser, peachTeaDispenser; the kitchen shows it from its
			// product's unlock level) holding its glass, tapped to fill and, once filled, taken: "Side Beverage1" the lemon
			// tea (8), "Side Beverage2" the peach tea (9).
			IcedTea teas = Wiring.Get<IcedTea>();
			teas.icedTeaDispencer = new IcedTeaDispencer[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject station = Wiring.Child(teas.gameObject, i == 0 ? "LemonTeaStation" : "PeachTeaStation", typeof(SpriteRenderer));
				GameObject glass = Tappable(station, "Side Beverage" + (i + 1), 400f + 150f * i, 660f, typeof(IcedTeaDispencer), typeof(ProductDetails));
				glass.GetComponent<IcedTeaDispencer>().ID = i;
				glass.GetComponent<ProductDetails>().ID = 8 + i;
				station.SetActive(false);
				teas.icedTeaDispencer[i] = glass.GetComponent<IcedTeaDispencer>();
			}
			km.lemonTeaDispenser = teas.icedTeaDispencer[0].transform.parent.gameObject;
			km.peachTeaDispenser = teas.icedTeaDispencer[1].transform.parent.gameObject;

			// The auto cooker (bought in the upgrades) stands in the kitchen, hidden until KitchenManager shows it in
			// place of the pans: one pan a sauce, its dish (child 0) taken as a pan's cooked sauce is.
			GameObject cooker = Wiring.Get<AutoCookerManager>().gameObject;
			cooker.name = "AutoCooker";
			cooker.transform.SetParent(k.transform, false);
			km.autoCooker = cooker;
			AutoCookerPan cookerPans = cooker.GetComponent<AutoCookerManager>().autoCookerPan;
			cookerPans.redSaucePan = Wiring.Child(cooker, "RedSaucePan", typeof(SpriteRenderer)).transform;
			cookerPans.whiteSaucePan = Wiring.Child(cooker, "WhiteSaucePan", typeof(SpriteRenderer)).transform;
			GameObject redSauce = Tappable(cookerPans.redSaucePan.gameObject, "Ingredient1_Cooked0", 300f, 520f, typeof(IngredientDetails));
			GameObject whiteSauce = Tappable(cookerPans.whiteSaucePan.gameObject, "Ingredient5_Cooked0_0", 1100f, 520f, typeof(IngredientDetails));
			Wiring.Child(redSauce, "RedSauce", typeof(SpriteRenderer));
			Wiring.Child(whiteSauce, "WhiteSauce", typeof(SpriteRenderer));
			redSauce.GetComponent<IngredientDetails>().ID = 1;
			whiteSauce.GetComponent<IngredientDetails>().ID = 5;

			// The bin, with its open and closed looks; tall, as a dragged item is held offsetY (75 px) above the pointer.
			km.dustbin = Tappable(k, "DustBin", 1850f, 520f);
			km.dustbin.GetComponent<BoxCollider>().size = new Vector3(120f, 220f, 1f);
			Wiring.Child(km.dustbin, "open").SetActive(false);
			Wiring.Child(km.dustbin, "close");

			// The food warmer's slots (tall, as the bin), each holding a cooked sauce (child 0) at its sauce's spot.
			km.storage = new Transform[3];
			km.storageParticle = Enumerable.Range(1, 3).Select(i => Wiring.Child(k, "StorageParticle" + i)).ToArray();
			for (int i = 0; i < 3; i++)
			{
				GameObject st = Tappable(k, "Storage" + (i + 1), 1300f + 150f * i, 660f);
				st.GetComponent<BoxCollider>().size = new Vector3(120f, 220f, 1f);
				GameObject held = Tappable(st, "Cooked", 1300f + 150f * i, 660f, typeof(IngredientDetails));
				Wiring.Child(held, "Sauce", typeof(SpriteRenderer));
				Wiring.Path(st, "RedSauce/Sauce");
				Wiring.Path(st, "WhiteSauce/Sauce");
				st.SetActive(false);
				km.storage[i] = st.transform;
			}

			// Coffee machines (BeverageManager): each cup "Main Beverage" under its machine (child 2 of the machine
			// is the cup's tray shown while the cup is on it).
			GameObject drinks = Wiring.Get<BeverageManager>().gameObject;
			BeverageManager bm = drinks.GetComponent<BeverageManager>();
			bm.colaDispencer = new BeverageDispenser[3];
			bm.productDetails = new ProductDetails[3];
			bm.spriteRanderer = new SpriteRenderer[3];
			bm.colaDrop = new ParticleSystem[3];
			bm.steamParticle = new ParticleSystem[3];
			bm.colaTransform = new Transform[3];
			bm.shadow = new GameObject[3];
			bm.pos = new Vector3[3];
			bm.colaDropPos = new Vector3[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject machine = Wiring.Child(drinks, "CoffeeMachine" + (i + 1), typeof(DispenserDetails));
				machine.GetComponent<DispenserDetails>().ID = i;
				machine.transform.position = new Vector3(1300f + 200f * i, 420f, 0f);
				GameObject cup = Tappable(machine, "Main Beverage", 1300f + 200f * i, 420f, typeof(BeverageDispenser), typeof(ProductDetails));
				cup.GetComponent<BeverageDispenser>().ID = i;
				cup.GetComponent<ProductDetails>().ID = 4;
				Wiring.Child(machine, "Drop", typeof(ParticleSystem));
				Wiring.Child(machine, "Tray");
				machine.SetActive(false);
				bm.colaDispencer[i] = cup.GetComponent<BeverageDispenser>();
				bm.productDetails[i] = cup.GetComponent<ProductDetails>();
				bm.spriteRanderer[i] = cup.GetComponent<SpriteRenderer>();
				bm.colaDrop[i] = machine.transform.GetChild(1).GetComponent<ParticleSystem>();
				bm.steamParticle[i] = Wiring.Child(machine, "Steam", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
				bm.colaTransform[i] = cup.transform;
				bm.shadow[i] = Wiring.Child(machine, "Shadow");
				bm.pos[i] = cup.transform.localPosition;
			}
			bm.colaSprites = Enumerable.Range(0, 4).Select(l => new ColaSprites { sprites = new Sprite[2], spriteName = new string[2] }).ToArray();
		}

		/// The item IDs in the customer rows ("id,count,wait,spawn,item|item") of the city's normal and challenge levels.
		internal static IEnumerable<int> OrderedItems(int city)
		{
			var ids = new SortedSet<int>();
			foreach (string file in new[] { "CityLevelData", "ChallengeModeData" })
			{
				int[] counts = file == "CityLevelData" ? Global.totalLevelsPerCity : Global.totalChallengeLevelsPerCity;
				int per = counts.Length > city ? counts[city] : 40;
				var asset = Resources.Load(file) as TextAsset;
				var data = asset == null ? null : MiniJSON.Json.Deserialize(asset.text) as Dictionary<string, object>;
				if (data == null) continue;
				foreach (var entry in data)
				{
					int n;
					string key = entry.Key.Replace("ChallengeLevel", "").Replace("Level", "");
					if (!int.TryParse(key, out n) || (n != 0 || city != 0) && (n <= city * per || n > (city + 1) * per)) continue;
					foreach (var row in (List<object>)entry.Value)
						foreach (var cell in (Dictionary<string, object>)row)
							if (cell.Key.StartsWith("C") && cell.Value.ToString().Split(',').Length > 4)
								foreach (string item in cell.Value.ToString().Split(',')[4].Split('|'))
									if (int.TryParse(item.Trim(), out n)) ids.Add(n);
				}
			}
			return ids;
		}

		/// Gives every empty array field of a table row n entries (blank strings, placeholders).
		internal static void SizeAll(object row, int n)
		{
			foreach (var fi in row.GetType().GetFields().Where(x => x.FieldType.IsArray))
			{
				var a = (Array)fi.GetValue(row);
				if (a != null && a.Length > 0) continue;
				if (fi.FieldType == typeof(string[])) fi.SetValue(row, Enumerable.Repeat("", n).ToArray());
				else if (fi.FieldType.GetElementType().IsValueType) fi.SetValue(row, Array.CreateInstance(fi.FieldType.GetElementType(), n));
				else Size(row, fi.Name, n);
			}
		}

		/// Every empty table of sprites, names, numbers or rows (rows indexed by upgrade level) gets n entries.
		internal static void Tables(object owner, int n)
		{
			foreach (var fi in owner.GetType().GetFields().Where(x => x.FieldType.IsArray && !x.IsStatic))
			{
				Type e = fi.FieldType.GetElementType();
				var a = (Array)fi.GetValue(owner);
				if (a != null && a.Length > 0) continue;
				if (e == typeof(string)) fi.SetValue(owner, Enumerable.Repeat("", n).ToArray());
				else if (e.IsValueType) fi.SetValue(owner, Array.CreateInstance(e, n));
				else if (e == typeof(Sprite) || e == typeof(AudioClip)) Size(owner, fi.Name, n);
				else if (!typeof(UnityEngine.Object).IsAssignableFrom(e) && e.IsClass)
				{
					Size(owner, fi.Name, n);
					foreach (var row in (Array)fi.GetValue(owner))
						foreach (var rf in e.GetFields().Where(x => x.FieldType.IsArray && x.GetValue(row) == null))
							rf.SetValue(row, rf.FieldType.GetElementType() == typeof(Sprite) || rf.FieldType.GetElementType() == typeof(string)
								? (rf.FieldType.GetElementType() == typeof(string) ? (Array)Enumerable.Repeat("", n).ToArray() : new Sprite[n])
								: Array.CreateInstance(rf.FieldType.GetElementType(), 0));
				}
			}
		}

		internal static void Size(object owner, string field, int length) { Wiring.SizeArray(owner, field, length); }
	}

	/// The fields a script keeps its state in (what the player holds, the piece taken) are None in the scene, as
	/// the inspector leaves them; this, the first script on the object, clears the placeholders Wiring gave them
	/// before the other scripts wake.
	public class InspectorNone : MonoBehaviour
	{
		static readonly string[] state = { "selectedObject", "itemSelected", "selectedPeace" };

		void Awake()
		{
			foreach (var c in GetComponents<MonoBehaviour>())
				foreach (string name in state)
				{
					var f = c.GetType().GetField(name);
					if (f != null && typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType)) f.SetValue(c, null);
				}
		}
	}
}
