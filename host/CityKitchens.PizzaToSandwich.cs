// The kitchens of cities 2-5 (Global.cityID 1-4: pizza, Maxicon, bakery, sandwich), laid out as CityScene.Pasta does
// the first city's: the objects each manager's code finds by inspector field, name, path or child index.
// The drag code drops an item where it is drawn, offsetY (75 px) above the pointer, so the things items are dropped on
// (plates, ovens) have tall colliders.
using System;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class CityKitchens
	{
		/// City 2 (cityID 1): bases tapped onto plates, toppings dragged onto them, plates dragged into the ovens, the
		/// baked pizza dragged from the oven to the customer; coffee from the drink machines, wings from the fryer
		/// (PotatoWedgesManager), chocolate truffles from the tray (SpecialItem2).
		static partial void Pizza(GameObject kitchen, GameObject level, CustomerHandler ch)
		{
			PizzaKitchenManager km = kitchen.GetComponent<PizzaKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = ch.Customers.Select(t => new ScaleCustomers { customerobj = t, originalScaleX = 1f, originalScaleY = 1f }).ToArray();
			km.deliveryItemOrignalScale = Enumerable.Repeat(1f, 8).ToArray();
			PartsBin(kitchen, out km.dustbin);

			// Four plates; the dish ("Item") holds one group a base shape (round 7, square 8, triangle 9), each
			// with its toppings (cheese 10, olive 11, pepperoni 12, jalapeno 13).
			km.slab = new Transform[4];
			km.slabLock = new GameObject[4];
			km.plateParticleObject = new GameObject[4];
			km.pastaReadyParticleObject = new ParticleSystem[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject plate = PartsTarget(kitchen, "Plate" + (i + 1), 450f + 200f * i, 150f, typeof(PlateDetails));
				PlateDetails pd = plate.GetComponent<PlateDetails>();
				pd.ID = i;
				pd.isEmpty = true;
				pd.isUnlocked = true;
				PartsPizzaItem(plate);
				km.slab[i] = plate.transform;
				km.slabLock[i] = Wiring.Child(kitchen, "SlabLock" + (i + 1));
				km.plateParticleObject[i] = Wiring.Child(kitchen, "PlateParticle" + (i + 1));
				km.pastaReadyParticleObject[i] = Wiring.Child(kitchen, "PizzaReady" + (i + 1), typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			}

			// Four ovens ("Slot"), locked until the upgrade opens them; the pizza inside is tapped (in front of the oven).
			km.pizzaOven = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				GameObject oven = PartsTarget(kitchen, "Slot" + (i + 1), 1150f + 180f * i, 330f, typeof(PizzaOven));
				oven.GetComponent<BoxCollider>().enabled = false;
				oven.GetComponent<PizzaOven>().enabled = false;
				GameObject item = PartsPizzaItem(oven);
				item.AddComponent<BoxCollider>().size = new Vector3(120f, 120f, 1f);
				item.transform.position = new Vector3(1150f + 180f * i, 330f, -1f);
				foreach (string part in new[] { "Locked", "CloseDoor", "OpenDoor", "Light" })
					Wiring.Child(oven, part, typeof(SpriteRenderer));
				km.pizzaOven[i] = oven.transform;
			}

			// The bases and toppings on the counter, one object per upgrade level, named with it.
			km.roundPizzaBase = PartsIngredients(kitchen, "Ingredient_PizzaBaseRound_", 7, 100f, 150f);
			km.suqarePizzaBase = PartsIngredients(kitchen, "Ingredient_PizzaBaseSqaure_", 8, 100f, 300f);
			km.trianglePizzaBase = PartsIngredients(kitchen, "Ingredient_PizzaBaseTriangle_", 9, 250f, 300f);
			km.pizzaCheese = PartsIngredients(kitchen, "PizzaCheese_", 10, 250f, 150f);
			km.pizzaOlive = PartsIngredients(kitchen, "Olive_", 11, 100f, 450f);
			km.pizzaPepperoni = PartsIngredients(kitchen, "Pepperoni_", 12, 250f, 450f);
			km.pizzaJalapeno = PartsIngredients(kitchen, "Jalapeno_", 13, 400f, 450f);
			// The olives, pepperoni and jalapenos are shown through their chunks, the counter's object of each level.
			km.pizzaOliveChunk = km.pizzaOlive.Select(o => new PizzaOliveChunk { obj = new[] { o } }).ToArray();
			km.pizzaPepperoniChunk = km.pizzaPepperoni.Select(o => new PizzaPepperoniChunk { obj = new[] { o } }).ToArray();
			km.pizzaJalapenoChunk = km.pizzaJalapeno.Select(o => new PizzaJalapenoChunk { obj = new[] { o } }).ToArray();
			// The chicken wings (fried by PotatoWedgesManager) and their plates.
			km.appetizerRaw = Enumerable.Range(0, 8).Select(l => PartsInactive(CityScene.Tappable(kitchen, "Appetizer_Raw", 1450f, 450f))).ToArray();
			// The wings' fryer (PotatoWedgesManager): the raw wings tapped start it, the wings ("Appetizer", tapped) come out
			// onto the appetizer plates, children of the fryer's manager (as many as the fryer's capacity).
			PotatoWedgesManager pw = Wiring.Get<PotatoWedgesManager>();
			km.appetizerPlates = Enumerable.Range(0, 3).Select(i => PartsPlated(Wiring.Child(pw.gameObject, "AppetizerPlate" + (i + 1), typeof(SpriteRenderer)))).ToArray();
			pw.raw = km.appetizerRaw.Select(a => a.GetComponent<SpriteRenderer>()).ToArray();
			pw.potatoWedges = km.appetizerPlates.Select((p, i) => PartsInactive(CityScene.Tappable(p, "Appetizer" + (i + 1), 1000f + 130f * i, 450f, typeof(ProductDetails)))).ToArray();

			// The chocolate truffle tray (SpecialItem2): its children are the truffles (product 25), each tapped as
			// "SpecialItem2", with a shadow each; the refill button shown when they run out.
			SpecialItem2 tray = Wiring.Get<SpecialItem2>();
			tray.name = "SpecialItem Parent";
			tray.transform.position = new Vector3(600f, 450f, 0f);
			tray.specialItem2SpriteRenderer = Enumerable.Range(0, Global.totalChocolateTruffle).Select(i =>
			{
				GameObject truffle = CityScene.Tappable(tray.gameObject, "SpecialItem2", 600f, 450f, typeof(ProductDetails));
				truffle.GetComponent<ProductDetails>().ID = 25;
				truffle.GetComponent<ProductDetails>().price = Products.ChocolateTruffleBasePrice;
				return truffle.GetComponent<SpriteRenderer>();
			}).ToArray();
			tray.shadowObj = Enumerable.Range(0, Global.totalChocolateTruffle).Select(i => Wiring.Child(kitchen, "TruffleShadow" + i)).ToArray();
			// The piece taken is None in the scene (InspectorNone clears it); set, it gets no placeholder among the truffles.
			tray.selectedPeace = tray.transform;
			km.refillSpecialItem2 = PartsInactive(CityScene.Tappable(kitchen, "TruffleRefillButton", 800f, 450f));
			Wiring.Get<InGameState>().refillSpecialItem2 = km.refillSpecialItem2;
			// The truffle's order bubble: offered after a served order, it is not among the levels' orders.
			GameObject bubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "25", typeof(SpriteRenderer), typeof(ProductDetails));
			bubble.GetComponent<ProductDetails>().ID = 25;
			ch.item = ch.item.Concat(new[] { bubble }).ToArray();
			PartsDrinks(23, 1700f, 330f);
		}

		/// City 3 (cityID 2): quesadillas, chicken steaks and chimichangas cooked in pans (rows of four, the dish tapped
		/// on its chunk), plates from the plate chunk, the dish and the sides (sour cream, salad, rice scooped from their
		/// bowls) dragged onto a plate, the food warmer; smoothies from the drink machines, corn from the grill
		/// (PotatoWedgesManager), churros from the tray (SpecialItem2).
		static partial void Maxicon(GameObject kitchen, GameObject level, CustomerHandler ch)
		{
			GameObject k = kitchen;
			MaxiconKitchenManager km = k.GetComponent<MaxiconKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = Scales(ch);
			km.deliveryItemOrignalScale = new[] { 0.5f, 0.4f, 0.4f, 0.4f };
			PartsBin(k, out km.dustbin);
			// Three plates; the dish ("Item") shows a layer per ingredient on it (the dish 14-16, the sides 17-19).
			GameObject[] particles;
			km.slab = Plates(k, 3, 300f, out km.slabLock, out particles);
			km.plateParticleObject = particles;
			string[] layers = { "QuesadillaLayer", "ChickenSteakLayer", "ChimichangaLayer", "SourCreamLayer", "SaladLayer", "RiceLayer" };
			foreach (Transform plate in km.slab)
				for (int i = 0; i < layers.Length; i++)
				{
					GameObject layer = Wiring.Child(plate.Find("Item").gameObject, layers[i], typeof(SpriteRenderer), typeof(IngredientDetails));
					layer.GetComponent<IngredientDetails>().ID = 14 + i;
					layer.SetActive(false);
				}
			// Pans 0-3 quesadilla, 4-7 chicken steak, 8-11 chimichanga; the dish in each (child 0) is that row's.
			km.fryingPan = Pans(k, 12, 500f, out km.fryingPanParentObj);
			for (int i = 0; i < 12; i++) km.fryingPan[i].GetChild(0).GetComponent<IngredientDetails>().ID = 14 + i / 4;
			km.fryingPanSprites = new Sprite[12];
			km.fryingPanSpritesNames = Enumerable.Range(0, 12).Select(i => "MaxiconPan" + i).ToArray();
			Transform[] cooker = BCooker(k, out km.autoCooker, 300f, 500f, new[] { "Quesadilla", "ChickenSteak", "Chimichanga" }, 14, 15, 16);
			Wiring.Get<AutoCookerManager>().autoCookerPanTexMex = new AutoCookerPanTexMex { quesadillaPan = cooker[0], chickenSteakPan = cooker[1], chimichangaPan = cooker[2] };
			// The counter: the plate stack and the three dishes (tapped), the sides' bowls with their scoops.
			km.plateChunk = Chunks(k, "PlateChunk_", 1, 100f, 100f);
			km.quesadillaChunk = Chunks(k, "QuesadillaChunk_", 1, 230f, 100f);
			km.chickenSteakChunk = Chunks(k, "ChickenSteakChunk_", 1, 360f, 100f);
			km.chimichangaChunk = Chunks(k, "ChimichangaChunk_", 1, 490f, 100f);
			km.sourCreamChunk = PartsSides(k, "SourCream_", 17, 620f);
			km.saladChunk = PartsSides(k, "Salad_", 18, 750f);
			km.riceChunk = PartsSides(k, "Rice_", 19, 880f);
			// The food warmer's slots, each holding a dish (child 0, the "Storage" is what the dish is dropped on).
			km.storage = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject st = PartsTarget(k, "Storage" + (i + 1), 1000f + 150f * i, 300f, typeof(StorageDetails));
				PartsInactive(CityScene.Tappable(st, "Cooked Ingredients", 1000f + 150f * i, 300f, typeof(IngredientDetails)));
				Wiring.Child(st, "Shadow");
				st.SetActive(false);
				return st.transform;
			}).ToArray();
			// The corn grill (PotatoWedgesManager): the raw corn of each upgrade level tapped starts it, the corn comes
			// out onto its plates (children of the grill, as many as its capacity).
			PotatoWedgesManager pw = Wiring.Get<PotatoWedgesManager>();
			km.appetizerRaw = Enumerable.Range(0, 4).Select(l => PartsInactive(CityScene.Tappable(k, "Appetizer_Raw", 1010f, 100f))).ToArray();
			km.appetizerPlates = Enumerable.Range(0, 3).Select(i => PartsPlated(Wiring.Child(pw.gameObject, "CornPlate" + (i + 1), typeof(SpriteRenderer)))).ToArray();
			pw.raw = km.appetizerRaw.Select(a => a.GetComponent<SpriteRenderer>()).ToArray();
			pw.potatoWedges = km.appetizerPlates.Select((p, i) => PartsInactive(CityScene.Tappable(p, "Appetizer" + (i + 1), 1450f + 130f * i, 300f, typeof(ProductDetails)))).ToArray();
			// The churros tray (SpecialItem2): its pieces (the churros, product 65) with a shadow each.
			SpecialItem2 tray = Wiring.Get<SpecialItem2>();
			tray.name = "SpecialItem Parent";
			tray.transform.position = new Vector3(1140f, 100f, 0f);
			km.churrosTray = tray.gameObject.AddComponent<BoxCollider>();
			km.churrosTray.size = new Vector3(120f, 120f, 1f);
			ProductUpgrade churros = UpgradeManager.productUpgradePerCity[2].productUpgrade[2];
			tray.specialItem2SpriteRenderer = Enumerable.Range(0, Global.totalCakeSlices).Select(i =>
			{
				ProductDetails piece = Wiring.Child(tray.gameObject, "Churros" + i, typeof(SpriteRenderer), typeof(ProductDetails)).GetComponent<ProductDetails>();
				piece.ID = 65;
				piece.price = churros.price[0];
				return piece.GetComponent<SpriteRenderer>();
			}).ToArray();
			// The piece taken is None in the scene (InspectorNone clears it); given here, no placeholder joins the pieces.
			tray.selectedPeace = tray.transform;
			tray.shadowObj = Enumerable.Range(0, Global.totalCakeSlices).Select(i => Wiring.Child(k, "ChurrosShadow" + i)).ToArray();
			km.refillSpecialItem = BRefill(k, "ChurrosRefillButton", tray.transform);
			// The churros' order bubble: offered after a served order, it is not among the levels' orders.
			GameObject bubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "65", typeof(SpriteRenderer), typeof(ProductDetails));
			bubble.GetComponent<ProductDetails>().ID = 65;
			ch.item = ch.item.Concat(new[] { bubble }).ToArray();
			Drinks(3, 1300f, 100f);
			BSprites(2, km);
		}

		/// A side's chunks by upgrade level: the bowl (obj 0) with the scoop tapped and copied (obj 1, named prefix+level,
		/// the side's ingredient id).
		static IngredientChunk[] PartsSides(GameObject k, string prefix, int id, float x)
		{
			return Enumerable.Range(0, 4).Select(l =>
			{
				GameObject bowl = Wiring.Child(k, prefix + "Bowl" + l, typeof(SpriteRenderer));
				GameObject scoop = CityScene.Tappable(bowl, prefix + l, x, 100f, typeof(IngredientDetails));
				scoop.GetComponent<IngredientDetails>().ID = id;
				bowl.SetActive(false);
				return new IngredientChunk { obj = new[] { bowl, scoop } };
			}).ToArray();
		}


		/// City 4 (cityID 3): cake bases tapped onto plates (square cakes on plates 1-3, round on 4-6), butter cream,
		/// glaze and fruit dragged onto them, the plate dragged into an oven; once baked, the cake dragged from the oven
		/// (or a plate) to the customer. Hot chocolate from the machines, waffles from the waffle maker
		/// (PotatoWedgesManager), donuts from the tray (SpecialItem2).
		static partial void Bakery(GameObject kitchen, GameObject level, CustomerHandler ch)
		{
			BakeryKitchenManager km = kitchen.GetComponent<BakeryKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = ch.Customers.Select(t => new ScaleCustomers { customerobj = t, originalScaleX = 1f, originalScaleY = 1f }).ToArray();
			km.deliveryItemOrignalScale = Enumerable.Repeat(1f, 8).ToArray();
			PartsBin(kitchen, out km.dustbin);

			// Six plates, locked until the upgrades open them; the cake ("Item") draws its base, a layer a topping.
			km.slab = new Transform[6];
			km.slabLock = new GameObject[6];
			km.plateParticleObject = new GameObject[6];
			km.pastaReadyParticleObject = new ParticleSystem[6];
			for (int i = 0; i < 6; i++)
			{
				GameObject plate = PartsTarget(kitchen, "Plate" + (i + 1), 600f + 160f * i, 150f, typeof(PlateDetails));
				PlateDetails pd = plate.GetComponent<PlateDetails>();
				pd.ID = i;
				pd.isEmpty = true;
				pd.isUnlocked = true;
				PartsCake(plate);
				km.slab[i] = plate.transform;
				km.slabLock[i] = Wiring.Child(kitchen, "SlabLock" + (i + 1));
				km.plateParticleObject[i] = Wiring.Child(kitchen, "PlateParticle" + (i + 1));
				km.pastaReadyParticleObject[i] = Wiring.Child(kitchen, "CakeReady" + (i + 1), typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			}

			// Four ovens (PizzaOven), locked until the upgrade opens them; the cake inside is tapped (in front of the oven).
			km.pizzaOven = new Transform[4];
			km.ovenRedLight = new GameObject[4];
			km.ovenGreenLight = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				float x = 160f + 400f * i;
				GameObject oven = PartsTarget(kitchen, "Oven" + (i + 1), x, 400f, typeof(PizzaOven));
				oven.GetComponent<BoxCollider>().enabled = false;
				oven.GetComponent<PizzaOven>().enabled = false;
				GameObject item = PartsCake(oven);
				item.AddComponent<BoxCollider>().size = new Vector3(120f, 120f, 1f);
				item.transform.position = new Vector3(x, 400f, -1f);
				foreach (string part in new[] { "Locked", "CloseDoor", "OpenDoor" })
					Wiring.Child(oven, part, typeof(SpriteRenderer));
				km.pizzaOven[i] = oven.transform;
				km.ovenRedLight[i] = Wiring.Child(oven, "RedLight");
				km.ovenGreenLight[i] = Wiring.Child(oven, "GreenLight");
			}

			// The bases and toppings on the counter, one per upgrade level, named with it. Butter cream and glaze have a
			// bowl, a spoon and the knife the player drags (obj 2, hidden while a copy is dragged); each fruit one piece,
			// on its station (whose sprite shows once the fruit is unlocked).
			km.squareCakeBase = PartsIngredients(kitchen, "Ingredient_SquareCakeBase_", 20, 80f, 100f);
			km.roundCakeBase = PartsIngredients(kitchen, "Ingredient_RoundCakeBase_", 21, 200f, 100f);
			GameObject[][] chunks;
			km.butterCream = PartsChunks(kitchen, "ButterCream_", 22, 320f, 100f, 3, out chunks);
			km.butterCreamChunk = chunks.Select(o => new PizzaCheeseChunk { obj = o }).ToArray();
			km.glaze = PartsChunks(kitchen, "Glaze_", 23, 440f, 100f, 3, out chunks);
			km.glazeChunk = chunks.Select(o => new PizzaOliveChunk { obj = o }).ToArray();
			km.strawberry = PartsChunks(kitchen, "Strawberry_", 24, 80f, 240f, 1, out chunks);
			km.strawberryChunk = chunks.Select(o => new PizzaJalapenoChunk { obj = o }).ToArray();
			km.pineapple = PartsChunks(kitchen, "Pineapple_", 25, 200f, 240f, 1, out chunks);
			km.pineappleChunk = chunks.Select(o => new PizzaPepperoniChunk { obj = o }).ToArray();
			km.cherry = PartsChunks(kitchen, "Cherry_", 26, 320f, 240f, 1, out chunks);
			km.cherryChunk = chunks.Select(o => new PizzaPepperoniChunk { obj = o }).ToArray();
			km.kiwi = PartsChunks(kitchen, "Kiwi_", 27, 440f, 240f, 1, out chunks);
			km.kiwiChunk = chunks.Select(o => new PizzaPepperoniChunk { obj = o }).ToArray();

			// The waffle maker (PotatoWedgesManager): the batter tapped starts it, the waffles ("Appetizer") come out onto
			// their plates (as many as its capacity).
			PotatoWedgesManager pw = Wiring.Get<PotatoWedgesManager>();
			km.appetizerRaw = Enumerable.Range(0, 8).Select(l => PartsInactive(CityScene.Tappable(kitchen, "Appetizer_Raw", 1850f, 400f))).ToArray();
			km.appetizerPlates = Enumerable.Range(0, 3).Select(i => PartsInactive(Wiring.Child(pw.gameObject, "WafflePlate" + (i + 1), typeof(SpriteRenderer)))).ToArray();
			pw.raw = km.appetizerRaw.Select(a => a.GetComponent<SpriteRenderer>()).ToArray();
			pw.potatoWedges = km.appetizerPlates.Select((p, i) => PartsInactive(CityScene.Tappable(p, "Appetizer", 1560f, 330f - 130f * i, typeof(ProductDetails)))).ToArray();
			km.waffleForCheckMission = pw.potatoWedges;

			// The donut tray (SpecialItem2) is tapped as "SpecialItem Parent"; its children are the donuts (ProductDetails
			// 132), the shadows lie beside it.
			SpecialItem2 si = Wiring.Get<SpecialItem2>();
			si.gameObject.name = "SpecialItem Parent";
			si.transform.position = new Vector3(1850f, 650f, 0f);
			km.donutTray = si.gameObject.AddComponent<BoxCollider>();
			km.donutTray.size = new Vector3(150f, 150f, 1f);
			si.specialItem2SpriteRenderer = Enumerable.Range(0, 5).Select(i =>
			{
				GameObject donut = Wiring.Child(si.gameObject, "Donut" + i, typeof(SpriteRenderer), typeof(ProductDetails));
				donut.transform.position = si.transform.position;
				donut.GetComponent<ProductDetails>().ID = 132;
				donut.GetComponent<ProductDetails>().price = Products.donutBasePrice;
				return donut.GetComponent<SpriteRenderer>();
			}).ToArray();
			si.shadowObj = Enumerable.Range(0, 5).Select(i => Wiring.Child(kitchen, "DonutShadow" + i)).ToArray();
			km.refillSpecialItem2 = BRefill(kitchen, "DonutRefillButton", si.transform);
			// The piece taken is None in the scene (InspectorNone clears it); set, it gets no placeholder among the donuts.
			si.selectedPeace = si.transform;

			PartsDrinks(130, 1700f, 330f);
			// The donut's order bubble, beside those the levels order (the cakes, the hot chocolate, the waffle).
			GameObject bubbles = ch.item[0].transform.parent.gameObject;
			ch.item = ch.item.Concat(new[] { 132 }.Select(id =>
			{
				GameObject b = Wiring.Child(bubbles, id.ToString(), typeof(SpriteRenderer), typeof(ProductDetails));
				b.GetComponent<ProductDetails>().ID = id;
				return b;
			})).ToArray();
			BSprites(3, km);
		}

		/// City 5 (cityID 4): the bread tapped onto a plate, the fillings dragged onto it, the plate dragged onto a grill;
		/// once toasted, the sandwich dragged from the grill (or a plate it was moved to) to the customer. Cola from the
		/// machines, soup from the soup pot (PotatoWedgesManager), cookies from the tray (SpecialItem2).
		static partial void Sandwich(GameObject kitchen, GameObject level, CustomerHandler ch)
		{
			SandwichKitchenManager km = kitchen.GetComponent<SandwichKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = Scales(ch);
			km.deliveryItemOrignalScale = Enumerable.Repeat(1f, 8).ToArray();
			PartsBin(kitchen, out km.dustbin);

			// Four plates, opened by the upgrade; the sandwich ("Item") draws its bottom bread, a layer a filling.
			km.slab = Plates(kitchen, 4, 150f, out km.slabLock, out km.plateParticleObject);
			foreach (Transform plate in km.slab)
				PartsSandwich(plate.GetChild(0).gameObject);

			// Three grills (FryingPanDetails) on their stand, locked until the upgrade opens them; the sandwich on one is
			// tapped (in front of the grill).
			GameObject stand = Wiring.Child(kitchen, "GrillStand", typeof(SpriteRenderer));
			km.fryingPanParentObj = stand.transform;
			km.fryingPan = new Transform[3];
			km.fryingPanLock = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				float x = 160f + 400f * i;
				GameObject grill = PartsTarget(stand, "Grill" + (i + 1), x, 400f, typeof(FryingPanDetails));
				grill.GetComponent<FryingPanDetails>().enabled = false;
				GameObject item = Wiring.Child(grill, "Item", typeof(SpriteRenderer), typeof(ProductManager));
				item.AddComponent<BoxCollider>().size = new Vector3(120f, 120f, 1f);
				item.transform.position = new Vector3(x, 400f, -1f);
				PartsSandwich(item);
				grill.SetActive(false);
				km.fryingPan[i] = grill.transform;
				km.fryingPanLock[i] = Wiring.Child(stand, "GrillLock" + (i + 1)).transform;
			}

			// The bread and the fillings on the counter, one per upgrade level, named with it; StartGameplay shows the
			// bread, the cheese and the fillings unlocked.
			GameObject[][] chunks;
			PartsChunks(kitchen, "Bread_", 28, 1150f, 80f, 1, out chunks);
			km.breadChunk = chunks.Select(o => new IngredientChunk { obj = o }).ToArray();
			km.cheese = PartsChunks(kitchen, "Cheese_", 29, 1290f, 80f, 1, out chunks);
			km.cheeseChunk = chunks.Select(o => new IngredientChunk { obj = o }).ToArray();
			km.avocado = PartsChunks(kitchen, "Avocado_", 30, 1430f, 80f, 1, out chunks);
			km.avocadoChunk = chunks.Select(o => new IngredientChunk { obj = o }).ToArray();
			km.tomato = PartsChunks(kitchen, "Tomato_", 31, 1150f, 210f, 1, out chunks);
			km.tomatoChunk = chunks.Select(o => new IngredientChunk { obj = o }).ToArray();
			km.lettuce = PartsChunks(kitchen, "Lettuce_", 32, 1290f, 210f, 1, out chunks);
			km.lettuceChunk = chunks.Select(o => new IngredientChunk { obj = o }).ToArray();
			km.ham = PartsChunks(kitchen, "Ham_", 33, 1430f, 210f, 1, out chunks);
			km.hamChunk = chunks.Select(o => new IngredientChunk { obj = o }).ToArray();
			km.onion = PartsChunks(kitchen, "Onion_", 34, 1150f, 340f, 1, out chunks);
			km.onionChunk = chunks.Select(o => new IngredientChunk { obj = o }).ToArray();

			// The soup pot (PotatoWedgesManager), shown once the soup is unlocked: the raw soup tapped starts it, the soups
			// ("Appetizer") come out into their bowls (as many as its capacity).
			PotatoWedgesManager pw = Wiring.Get<PotatoWedgesManager>();
			km.soupPot = PartsInactive(Wiring.Child(pw.gameObject, "SoupPot", typeof(SpriteRenderer)));
			km.appetizerRaw = Enumerable.Range(0, 8).Select(l => PartsInactive(CityScene.Tappable(kitchen, "Appetizer_Raw", 1850f, 400f))).ToArray();
			km.appetizerPlates = Enumerable.Range(0, 3).Select(i => PartsInactive(Wiring.Child(pw.gameObject, "SoupBowl" + (i + 1), typeof(SpriteRenderer)))).ToArray();
			pw.raw = km.appetizerRaw.Select(a => a.GetComponent<SpriteRenderer>()).ToArray();
			pw.potatoWedges = km.appetizerPlates.Select((p, i) => PartsInactive(CityScene.Tappable(p, "Appetizer", 1560f, 330f - 130f * i, typeof(ProductDetails)))).ToArray();

			// The cookies tray (SpecialItem2) is tapped as "SpecialItem Parent"; its children are the cookies (ProductDetails
			// 188), the shadows lie beside it.
			SpecialItem2 si = Wiring.Get<SpecialItem2>();
			si.gameObject.name = "SpecialItem Parent";
			si.transform.position = new Vector3(1850f, 650f, 0f);
			km.cookiesTray = si.gameObject.AddComponent<BoxCollider>();
			km.cookiesTray.size = new Vector3(150f, 150f, 1f);
			si.specialItem2SpriteRenderer = Enumerable.Range(0, 8).Select(i =>
			{
				GameObject cookies = Wiring.Child(si.gameObject, "Cookies" + i, typeof(SpriteRenderer), typeof(ProductDetails));
				cookies.transform.position = si.transform.position;
				cookies.GetComponent<ProductDetails>().ID = 188;
				cookies.GetComponent<ProductDetails>().price = Products.sandwichCookiesBasePrice;
				return cookies.GetComponent<SpriteRenderer>();
			}).ToArray();
			si.shadowObj = Enumerable.Range(0, 8).Select(i => Wiring.Child(kitchen, "CookiesShadow" + i)).ToArray();
			km.refillSpecialItem = BRefill(kitchen, "CookiesRefillButton", si.transform);
			// The piece taken is None in the scene (InspectorNone clears it); set, it gets no placeholder among the cookies.
			si.selectedPeace = si.transform;

			PartsDrinks(186, 1700f, 330f);
			// The cookies' order bubble, beside those of the levels' orders.
			GameObject bubbles = ch.item[0].transform.parent.gameObject;
			GameObject bubble = Wiring.Child(bubbles, "188", typeof(SpriteRenderer), typeof(ProductDetails));
			bubble.GetComponent<ProductDetails>().ID = 188;
			ch.item = ch.item.Concat(new[] { bubble }).ToArray();
			BSprites(4, km);
		}

		/// A sandwich's holder's "Item" (inactive until the bread is put on it): it draws the bottom bread, and has a layer
		/// (IngredientDetails) a filling: cheese 29, avocado 30, tomato 31, lettuce 32, ham 33, onion 34, and the top bread
		/// 28 it is closed with on the grill.
		static void PartsSandwich(GameObject item)
		{
			string[] layers = { "Cheese", "Avocado", "Tomato", "Lettuce", "Ham", "Onion", "Bread" };
			for (int l = 0; l < layers.Length; l++)
			{
				GameObject layer = Wiring.Child(item, layers[l], typeof(SpriteRenderer), typeof(IngredientDetails));
				layer.GetComponent<IngredientDetails>().ID = l < 6 ? 29 + l : 28;
				layer.SetActive(false);
			}
			item.SetActive(false);
		}

		/// A cake's holder (plate or oven): its "Item" (inactive until a base is put on it) draws the base, and has a
		/// layer (IngredientDetails) a topping: butter cream 22, glaze 23, strawberry 24, pineapple 25, cherry 26, kiwi 27.
		static GameObject PartsCake(GameObject holder)
		{
			GameObject item = Wiring.Child(holder, "Item", typeof(SpriteRenderer), typeof(ProductManager));
			item.transform.position = holder.transform.position;
			string[] layers = { "ButterCream", "Glaze", "Strawberry", "Pineapple", "Cherry", "Kiwi" };
			for (int l = 0; l < layers.Length; l++)
			{
				GameObject layer = Wiring.Child(item, layers[l], typeof(SpriteRenderer), typeof(IngredientDetails));
				layer.GetComponent<IngredientDetails>().ID = 22 + l;
				layer.SetActive(false);
			}
			item.SetActive(false);
			return item;
		}

		/// A topping at each upgrade level: its chunk's objects (shown by StartGameplay) under the topping's station, the
		/// last one tapped (named prefix+level, with the topping's IngredientDetails id) and copied to be dragged.
		static GameObject[] PartsChunks(GameObject parent, string prefix, int id, float x, float y, int parts, out GameObject[][] chunks)
		{
			GameObject station = Wiring.Child(parent, prefix + "Station", typeof(SpriteRenderer));
			station.GetComponent<SpriteRenderer>().enabled = false;
			chunks = Enumerable.Range(0, 8).Select(l => Enumerable.Range(0, parts).Select(p =>
			{
				GameObject go = p < parts - 1 ? Wiring.Child(station, prefix + "Part" + p + "_" + l, typeof(SpriteRenderer))
					: CityScene.Tappable(station, prefix + l, x, y, typeof(IngredientDetails));
				if (p == parts - 1) go.GetComponent<IngredientDetails>().ID = id;
				go.SetActive(false);
				return go;
			}).ToArray()).ToArray();
			return chunks.Select(c => c[parts - 1]).ToArray();
		}

		/// A pizza's dish: the "Item" (inactive until a base is put on it) with a group a base shape.
		static GameObject PartsPizzaItem(GameObject holder)
		{
			GameObject item = Wiring.Child(holder, "Item", typeof(SpriteRenderer), typeof(ProductManager));
			item.transform.position = holder.transform.position;
			string[] shapes = { "Round", "Square", "Triangle" };
			string[] toppings = { "Cheese", "Olives", "Pepperoni", "Jalapeno" };
			for (int s = 0; s < 3; s++)
			{
				GameObject shape = Wiring.Child(item, shapes[s], typeof(SpriteRenderer), typeof(IngredientDetails));
				shape.GetComponent<IngredientDetails>().ID = 7 + s;
				for (int t = 0; t < 4; t++)
				{
					GameObject top = Wiring.Child(shape, toppings[t], typeof(SpriteRenderer), typeof(IngredientDetails));
					top.GetComponent<IngredientDetails>().ID = 10 + t;
					top.SetActive(false);
				}
				shape.SetActive(s == 0);
			}
			item.SetActive(false);
			return item;
		}

		/// Something items are dropped on: a tappable object with a collider tall enough for the drag's offset.
		static GameObject PartsTarget(GameObject parent, string name, float x, float y, params Type[] components)
		{
			GameObject go = CityScene.Tappable(parent, name, x, y, components);
			go.GetComponent<BoxCollider>().size = new Vector3(150f, 220f, 1f);
			return go;
		}

		/// Upgrade levels of one ingredient: one inactive tappable object each, named prefix + level.
		static GameObject[] PartsIngredients(GameObject parent, string prefix, int id, float x, float y)
		{
			return CityScene.Levels(parent, prefix, id, x, y);
		}

		static GameObject PartsInactive(GameObject go)
		{
			go.SetActive(false);
			return go;
		}

		/// A plate with its dimmed-look child 0.
		static GameObject PartsPlated(GameObject go)
		{
			Wiring.Child(go, "Locked", typeof(SpriteRenderer));
			return PartsInactive(go);
		}

		/// The bin, with its open and closed looks.
		static void PartsBin(GameObject kitchen, out GameObject dustbin)
		{
			dustbin = PartsTarget(kitchen, "DustBin", 1850f, 150f);
			Wiring.Child(dustbin, "open").SetActive(false);
			Wiring.Child(dustbin, "close");
		}

		/// The drink machines (BeverageManager), as in the first city: each cup "Main Beverage" (ProductDetails ID
		/// productId) under its machine, whose child 2 is the cup's tray.
		static void PartsDrinks(int productId, float x, float y)
		{
			BeverageManager bm = Wiring.Get<BeverageManager>();
			GameObject drinks = bm.gameObject;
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
				machine.transform.position = new Vector3(x, y - 130f * i, 0f);
				GameObject cup = CityScene.Tappable(machine, "Main Beverage", x, y - 130f * i, typeof(BeverageDispenser), typeof(ProductDetails));
				cup.GetComponent<BeverageDispenser>().ID = i;
				cup.GetComponent<ProductDetails>().ID = productId;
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
			// A pair of cup sprites an upgrade level, as many levels as the level screen's sprite loading reads (the bakery's
			// and the sandwich city's loops run to their 8-long sprite tables).
			bm.colaSprites = Enumerable.Range(0, 8).Select(l => new ColaSprites { sprites = new Sprite[2], spriteName = new[] { "Cup" + l + "_0", "Cup" + l + "_1" } }).ToArray();
		}
	}
}
