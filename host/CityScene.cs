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
			GameObject cam = Wiring.NewObject("Main Camera", typeof(Camera));
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(960f, 540f, -10f);

			GameObject menu = Menu(city);
			GameObject level = Level(city, menu);
			if (city < managers.Length) Kitchen(city, level);
			Wiring.Fill();
			// A UI placeholder's holder is a UI object too (code moves the parent of a label by its RectTransform).
			foreach (var root in Wiring.Scene.ToList())
				foreach (var t in root.GetComponentsInChildren<RectTransform>(true))
					if (t.parent != null && t.parent.name.EndsWith(" (holder)") && !(t.parent is RectTransform)) t.parent.gameObject.AddComponent<RectTransform>();
		}

		static T Get<T>(GameObject go) where T : Component { return go.GetComponent<T>(); }

		// ---- the menu object ----
		static GameObject Menu(int city)
		{
			GameObject menu = Wiring.NewObject("MenuSystem", typeof(MenuSystem), typeof(MainMenuState), typeof(CitySelectionState), typeof(CareerState),
				typeof(StoreMenuState), typeof(SlotMachineState), typeof(AchievementsState), typeof(DailyQuestUIHandler), typeof(SettingScript),
				typeof(LevelSelection), typeof(UpgradeMenuState), typeof(ExteriorUpgradeState), typeof(InGameState), typeof(PauseMenuState),
				typeof(LevelResultState), typeof(RateUsState));
			MenuSystem ms = Get<MenuSystem>(menu);
			// The city's screens first: Start begins with states[0] (and calls its OnExit on the first change).
			ms.states = menu.GetComponents<MenuState>().OrderBy(s => s is LevelSelection ? 0 : 1).ToList();

			// The loading cloud: its animator's clips call the AnimationEvents on it.
			GameObject cloudCanvas = Wiring.NewObject("Cloud Canvas");
			GameObject cloud = Wiring.Child(cloudCanvas, "Cloud", typeof(Animator), typeof(AnimationEvents));
			Wiring.AddClip(cloud, "CloudClose", (0f, "EnableLoading"), (1f, "StartStateTransition"));
			Wiring.AddClip(cloud, "CloudOpen", (1f, "DisableLoading"), (1f, "DisableCloudObject"));
			Wiring.AddClip(cloud, "CloudZoomOpen", (1f, "DisableLoading"), (1f, "DisableCloudObject"));
			ms.cloudObject = cloud;
			ms.cloudAnimator = Get<Animator>(cloud);
			ms.closedCloudObject = Wiring.Child(cloudCanvas, "Closed Cloud");
			Get<AnimationEvents>(cloud).levelselection = Get<LevelSelection>(menu);

			// The level map: one button per level, found by tag, each with its LevelDetails.
			LevelSelection ls = Get<LevelSelection>(menu);
			int levels = Global.totalLevelsPerCity.Length > city ? Global.totalLevelsPerCity[city] : 40;
			GameObject map = Wiring.NewObject("Level Select Canvas");
			ls.levelSelectScreen = Wiring.Child(map, "Level Select Screen");
			GameObject grid = Wiring.Child(ls.levelSelectScreen, "Grid");
			ls.levelDetails = new LevelDetails[levels];
			for (int i = 0; i < levels; i++)
			{
				GameObject cell = Wiring.Child(grid, "Level" + (i + 1));
				GameObject button = Wiring.Child(cell, "Button", typeof(Image));
				button.tag = "Level Button City 1";
				LevelDetails d = ls.levelDetails[i] = new LevelDetails();
				d.truckObj = Wiring.Child(cell, "Truck", typeof(Image));
				d.disabledStars = Wiring.Child(cell, "Stars");
				d.starsAchieved = Enumerable.Range(0, 3).Select(s => Wiring.Child(d.disabledStars, "Star" + s)).ToArray();
			}
			// The items the city's levels unlock, shown on the map (up to 12 a city).
			foreach (string field in new[] { "itemUnlockImage", "itemSprites" })
				Size(ls.itemUnlockDetails, field, 12);
			ls.itemUnlockDetails.itemUnlockParent = Enumerable.Range(0, 12).Select(i => Wiring.Child(map, "Unlock" + i, typeof(Image)).transform).ToArray();
			// The upgrade screen: one row per appliance, ingredient and product of the city's upgrade tables.
			UpgradeMenuState up = Get<UpgradeMenuState>(menu);
			int rows = 16;
			if (UpgradeManager.applianceUpgradePerCity != null && city < UpgradeManager.applianceUpgradePerCity.Length)
				rows = Math.Max(rows, new[] { UpgradeManager.applianceUpgradePerCity[city].applianceUpgrade.Length,
					UpgradeManager.ingredientUpgardePerCity[city].ingredientUpgrade.Length, UpgradeManager.productUpgradePerCity[city].productUpgrade.Length }.Max());
			Size(up, "kitchenUpgradeDetails", 1);
			Size(up, "ingredientUpgradeDetails", 1);
			Size(up, "productUpgradeDetails", 1);
			Size(up.kitchenUpgradeDetails[0], "upgradeDetailsForKitchen", rows);
			Size(up.ingredientUpgradeDetails[0], "upgradeDetailsForIngredients", rows);
			Size(up.productUpgradeDetails[0], "upgradeDetailsForProduct", rows);
			// Each row has a sprite, a name and a text per upgrade level.
			foreach (var row in up.kitchenUpgradeDetails[0].upgradeDetailsForKitchen.Concat(up.ingredientUpgradeDetails[0].upgradeDetailsForIngredients)
				.Concat(up.productUpgradeDetails[0].upgradeDetailsForProduct))
			{
				SizeAll(row, 8);
				row.itemInfo = Wiring.Child(map, "ItemInfo");
				row.itemTransform = Wiring.Child(map, "Item").transform;
				for (int c = 0; c < 5; c++) Wiring.Child(row.itemInfo, "Info" + c, typeof(Text));
				for (int c = 0; c < 5; c++) Wiring.Child(row.itemTransform.gameObject, "Part" + c, typeof(Image));
			}
			up.availabilityIndicators.indicators = Enumerable.Range(0, 4).Select(i => Wiring.Child(map, "Indicator" + i)).ToArray();
			foreach (var ind in up.availabilityIndicators.indicators) Wiring.Child(ind, "Count", typeof(Text));
			ls.levelSelectChallangeScreen = Wiring.Child(Wiring.NewObject("Challenge Select Canvas"), "Challenge Select Screen");
			return menu;
		}

		// ---- the level's managers and customers ----
		static GameObject Level(int city, GameObject menu)
		{
			Wiring.NewUnlessExists<AnalyticsManager>("AnalyticsManager");
			GameObject level = Wiring.NewObject("GamePlay", typeof(CustomerSpawnHandler), typeof(BeverageManager), typeof(PotatoWedgesManager),
				typeof(GenerateCollectableCoins), typeof(MissionSystemManager), typeof(CustomAchievementsManager), typeof(GPAchievementManager),
				typeof(BoostUIHandler), typeof(UpgradeManager), typeof(AdManager), typeof(SeasonalEventManager), typeof(ChineseNewYearEvent),
				typeof(ChristmasOffer), typeof(MiniStoreScript), typeof(SpecialItem1), typeof(SpecialItem2), typeof(IcedTea), typeof(AutoCookerManager));
			InGameState ig = Get<InGameState>(menu);
			GPAchievementManager gp = Get<GPAchievementManager>(level);
			Size(gp, "gpAchievement", Enum.GetValues(typeof(GPAchievementID)).Length);
			for (int i = 0; i < gp.gpAchievement.Length; i++) gp.gpAchievement[i].achievementType = (GPAchievementID)i;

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
				GameObject place = Wiring.Child(placesRoot, "Place" + (i + 1));
				place.transform.position = new Vector3(360f + 400f * i, PlaceY, 0f);
				spawn.place[i] = place.transform;
				GameObject coin = Wiring.Child(placesRoot, "Coin_Gold", typeof(CoinValue), typeof(SpriteRenderer), typeof(BoxCollider));
				coin.transform.position = new Vector3(360f + 400f * i, PlaceY - 250f, 0f);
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
			GameManager gm = Get<GameManager>(manager);
			gm.customerSpriteHandler = new CustomerSpriteHandler[Figures];
			for (int i = 0; i < Figures; i++)
			{
				GameObject f = Wiring.Child(figures, "Customer" + (i + 1), typeof(SpriteRenderer), typeof(BoxCollider), typeof(CustomerID),
					typeof(MoveCustomer), typeof(Animator), typeof(CustomerCharacterstics));
				f.transform.position = new Vector3(DoorX, PlaceY, 0f);
				Get<BoxCollider>(f).size = new Vector3(300f, 500f, 1f);
				var parts = new List<SpriteRenderer>();
				for (int c = 0; c < ownChildren; c++)
					parts.Add(Wiring.Child(f, c == 0 ? "WaitingBar" : "Part" + c, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
				MoveCustomer mc = Get<MoveCustomer>(f);
				mc.waitingBar = parts[0].gameObject;
				mc.customerAnimator = Get<Animator>(f);
				mc.customerGoingTarget = going;
				mc.speed = 900f;
				mc.enabled = false;
				gm.customerSpriteHandler[i] = new CustomerSpriteHandler { sprites = parts.ToArray() };
				ch.Customers[i] = f.transform;
				f.SetActive(false);
			}

			// The order bubbles: one per item the city's customers order, told apart by ProductDetails.ID.
			GameObject bubbles = Wiring.Child(level, "OrderItems");
			bubbles.SetActive(false);
			ch.item = new GameObject[40];
			for (int i = 0; i < ch.item.Length; i++)
			{
				GameObject b = Wiring.Child(bubbles, i.ToString(), typeof(SpriteRenderer), typeof(ProductDetails));
				Get<ProductDetails>(b).ID = i;
				ch.item[i] = b;
			}

			// The tutorial steps: one object a step (indexed by InGameBoardingIDs), each under its own panel.
			GameObject boarding = Wiring.NewObject("OnBoarding", typeof(OnBoarding));
			OnBoarding ob = Get<OnBoarding>(boarding);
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
			GameObject kitchen = Wiring.NewObject("Kitchen", managers[city]);
			// Sprite tables are indexed by upgrade level (up to 8 a kind).
			foreach (var c in new Component[] { kitchen.GetComponent(managers[city]), level.GetComponent<BeverageManager>(), level.GetComponent<PotatoWedgesManager>(),
				level.GetComponent<SpecialItem1>(), level.GetComponent<SpecialItem2>(), level.GetComponent<IcedTea>(), level.GetComponent<AutoCookerManager>() })
				Tables(c, 8);
			if (city == 0) Pasta(kitchen.GetComponent<KitchenManager>(), level, level.GetComponentsInChildren<CustomerHandler>(true)[0]);
		}

		static GameObject Tappable(GameObject parent, string name, float x, float y, params Type[] components)
		{
			GameObject go = Wiring.Child(parent, name, components.Concat(new[] { typeof(SpriteRenderer), typeof(BoxCollider) }).Distinct().ToArray());
			go.transform.position = new Vector3(x, y, 0f);
			go.GetComponent<BoxCollider>().size = new Vector3(120f, 120f, 1f);
			return go;
		}

		/// Upgrade levels of one kind (ingredient ID 0, 1...) have one object each, named with the level; the
		/// kitchen shows the one of the current level.
		static GameObject[] Levels(GameObject parent, string prefix, int id, float x, float y, int count = 4)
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

		/// City 1 (cityID 0): pasta on plates ("slabs"), sauces cooked in pans, toppings, coffee machines, iced teas,
		/// the appetizer fryer, the food warmer, the dessert and the bin.
		static void Pasta(KitchenManager km, GameObject level, CustomerHandler ch)
		{
			GameObject k = km.gameObject;
			km.inputType = InputType.SelectAndPut;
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

			// Pans: 0-3 red sauce, 4-7 white sauce; child 0 is the dish (renamed as it cooks) with its sauce.
			GameObject pans = Wiring.Child(k, "FryingPans");
			km.fryingPanParentObj = pans.transform;
			km.fryingPan = new Transform[8];
			for (int i = 0; i < 8; i++)
			{
				GameObject pan = Wiring.Child(pans, "FryingPan" + (i + 1), typeof(SpriteRenderer), typeof(FryingPanDetails));
				pan.transform.position = new Vector3(300f + 200f * i, 520f, 0f);
				bool red = i < 4;
				GameObject dish = Tappable(pan, red ? "Ingredient1_Raw0Cooking" : "Ingredient5_Raw0Cooking", 300f + 200f * i, 520f);
				Wiring.Child(dish, red ? "RedSauce" : "WhiteSauce", typeof(SpriteRenderer));
				dish.SetActive(false);
				pan.GetComponent<FryingPanDetails>().enabled = false;
				pan.SetActive(false);
				km.fryingPan[i] = pan.transform;
			}

			// The ingredients on the counter, one object per upgrade level.
			km.ingredients0 = Levels(k, "Ingredient0_", 0, 100f, 300f);
			km.ingredients1_Raw = Levels(k, "Ingredient1_Raw", 1, 100f, 520f);
			km.ingredients2 = Levels(k, "Ingredient2_", 2, 1700f, 300f);
			km.ingredients3 = Levels(k, "Ingredient3_", 3, 1850f, 300f);
			km.ingredients4 = Levels(k, "Ingredient4_", 4, 100f, 160f);
			km.ingredients5_Raw = Levels(k, "Ingredient5_Raw", 5, 100f, 660f);
			km.ingredients6 = Levels(k, "Ingredient6_", 6, 1850f, 160f);

			// The bin, with its open and closed looks.
			km.dustbin = Tappable(k, "DustBin", 1850f, 520f);
			Wiring.Child(km.dustbin, "open").SetActive(false);
			Wiring.Child(km.dustbin, "close");

			// The food warmer's slots, each holding a cooked sauce.
			km.storage = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject st = Tappable(k, "Storage" + (i + 1), 1300f + 150f * i, 660f);
				GameObject held = Wiring.Child(st, "Cooked", typeof(SpriteRenderer));
				Wiring.Child(held, "Sauce", typeof(SpriteRenderer));
				Wiring.Path(st, "RedSauce/Sauce");
				st.SetActive(false);
				km.storage[i] = st.transform;
			}

			// Coffee machines (BeverageManager): each cup "Main Beverage" under its machine (child 2 of the machine
			// is the cup's tray shown while the cup is on it).
			BeverageManager bm = level.GetComponent<BeverageManager>();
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
				GameObject machine = Wiring.Child(k, "CoffeeMachine" + (i + 1));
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

		/// Gives every empty array field of a table row n entries (blank strings, placeholders).
		static void SizeAll(object row, int n)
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
		static void Tables(object owner, int n)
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

		static void Size(object owner, string field, int length) { Wiring.SizeArray(owner, field, length); }
	}
}
