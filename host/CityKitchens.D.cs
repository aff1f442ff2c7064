// The kitchens of cities 12-15 (Global.cityID 11-14): fish and chips, alpine, tapas and space street. Each lays out
// the objects its manager's code finds by name, path, child index or inspector field (see CityScene.Pasta).
using System;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class CityKitchens
	{
		static GameObject[] Row(GameObject parent, string prefix, int n, float x, float y, params Type[] components)
		{
			return Enumerable.Range(0, n).Select(i => CityScene.Tappable(parent, prefix + i, x + 160f * i, y, components)).ToArray();
		}

		/// Chunks by upgrade level: the objects of chunk l are named prefix+l (the tap target first). A sauce's (given its
		/// ingredient id) stand in its bottle, whose sprite hides while it pours; the second is the copy poured.
		static IngredientChunk[] Chunks(GameObject parent, string prefix, int parts, float x, float y, int id = -1)
		{
			return Enumerable.Range(0, 4).Select(l =>
			{
				GameObject holder = id < 0 ? parent : Wiring.Child(parent, prefix + "Bottle" + l, typeof(SpriteRenderer));
				return new IngredientChunk { obj = Enumerable.Range(0, parts).Select(p =>
				{
					GameObject go = CityScene.Tappable(holder, prefix + l, x, y);
					if (id >= 0 && p == 1) go.AddComponent<IngredientDetails>().ID = id;
					go.SetActive(false);
					return go;
				}).ToArray() };
			}).ToArray();
		}

		/// The drink machines (BeverageManager): each cup "Main Beverage" under its machine, whose child 2 is the tray.
		static void Drinks(int n, float x, float y)
		{
			BeverageManager bm = Wiring.Get<BeverageManager>();
			var cups = new GameObject[n];
			var machines = new GameObject[n];
			for (int i = 0; i < n; i++)
			{
				machines[i] = Wiring.Child(bm.gameObject, "DrinkMachine" + (i + 1), typeof(DispenserDetails));
				machines[i].GetComponent<DispenserDetails>().ID = i;
				cups[i] = CityScene.Tappable(machines[i], "Main Beverage", x + 200f * i, y, typeof(BeverageDispenser), typeof(ProductDetails));
				cups[i].GetComponent<BeverageDispenser>().ID = i;
				Wiring.Child(machines[i], "Drop", typeof(ParticleSystem));
				Wiring.Child(machines[i], "Tray");
				machines[i].SetActive(false);
			}
			bm.colaDispencer = cups.Select(c => c.GetComponent<BeverageDispenser>()).ToArray();
			bm.productDetails = cups.Select(c => c.GetComponent<ProductDetails>()).ToArray();
			bm.spriteRanderer = cups.Select(c => c.GetComponent<SpriteRenderer>()).ToArray();
			bm.colaTransform = cups.Select(c => c.transform).ToArray();
			bm.colaDrop = machines.Select(m => m.transform.GetChild(1).GetComponent<ParticleSystem>()).ToArray();
			bm.steamParticle = machines.Select(m => Wiring.Child(m, "Steam", typeof(ParticleSystem)).GetComponent<ParticleSystem>()).ToArray();
			bm.shadow = machines.Select(m => Wiring.Child(m, "Shadow")).ToArray();
			bm.pos = cups.Select(c => c.transform.localPosition).ToArray();
			bm.colaDropPos = new Vector3[n];
			bm.colaSprites = Enumerable.Range(0, 4).Select(l => new ColaSprites { sprites = new Sprite[2], spriteName = new string[2] }).ToArray();
		}

		/// Plates (slabs) with their locks and particles; child 0 "Item" holds the dish.
		static Transform[] Plates(GameObject k, int n, float y, out GameObject[] locks, out GameObject[] particles)
		{
			var plates = new Transform[n];
			locks = new GameObject[n];
			particles = new GameObject[n];
			for (int i = 0; i < n; i++)
			{
				GameObject plate = CityScene.Tappable(k, "Plate" + (i + 1), 300f + 220f * i, y, typeof(PlateDetails));
				plate.GetComponent<PlateDetails>().ID = i;
				// Taller than the hand: a dragged item is held above the finger (the kitchens' offsetY).
				plate.GetComponent<BoxCollider>().size = new Vector3(200f, 260f, 1f);
				Wiring.Child(plate, "Item", typeof(SpriteRenderer), typeof(ProductManager));
				plate.GetComponent<PlateDetails>().isEmpty = true;
				plate.GetComponent<PlateDetails>().isUnlocked = true;
				plate.SetActive(false);
				plates[i] = plate.transform;
				locks[i] = Wiring.Child(k, "SlabLock" + (i + 1));
				particles[i] = Wiring.Child(k, "PlateParticle" + (i + 1));
			}
			return plates;
		}

		static ScaleCustomers[] Scales(CustomerHandler ch)
		{
			return ch.Customers.Select(t => new ScaleCustomers { customerobj = t, originalScaleX = 1f, originalScaleY = 1f }).ToArray();
		}

		/// City 12 (cityID 11): cod battered and fried in pans, put on plates; crumpets from the crumpet pan, chips
		/// from the deep fryer, cider from the taps, sauces, the bin.
		static partial void FishAndChips(GameObject kitchen, GameObject level, CustomerHandler ch)
		{
			GameObject k = kitchen;
			FishAndChipsKitchenManager km = k.GetComponent<FishAndChipsKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = Scales(ch);
			km.deliveryItemOrignalScale = new[] { 0.5f, 0.4f, 0.4f, 0.4f };
			km.slab = Plates(k, 4, 300f, out km.slabLock, out km.plateParticleObject);
			km.pastaReadyParticleObject = km.slab.Select(s => Wiring.Child(s.gameObject, "Ready", typeof(ParticleSystem)).GetComponent<ParticleSystem>()).ToArray();
			// Pans: child 0 is the cod (renamed as it cooks: "BeerBatter_CodCooking", "CodCooked", "Cod_Burnt").
			km.fryingPan = Pans(k, 4, 520f, out km.fryingPanParentObj);
			foreach (Transform pan in km.fryingPan) pan.GetChild(0).GetComponent<IngredientDetails>().ID = 86;
			km.fryingPanCodCombination = Enumerable.Range(0, 4).Select(l => new FryingPanIngredientsCombinations { sprite = new Sprite[3], spriteName = new string[3] }).ToArray();
			// The counter: plate stack, cod, the batter bowls (the battered cod on each), ketchup and mustard with shadows.
			km.plateChunk = Chunks(k, "PlateChunk_", 1, 100f, 300f);
			km.codChunk = Chunks(k, "CodChunk_", 1, 100f, 160f);
			km.ketchupChunk = Chunks(k, "Ketchup_", 2, 1700f, 300f, 85);
			km.mustardChunk = Chunks(k, "Mustard_", 2, 1850f, 300f);
			km.mushyBeansChunk = Chunks(k, "MushyBeans_", 2, 1700f, 160f);
			km.kechupChunkShadow = Wiring.Child(k, "KetchupShadow");
			km.mustardChunkShadow = Wiring.Child(k, "MustardShadow");
			for (int l = 0; l < 4; l++) { Wiring.Child(km.kechupChunkShadow, "Shadow" + l).SetActive(false); Wiring.Child(km.mustardChunkShadow, "Shadow" + l).SetActive(false); }
			km.beerBatter = Enumerable.Range(0, 3).Select(i => Wiring.Child(k, "BeerBatter" + i, typeof(SpriteRenderer))).ToArray();
			km.beerBatterCodRaw = Row(k, "BeerBatter_Cod_Raw", 3, 100f, 660f);
			foreach (GameObject raw in km.beerBatterCodRaw) raw.SetActive(false);
			km.beerBatterlock = Enumerable.Range(0, 3).Select(i => Wiring.Child(k, "BeerBatterLock" + i)).ToArray();
			km.beerbatter = Enumerable.Range(0, 4).Select(l => new Beerbatter { beerbatterSprite = new Sprite[3], beerbatterSpriteWithCod = new Sprite[3],
				beerbatterSpriteName = new string[3], beerbatterSpriteWithCodName = new string[3] }).ToArray();
			km.dustbin = CityScene.Tappable(k, "DustBin", 1850f, 520f);
			Wiring.Child(km.dustbin, "open").SetActive(false);
			Wiring.Child(km.dustbin, "close");
			// The food warmer's slots, each holding a cod (child 0, the "Storage" is what the cod is dropped on).
			km.storage = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject st = CityScene.Tappable(k, "Storage" + (i + 1), 1300f + 150f * i, 660f, typeof(StorageDetails));
				Wiring.Child(st, "Cooked Ingredients", typeof(SpriteRenderer), typeof(BoxCollider), typeof(IngredientDetails)).SetActive(false);
				Wiring.Child(st, "Shadow");
				st.SetActive(false);
				return st.transform;
			}).ToArray();
			// The deep fryer (HandCutChipsFryer) and its chips, each on its tissue; a portion's child 0 is what is taken.
			km.deepFryer = CityScene.Tappable(k, "DeepFryer", 1000f, 160f, typeof(HandCutChipsFryer));
			HandCutChipsFryer fryer = km.deepFryer.GetComponent<HandCutChipsFryer>();
			fryer.deepFryerParent = km.deepFryer;
			foreach (string f in new[] { "deepFryerOnSprite", "deepFryerOffSprite", "handCutChipsSprite" }) CityScene.Size(fryer, f, 8);
			fryer.handCutChips = Enumerable.Range(0, 3).Select(i => Wiring.Child(k, "Chips" + i, typeof(SpriteRenderer))).ToArray();
			for (int i = 0; i < 3; i++) CityScene.Tappable(fryer.handCutChips[i], "HandCutChips_" + i, 1000f + 160f * i, 300f, typeof(IngredientDetails));
			km.handCutChipsTissue = Enumerable.Range(0, 3).Select(i => Wiring.Child(k, "Tissue" + i)).ToArray();
			// The crumpet pan (CrumpetPanmaker): tapped as "Crumpetpan", its crumpets "Crumpet_<i>" are served.
			km.crumpetPan = Wiring.Child(k, "CrumpetPan", typeof(SpriteRenderer), typeof(CrumpetPanmaker));
			CrumpetPanmaker cp = km.crumpetPan.GetComponent<CrumpetPanmaker>();
			cp.crumpetPan = CityScene.Tappable(km.crumpetPan, "Crumpetpan", 1300f, 160f);
			cp.crumpet = Row(km.crumpetPan, "Crumpet_", 3, 1300f, 300f, typeof(ProductDetails));
			foreach (GameObject c in cp.crumpet) c.SetActive(false);
			cp.crumpetBatterRaw = Enumerable.Range(0, 3).Select(i => Wiring.Child(km.crumpetPan, "Batter" + i)).ToArray();
			foreach (GameObject b in cp.crumpetBatterRaw) b.SetActive(false);
			CityScene.Size(cp, "crumpetPanSprite", 8);
			CityScene.Size(cp, "crumpetSprite", 8);
			cp.readyParticle = Wiring.Child(km.crumpetPan, "Ready", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			// Cider taps: three machines, each with its tap knobs.
			Drinks(3, 1300f, 420f);
			km.nobOnBeverage = Enumerable.Range(0, 3).Select(i => Wiring.Child(k, "NobOn" + i, typeof(SpriteRenderer))).ToArray();
			km.nobOffBeverage = Enumerable.Range(0, 3).Select(i => Wiring.Child(k, "NobOff" + i, typeof(SpriteRenderer))).ToArray();
			km.cherryTratTray = CityScene.Tappable(k, "SpecialItem Parent", 1850f, 660f).GetComponent<BoxCollider>();
		}

		/// Pans under their parent, each with its dish as child 0.
		static Transform[] Pans(GameObject k, int n, float y, out Transform parent)
		{
			GameObject pans = Wiring.Child(k, "FryingPans");
			parent = pans.transform;
			return Enumerable.Range(0, n).Select(i =>
			{
				GameObject pan = Wiring.Child(pans, "FryingPan" + (i + 1), typeof(SpriteRenderer), typeof(FryingPanDetails));
				pan.transform.position = new Vector3(300f + 140f * i, y, 0f);
				CityScene.Tappable(pan, "Dish", 300f + 140f * i, y, typeof(IngredientDetails)).SetActive(false);
				pan.GetComponent<FryingPanDetails>().enabled = false;
				pan.SetActive(false);
				return pan.transform;
			}).ToArray();
		}

		/// City 13 (cityID 12): the sausage maker's raw sausages roasted in pans, grated potato fried into rosti in the
		/// rosti pans (cheese can melt on it there); plates from the stack take the pretzel bun, the sausage or rosti, the
		/// sauces (ketchup, mustard, curry), sauerkraut and cheese (the layers under "Item" by ingredient: sausage 88, bun
		/// 89, ketchup 91, mustard 92, sauerkraut 93, rosti 94, cheese 95, curry 96). The potato oven fills its own plates
		/// with potato skins (90), which take the dipping sauces; the schorle, the fondue and the black forest cake
		/// (SpecialItem2) are handed over. The rows from the bottom: the counter, the pans and raw sausages, the plates;
		/// the bin right of the coins.
		static partial void Alpine(GameObject kitchen, GameObject level, CustomerHandler ch)
		{
			GameObject k = kitchen;
			AlpineKitchenManager km = k.GetComponent<AlpineKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = Scales(ch);
			km.deliveryItemOrignalScale = new[] { 0.5f, 0.4f, 0.4f, 0.4f };
			GameObject[] particles;
			km.slab = Plates(k, 4, 370f, out km.slabLock, out particles);
			km.plateParticleObject = particles;
			string[] layers = { "Sausage", "PretzelBun", "Ketchup", "Mustard", "Sauerkraut", "Rosti", "Cheese", "Curry" };
			int[] layerIDs = { 88, 89, 91, 92, 93, 94, 95, 96 };
			foreach (Transform plate in km.slab)
			{
				// The drop box reaches up over the held item, clear of the pans below and the coins above.
				plate.GetComponent<BoxCollider>().size = new Vector3(200f, 150f, 1f);
				plate.GetComponent<BoxCollider>().center = new Vector3(0f, 25f, 0f);
				for (int i = 0; i < layers.Length; i++)
				{
					GameObject layer = Wiring.Child(plate.GetChild(0).gameObject, layers[i], typeof(SpriteRenderer), typeof(IngredientDetails));
					layer.GetComponent<IngredientDetails>().ID = layerIDs[i];
					layer.SetActive(false);
				}
			}
			// Sausage pans (their dish the sausage, 88) and rosti pans (94), each dish child 0 of its pan.
			km.fryingPan = AlpinePans(k, "FryingPans", 4, 300f, 88, out km.fryingPanParentObj);
			km.rostiPan = AlpinePans(k, "RostiPans", 3, 900f, 94, out km.rostiPanParentObj);
			// The cheese put on a rosti in its pan.
			foreach (Transform pan in km.rostiPan) Wiring.Child(pan.GetChild(0).gameObject, "Cheese", typeof(SpriteRenderer)).SetActive(false);
			km.sausageRaw = Enumerable.Range(0, 3).Select(i => CityScene.Tappable(k, "SausageRaw" + i, 1300f + 130f * i, 210f)).ToArray();
			foreach (GameObject raw in km.sausageRaw) raw.SetActive(false);
			km.autoCookerImage = Wiring.Child(k, "AutoCookerImage", typeof(SpriteRenderer));
			// The counter: plate stack, pretzel buns, the sauces (the bottle on the tray, obj 0, and the one poured, obj 1),
			// cheese, sauerkraut (its tray and the spoonful, obj 1), grated potato, one object (or pair) per upgrade level.
			km.plateChunk = Chunks(k, "PlateChunk_", 1, 100f, 80f);
			km.pretzelBunChunk = Chunks(k, "PretzelBun_", 2, 230f, 80f);
			foreach (IngredientChunk c in km.pretzelBunChunk) foreach (GameObject bun in c.obj) bun.AddComponent<IngredientDetails>().ID = 89;
			km.ketchupChunk = Chunks(k, "Ketchup_", 2, 360f, 80f, 91);
			km.mustardChunk = Chunks(k, "Mustard_", 2, 490f, 80f, 92);
			km.curryChunk = Chunks(k, "Curry_", 2, 620f, 80f, 96);
			km.cheeseChunk = Chunks(k, "Cheese_", 1, 750f, 80f, 95);
			foreach (IngredientChunk c in km.cheeseChunk) c.obj[0].AddComponent<IngredientDetails>().ID = 95;
			km.sauerkrautChunk = Chunks(k, "Sauerkraut_", 2, 880f, 80f, 93);
			km.rostiChunk = Chunks(k, "Rosti_", 1, 1010f, 80f);
			// The schorle of each upgrade level on its own tray (the tray is what StartGameplay shows); the fondue plates,
			// the chocolate their child.
			km.schorleChunk = Enumerable.Range(0, 4).Select(l =>
			{
				GameObject tray = Wiring.Child(k, "SchorleTray" + l);
				tray.SetActive(false);
				return CityScene.Tappable(tray, "Schorle_" + l, 1140f, 80f, typeof(ProductDetails));
			}).ToArray();
			km.chocolateFondueChunk = Enumerable.Range(0, 4).Select(l =>
			{
				GameObject fondue = CityScene.Tappable(k, "Fondue_" + l, 1270f, 80f, typeof(ProductDetails));
				Wiring.Child(fondue, "Chocolate", typeof(SpriteRenderer));
				fondue.SetActive(false);
				return fondue;
			}).ToArray();
			// A schorle's order bubble shows the glass on itself and on its child 0.
			foreach (GameObject b in ch.item.Where(b => b.GetComponent<ProductDetails>().ID == 588))
				Wiring.Child(b, "Glass", typeof(SpriteRenderer));
			km.sausageMaker = CityScene.Tappable(k, "SausageMaker", 1400f, 80f);
			// The potato oven (tapped to bake) and its plates, each holding the potato skins (child 0 "PotatoSkins", the
			// dipping sauces its children 0-2, the potato skins child 3).
			GameObject oven = CityScene.Tappable(k, "PotatoOven", 1530f, 80f, typeof(PotatoOven));
			PotatoOven po = oven.GetComponent<PotatoOven>();
			po.ovenGlow = Wiring.Child(oven, "Glow", typeof(SpriteRenderer));
			po.ovenLights = Enumerable.Range(0, 3).Select(i => Wiring.Child(oven, "Light" + i)).ToArray();
			po.potatoOvenUpgrade = Enumerable.Range(0, 3).Select(i => Wiring.Child(oven, "Tray" + i)).ToArray();
			foreach (GameObject tray in po.potatoOvenUpgrade) Wiring.Child(tray, "Raw_Potato").SetActive(false);
			po.potatoOvenOpen = Wiring.Child(oven, "Open");
			po.potatoOvenClose = Wiring.Child(oven, "Close");
			po.potatoSwitchOn = Wiring.Child(oven, "SwitchOn");
			po.potatoSwitchOff = Wiring.Child(oven, "SwitchOff");
			string[] dips = { "Ketchup", "Mustard", "Curry", "Potato" };
			int[] dipIDs = { 91, 92, 96, 90 };
			po.potatoPlate = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject holder = Wiring.Child(oven, "PotatoPlate" + i, typeof(SpriteRenderer), typeof(PlateDetails));
				GameObject skins = CityScene.Tappable(holder, "PotatoSkins", 1300f + 130f * i, 360f, typeof(ProductManager));
				for (int d = 0; d < dips.Length; d++)
				{
					GameObject dip = Wiring.Child(skins, dips[d], typeof(SpriteRenderer), typeof(IngredientDetails));
					dip.GetComponent<IngredientDetails>().ID = dipIDs[d];
					dip.SetActive(false);
				}
				return holder;
			}).ToArray();
			po.potato = po.potatoPlate.Select(p => p.transform.GetChild(0).GetChild(3).gameObject).ToArray();
			// The black forest cake tray is the dessert's own object (SpecialItem2): its children are the pieces.
			SpecialItem2 cakes = Wiring.Get<SpecialItem2>();
			cakes.name = "SpecialItem Parent";
			cakes.transform.position = new Vector3(1660f, 80f, 0f);
			cakes.gameObject.AddComponent<BoxCollider>().size = new Vector3(120f, 120f, 1f);
			cakes.specialItem2SpriteRenderer = Enumerable.Range(0, Global.totalCakeSlices).Select(i =>
				Wiring.Child(cakes.gameObject, "BlackForest" + i, typeof(SpriteRenderer), typeof(ProductDetails)).GetComponent<SpriteRenderer>()).ToArray();
			cakes.shadowObj = Enumerable.Range(0, Global.totalCakeSlices).Select(i => Wiring.Child(k, "BlackForestShadow" + i)).ToArray();
			// The cake's order bubble, offered to a customer once served (the levels' orders do not name it).
			GameObject cakeBubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "592", typeof(SpriteRenderer), typeof(ProductDetails));
			cakeBubble.GetComponent<ProductDetails>().ID = 592;
			ch.item = ch.item.Concat(new[] { cakeBubble }).ToArray();
			km.dustbin = CityScene.Tappable(k, "DustBin", 1850f, 520f);
			Wiring.Child(km.dustbin, "open").SetActive(false);
			Wiring.Child(km.dustbin, "close");
			BSprites(12, km);
			// The level screen draws the cake's pieces by its level's name followed by the piece's index.
			foreach (string cake in AlpineKitchenManager.blackForestCakeSpriteName)
				for (int i = 0; i < Global.totalCakeSlices; i++)
					if (!Game.spriteDict[12].ContainsKey(cake + i)) Game.spriteDict[12].Add(cake + i, (Sprite)Wiring.Placeholder(typeof(Sprite), cake + i, null, false));
		}

		/// A row of n pans under their parent at height 210 from x, hidden until StartGameplay shows them; child 0 of each
		/// is its dish (the ingredient id given).
		static Transform[] AlpinePans(GameObject k, string name, int n, float x, int id, out Transform parent)
		{
			GameObject pans = Wiring.Child(k, name);
			parent = pans.transform;
			return Enumerable.Range(0, n).Select(i =>
			{
				GameObject pan = Wiring.Child(pans, name + (i + 1), typeof(SpriteRenderer), typeof(FryingPanDetails));
				pan.transform.position = new Vector3(x + 130f * i, 210f, 0f);
				CityScene.Tappable(pan, "Dish", x + 130f * i, 210f, typeof(IngredientDetails)).GetComponent<IngredientDetails>().ID = id;
				pan.transform.GetChild(0).gameObject.SetActive(false);
				pan.GetComponent<FryingPanDetails>().enabled = false;
				pan.SetActive(false);
				return pan.transform;
			}).ToArray();
		}

		/// City 14 (cityID 13): calamari, patatas bravas and more in pans, frescas from the taps. Like Alpine, its
		/// manager has no touch handlers in the game's code: the level loads and customers order.
		static partial void Tapas(GameObject kitchen, GameObject level, CustomerHandler ch)
		{
			GameObject k = kitchen;
			TapasKitchenManager km = k.GetComponent<TapasKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = Scales(ch);
			GameObject[] particles;
			km.slab = Plates(k, 4, 300f, out km.slabLock, out particles);
			km.plateParticleObject = particles;
			// Pans 0-2, 3-5, 6-8 and 9-11 cook one dish each.
			km.fryingPan = Pans(k, 12, 520f, out km.fryingPanParentObj);
			Drinks(1, 1300f, 660f);
			// A fresca's order bubble shows the glass on itself and on its child 0.
			foreach (GameObject b in ch.item.Where(b => b.GetComponent<ProductDetails>().ID >= 643 && b.GetComponent<ProductDetails>().ID <= 646))
				Wiring.Child(b, "Glass", typeof(SpriteRenderer));
			km.dustbin = CityScene.Tappable(k, "DustBin", 1850f, 520f);
		}

		/// City 15 (cityID 14): star steak and more in pans, drinks from the taps. Like Alpine, its manager has no
		/// touch handlers in the game's code: the level loads and customers order.
		static partial void SpaceStreet(GameObject kitchen, GameObject level, CustomerHandler ch)
		{
			GameObject k = kitchen;
			SpaceStreetKitchenManager km = k.GetComponent<SpaceStreetKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = Scales(ch);
			GameObject[] particles;
			km.slab = Plates(k, 4, 300f, out km.slabLock, out particles);
			km.plateParticleObject = particles;
			km.fryingPan = Pans(k, 12, 520f, out km.fryingPanParentObj);
			Drinks(3, 1300f, 660f);
			km.dustbin = CityScene.Tappable(k, "DustBin", 1850f, 520f);
		}
	}
}
