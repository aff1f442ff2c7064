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
			bm.colaSprites = Enumerable.Range(0, 4).Select(l => new ColaSprites { sprites = new Sprite[2], spriteName = new[] { "Cup" + l + "_0", "Cup" + l + "_1" } }).ToArray();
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
			km.fryingPanCodCombination = Enumerable.Range(0, 4).Select(l => new FryingPanIngredientsCombinations { sprite = new Sprite[3], spriteName = Enumerable.Range(0, 3).Select(i => "CodPan" + l + "_" + i).ToArray() }).ToArray();
			// The counter: plate stack, cod, the batter bowls (the battered cod on each), ketchup and mustard with shadows, mushy beans.
			km.plateChunk = Chunks(k, "PlateChunk_", 1, 100f, 300f);
			km.codChunk = Chunks(k, "CodChunk_", 1, 100f, 160f);
			km.ketchupChunk = Chunks(k, "Ketchup_", 2, 1700f, 300f, 85);
			km.mustardChunk = Chunks(k, "Mustard_", 2, 1850f, 300f, 88);
			km.mushyBeansChunk = Chunks(k, "MushyBeans_", 2, 1700f, 160f, 89);
			km.kechupChunkShadow = Wiring.Child(k, "KetchupShadow");
			km.mustardChunkShadow = Wiring.Child(k, "MustardShadow");
			for (int l = 0; l < 4; l++) { Wiring.Child(km.kechupChunkShadow, "Shadow" + l).SetActive(false); Wiring.Child(km.mustardChunkShadow, "Shadow" + l).SetActive(false); }
			km.beerBatter = Enumerable.Range(0, 3).Select(i => Wiring.Child(k, "BeerBatter" + i, typeof(SpriteRenderer))).ToArray();
			km.beerBatterCodRaw = Row(k, "BeerBatter_Cod_Raw", 3, 100f, 660f);
			foreach (GameObject raw in km.beerBatterCodRaw) raw.SetActive(false);
			km.beerBatterlock = Enumerable.Range(0, 3).Select(i => Wiring.Child(k, "BeerBatterLock" + i)).ToArray();
			km.beerbatter = Enumerable.Range(0, 4).Select(l => new Beerbatter { beerbatterSprite = new Sprite[3], beerbatterSpriteWithCod = new Sprite[3],
				beerbatterSpriteName = Enumerable.Range(0, 3).Select(i => "BeerBatter" + l + "_" + i).ToArray(),
				beerbatterSpriteWithCodName = Enumerable.Range(0, 3).Select(i => "BeerBatterCod" + l + "_" + i).ToArray() }).ToArray();
			km.dustbin = CityScene.Tappable(k, "DustBin", 1850f, 520f);
			km.dustbin.GetComponent<BoxCollider>().size = new Vector3(120f, 200f, 1f);
			km.dustbin.GetComponent<BoxCollider>().center = new Vector3(0f, 40f, 0f);
			Wiring.Child(km.dustbin, "open").SetActive(false);
			Wiring.Child(km.dustbin, "close");
			// The food warmer's slots, each holding a cod (child 0, the "Storage" is what the cod is dropped on; its drop
			// box reaches up over the held cod), and the warmer of each capacity (1-3 slots).
			km.storage = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject st = CityScene.Tappable(k, "Storage" + (i + 1), 1300f + 150f * i, 660f, typeof(StorageDetails));
				st.GetComponent<BoxCollider>().center = new Vector3(0f, 60f, 0f);
				st.GetComponent<BoxCollider>().size = new Vector3(120f, 240f, 1f);
				CityScene.Tappable(st, "Cooked Ingredients", 1300f + 150f * i, 660f, typeof(IngredientDetails)).SetActive(false);
				Wiring.Child(st, "Shadow");
				st.SetActive(false);
				return st.transform;
			}).ToArray();
			km.foodWarmerSprites = Enumerable.Range(0, 3).Select(i => Wiring.Child(k, "FoodWarmer" + (i + 1), typeof(SpriteRenderer))).ToArray();
			foreach (GameObject warmer in km.foodWarmerSprites) warmer.SetActive(false);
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
			// The cherry tart tray is the dessert's own object (SpecialItem2): its children are the tarts, each at its first
			// price, a shadow each; the refill button (its name the touch code's) shows once they run out.
			SpecialItem2 tarts = Wiring.Get<SpecialItem2>();
			tarts.name = "SpecialItem Parent";
			tarts.transform.position = new Vector3(1850f, 660f, 0f);
			km.cherryTratTray = tarts.gameObject.AddComponent<BoxCollider>();
			km.cherryTratTray.size = new Vector3(120f, 120f, 1f);
			tarts.specialItem2SpriteRenderer = Enumerable.Range(0, Global.totalCakeSlices).Select(i =>
				Wiring.Child(tarts.gameObject, "CherryTart" + i, typeof(SpriteRenderer), typeof(ProductDetails)).GetComponent<SpriteRenderer>()).ToArray();
			foreach (SpriteRenderer tart in tarts.specialItem2SpriteRenderer)
			{
				tart.GetComponent<ProductDetails>().ID = 549;
				tart.GetComponent<ProductDetails>().price = 9;
			}
			tarts.shadowObj = Enumerable.Range(0, Global.totalCakeSlices).Select(i => Wiring.Child(k, "CherryTartShadow" + i)).ToArray();
			// The piece taken is None in the scene (InspectorNone clears it); given here, no placeholder joins the pieces.
			tarts.selectedPeace = tarts.transform;
			km.refillSpecialItem = CityScene.Tappable(k, "CherryTartRefillButton", 1730f, 660f);
			km.refillSpecialItem.SetActive(false);
			Wiring.Get<InGameState>().refillSpecialItem2 = km.refillSpecialItem;
			// The tart's order bubble, offered to a customer once served (the levels' orders do not name it).
			GameObject tartBubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "549", typeof(SpriteRenderer), typeof(ProductDetails));
			tartBubble.GetComponent<ProductDetails>().ID = 549;
			ch.item = ch.item.Concat(new[] { tartBubble }).ToArray();
			// The level's sprites (AssignSprites): the kitchen's, the crumpet pan's and the fryer's; its tables are walked
			// by the pans', one a level as the names.
			km.fryingPanSprites = new Sprite[4];
			BSprites(11, km);
			BSprites(11, cp);
			BSprites(11, fryer);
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
			// The auto cooker (bought in the upgrades) stands in for the sausage maker: each of its three pans makes a raw
			// sausage (child 0, hidden while it is made), tapped into a pan as the maker's are.
			km.autoCooker = Wiring.Get<AutoCookerManager>().gameObject;
			km.autoCooker.name = "AutoCooker";
			km.autoCooker.transform.SetParent(k.transform, false);
			km.autoCooker.GetComponent<AutoCookerManager>().alpineSausagePans = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject pan = Wiring.Child(km.autoCooker, "SausagePan" + i);
				CityScene.Tappable(pan, "SausageRaw" + i, 1300f + 130f * i, 210f).SetActive(false);
				return pan.transform;
			}).ToArray();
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
			// A schorle's order bubble shows the glass on itself and on its child 0; a fondue's the plate on itself, the
			// chocolate on its child 0.
			foreach (GameObject b in ch.item.Where(b => b.GetComponent<ProductDetails>().ID == 588))
				Wiring.Child(b, "Glass", typeof(SpriteRenderer));
			foreach (GameObject b in ch.item.Where(b => b.GetComponent<ProductDetails>().ID == 589))
				Wiring.Child(b, "Chocolate", typeof(SpriteRenderer));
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
			// The piece taken is None in the scene (InspectorNone clears it); given here, no placeholder joins the pieces.
			cakes.selectedPeace = cakes.transform;
			cakes.shadowObj = Enumerable.Range(0, Global.totalCakeSlices).Select(i => Wiring.Child(k, "BlackForestShadow" + i)).ToArray();
			// The cake's refill button (refillSpecialItem, the object the touch code takes a press and release on), hidden.
			km.refillSpecialItem = CityScene.Tappable(k, "BlackForestRefill", 1790f, 80f);
			km.refillSpecialItem.SetActive(false);
			Wiring.Get<InGameState>().refillSpecialItem2 = km.refillSpecialItem;
			// The cake's order bubble, offered to a customer once served (the levels' orders do not name it).
			GameObject cakeBubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "592", typeof(SpriteRenderer), typeof(ProductDetails));
			cakeBubble.GetComponent<ProductDetails>().ID = 592;
			ch.item = ch.item.Concat(new[] { cakeBubble }).ToArray();
			km.dustbin = CityScene.Tappable(k, "DustBin", 1850f, 520f);
			km.dustbin.GetComponent<BoxCollider>().size = new Vector3(120f, 200f, 1f);
			km.dustbin.GetComponent<BoxCollider>().center = new Vector3(0f, 40f, 0f);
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

		/// City 14 (cityID 13): tapas fried in pans (calamari, patatas bravas, chorizo, padron peppers) put on plates with
		/// their sides, the food warmer, croquettes from the croquette fryer with bechamel sauce, frescas from four taps,
		/// the tres leches tray, the bin. The rows from the bottom: the counter, the pans, the plates and the fryer's
		/// croquettes, the taps between the bills' coins (y 420-540), the warmer's slots at the left; none where the
		/// customers stand and walk (from y 570 up). A drop is found under the held item, which is above the finger: drop
		/// boxes reach up.
		static partial void Tapas(GameObject kitchen, GameObject level, CustomerHandler ch)
		{
			GameObject k = kitchen;
			TapasKitchenManager km = k.GetComponent<TapasKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = Scales(ch);
			km.deliveryItemOrignalScale = new[] { 0.5f, 0.4f, 0.4f };
			GameObject[] particles;
			km.slab = Plates(k, 4, 320f, out km.slabLock, out particles);
			km.plateParticleObject = particles;
			// A plate's "Item" has a layer for each of the tapas and sides, shown once it is on.
			int[] onPlates = { 97, 98, 99, 100, 101, 102, 103 };
			foreach (Transform plate in km.slab)
			{
				plate.GetComponent<BoxCollider>().size = new Vector3(200f, 160f, 1f);
				plate.GetComponent<BoxCollider>().center = new Vector3(0f, 20f, 0f);
				foreach (int id in onPlates)
				{
					GameObject layer = Wiring.Child(plate.GetChild(0).gameObject, "Layer" + id, typeof(SpriteRenderer), typeof(IngredientDetails));
					layer.GetComponent<IngredientDetails>().ID = id;
					layer.SetActive(false);
				}
			}
			// Pans 0-2 calamari (97), 3-5 patatas bravas (98), 6-8 chorizo (101), 9-11 padron peppers (102); four
			// sprites a block by pan level.
			km.fryingPan = Pans(k, 12, 170f, out km.fryingPanParentObj);
			int[] tapas = { 97, 98, 101, 102 };
			for (int i = 0; i < 12; i++)
			{
				km.fryingPan[i].position = km.fryingPan[i].GetChild(0).position = new Vector3(300f + 125f * i, 170f, 0f);
				km.fryingPan[i].GetChild(0).GetComponent<IngredientDetails>().ID = tapas[i / 3];
			}
			km.fryingPanSprites = new Sprite[16];
			// The counter: plate stack, the tapas' stocks, the sides and the bechamel sauce (each its ingredient).
			km.plateChunk = Chunks(k, "PlateChunk_", 1, 100f, 40f);
			string[] counter = { "CalamariChunk_", "PatatasBravasChunk_", "ChorizoChunk_", "PadronPepperChunk_", "MarinatedOlive_", "LemonSlice_", "ChilliAioli_", "BechamelSauce_" };
			IngredientChunk[][] chunks = counter.Select((n, i) => Chunks(k, n, 1, 240f + 140f * i, 40f)).ToArray();
			int[] sides = { 99, 100, 103, 104 };
			for (int i = 0; i < 4; i++)
				foreach (IngredientChunk c in chunks[4 + i]) c.obj[0].AddComponent<IngredientDetails>().ID = sides[i];
			km.calamariChunk = chunks[0];
			km.patatasBravasChunk = chunks[1];
			km.chorizoChunk = chunks[2];
			km.padronPepperChunk = chunks[3];
			km.marinatedOliveChunk = chunks[4];
			km.lemonSliceChunk = chunks[5];
			km.chilliAioliChunk = chunks[6];
			km.bechamelSauceChunk = chunks[7];
			km.dustbin = CityScene.Tappable(k, "DustBin", 1850f, 40f);
			km.dustbin.GetComponent<BoxCollider>().size = new Vector3(120f, 200f, 1f);
			km.dustbin.GetComponent<BoxCollider>().center = new Vector3(0f, 40f, 0f);
			Wiring.Child(km.dustbin, "open").SetActive(false);
			Wiring.Child(km.dustbin, "close");
			// The food warmer's slots, each holding a fried tapa (child 0, what is taken), with its shadow.
			km.storage = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject st = CityScene.Tappable(k, "Storage" + (i + 1), 100f, 170f + 130f * i, typeof(StorageDetails));
				st.GetComponent<BoxCollider>().center = new Vector3(0f, 60f, 0f);
				CityScene.Tappable(st, "Cooked Ingredients", 100f, 170f + 130f * i, typeof(IngredientDetails)).SetActive(false);
				Wiring.Child(st, "Shadow");
				st.SetActive(false);
				return st.transform;
			}).ToArray();
			km.foodWarmerSpriteRendrer = Wiring.Child(k, "FoodWarmer", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			// The level's sprites, named before the kitchen's own drink and fryer managers are added (the level's are the
			// ones it loads them into).
			BSprites(13, km);
			// The croquette fryer (a PotatoWedgesManager): its raw croquettes tapped to start it, and the plates it fills,
			// each holding a croquette ("Croquette_<i>") that takes the bechamel sauce (its child 0).
			km.croquetteFryer = Wiring.Child(k, "CroquetteFryer", typeof(SpriteRenderer));
			km.croquetteFyerManager = Wiring.Child(k, "CroquetteFryerManager", typeof(PotatoWedgesManager)).GetComponent<PotatoWedgesManager>();
			PotatoWedgesManager fryer = km.croquetteFyerManager;
			fryer.raw = new[] { CityScene.Tappable(km.croquetteFryer, "RawCroquette", 1360f, 40f).GetComponent<SpriteRenderer>() };
			fryer.potatoWedges = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject holder = Wiring.Child(fryer.gameObject, "CroquettePlate" + i, typeof(SpriteRenderer));
				GameObject croquette = CityScene.Tappable(holder, "Croquette_" + i, 1150f + 140f * i, 320f, typeof(ProductManager));
				croquette.GetComponent<BoxCollider>().size = new Vector3(120f, 160f, 1f);
				croquette.GetComponent<BoxCollider>().center = new Vector3(0f, 20f, 0f);
				GameObject sauce = Wiring.Child(croquette, "Bechamel", typeof(SpriteRenderer), typeof(IngredientDetails));
				sauce.GetComponent<IngredientDetails>().ID = 104;
				sauce.SetActive(false);
				croquette.SetActive(false);
				return croquette;
			}).ToArray();
			fryer.rawAppetizer = new[] { Wiring.Child(fryer.gameObject, "Frying") };
			fryer.fryer = km.croquetteFryer.GetComponent<SpriteRenderer>();
			CityScene.Tables(fryer, 8);
			// The four fresca taps, one BeverageManager each (cucumber, pineapple, tamarind, watermelon). A tap's code
			// reads its arrays at slot 0 and at the fresca's own index, so every slot is the tap's one glass.
			BeverageManager[] frescas = Enumerable.Range(0, 4).Select(i => Fresca(k, i, 560f + 400f * i, 480f)).ToArray();
			km.cucumberFrescaManager = frescas[0];
			km.pineappleFrescaManager = frescas[1];
			km.tamarindFrescaManager = frescas[2];
			km.watermelonFrescaManager = frescas[3];
			foreach (string name in frescas.SelectMany(f => f.colaSprites.SelectMany(c => c.spriteName)))
				Game.spriteDict[13][name] = (Sprite)Wiring.Placeholder(typeof(Sprite), name, null, false);
			// A fresca's order bubble shows the glass on itself and on its child 0.
			foreach (GameObject b in ch.item.Where(b => b.GetComponent<ProductDetails>().ID >= 643 && b.GetComponent<ProductDetails>().ID <= 646))
				Wiring.Child(b, "Glass", typeof(SpriteRenderer));
			// The tres leches tray is the dessert's own object (SpecialItem2): its children are the pieces, each a cake at
			// its first price; the refill button beside it.
			SpecialItem2 cakes = Wiring.Get<SpecialItem2>();
			cakes.transform.position = new Vector3(1500f, 40f, 0f);
			km.tresLechesCakeTray = cakes.gameObject.AddComponent<BoxCollider>();
			km.tresLechesCakeTray.size = new Vector3(120f, 120f, 1f);
			foreach (ProductDetails cake in Enumerable.Range(0, 6).Select(i => Wiring.Child(cakes.gameObject, "TresLeches" + i, typeof(SpriteRenderer), typeof(ProductDetails)).GetComponent<ProductDetails>()))
			{
				cake.ID = 647;
				cake.price = 10;
			}
			// The piece taken is None in the scene (InspectorNone clears it); given here, no placeholder joins the pieces.
			cakes.selectedPeace = cakes.transform;
			cakes.shadowObj = Enumerable.Range(0, 6).Select(i => Wiring.Child(k, "TresLechesShadow" + i)).ToArray();
			km.refillSpecialItem = CityScene.Tappable(k, "TresLechesRefill", 1640f, 40f);
			km.refillSpecialItem.SetActive(false);
			Wiring.Get<InGameState>().refillSpecialItem2 = km.refillSpecialItem;
			// The cake's order bubble, offered to a customer once served (the levels' orders do not name it).
			GameObject cakeBubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "647", typeof(SpriteRenderer), typeof(ProductDetails));
			cakeBubble.GetComponent<ProductDetails>().ID = 647;
			ch.item = ch.item.Concat(new[] { cakeBubble }).ToArray();
		}

		/// A fresca tap: its BeverageManager with the tap (child 0) holding the glass "Main Beverage" (its index the
		/// fresca's), the drop and the shadow; the tap hidden until StartGameplay shows it.
		static BeverageManager Fresca(GameObject k, int index, float x, float y)
		{
			BeverageManager bm = Wiring.Child(k, "Fresca" + index, typeof(BeverageManager)).GetComponent<BeverageManager>();
			GameObject tap = Wiring.Child(bm.gameObject, "Tap", typeof(SpriteRenderer));
			GameObject glass = CityScene.Tappable(tap, "Main Beverage", x, y, typeof(BeverageDispenser), typeof(ProductDetails));
			glass.GetComponent<BeverageDispenser>().ID = index;
			GameObject drop = Wiring.Child(tap, "Drop", typeof(ParticleSystem));
			drop.SetActive(false);
			GameObject shadow = Wiring.Child(tap, "Shadow");
			tap.SetActive(false);
			bm.colaDispencer = Enumerable.Repeat(glass.GetComponent<BeverageDispenser>(), 4).ToArray();
			bm.productDetails = Enumerable.Repeat(glass.GetComponent<ProductDetails>(), 4).ToArray();
			bm.spriteRanderer = Enumerable.Repeat(glass.GetComponent<SpriteRenderer>(), 4).ToArray();
			bm.colaTransform = Enumerable.Repeat(glass.transform, 4).ToArray();
			bm.colaDrop = Enumerable.Repeat(drop.GetComponent<ParticleSystem>(), 4).ToArray();
			bm.shadow = Enumerable.Repeat(shadow, 4).ToArray();
			bm.pos = Enumerable.Repeat(glass.transform.localPosition, 4).ToArray();
			bm.colaDropPos = new Vector3[4];
			// The glass's sprites (empty, filled) of each fresca level, named in the city's atlas.
			bm.colaSprites = Enumerable.Range(0, 4).Select(l => new ColaSprites { sprites = new Sprite[2],
				spriteName = new[] { "Fresca" + index + "_" + l + "_0", "Fresca" + index + "_" + l + "_1" } }).ToArray();
			return bm;
		}

		/// City 15 (cityID 14): star steak, grilled space crab and astro burrito cooked in pans (rows of four, the dish
		/// tapped on its chunk), plates from the plate chunk, the dish and the sides (rance sauce, space salad, white
		/// rice scooped from their bowls) dragged onto a plate, the food warmer; the neutron zing from the drink
		/// machines, the space kebab from the fryer (PotatoWedgesManager), the churros from the tray (SpecialItem2), the
		/// bin. Laid out as Asian street's (CityKitchens.AsianBBQBreakfast.cs): nothing overlaps the customers (y 570 up)
		/// or their bill coins (y 420-540 at x 360, 760, 1160, 1560).
		static partial void SpaceStreet(GameObject k, GameObject level, CustomerHandler ch)
		{
			SpaceStreetKitchenManager km = k.GetComponent<SpaceStreetKitchenManager>();
			BCommon(k, ch, out km.inputType, out km.resultScreen, out km.scaleCustomers, out km.deliveryItemOrignalScale, out km.dustbin);
			km.dustbin.transform.position = new Vector3(100f, 500f, 0f);
			BTaller(km.dustbin);
			km.slab = BPlates(k, "Plate", 3, 300f, out km.slabLock);
			foreach (Transform plate in km.slab) plate.GetComponent<BoxCollider>().size = new Vector3(200f, 240f, 1f);
			// Pans 0-3 star steak, 4-7 grilled space crab, 8-11 astro burrito (a row each, right of the plates); each
			// sprite block follows the same four-wide layout. The dish in each pan (child 0) is that row's ingredient
			// (106-108).
			GameObject pans = Wiring.Child(k, "FryingPans");
			km.fryingPanParentObj = pans.transform;
			km.fryingPan = BPans(pans, 12);
			for (int i = 0; i < 12; i++)
			{
				km.fryingPan[i].position = new Vector3(1000f + 130f * (i % 4), 360f - 130f * (i / 4), 0f);
				km.fryingPan[i].GetChild(0).gameObject.AddComponent<IngredientDetails>().ID = 106 + i / 4;
			}
			km.fryingPanSprites = new Sprite[12];
			km.fryingPanSpritesNames = Enumerable.Range(0, 12).Select(i => "SpacePan" + i).ToArray();
			// The auto cooker (bought in the upgrades) in place of the pans: a pan a dish, its dish (child 0) taken as a
			// pan's cooked one is, so named for the dish's level; the pan's collider (off) is turned on once its dish is
			// used, as a food warmer slot's.
			km.autoCooker = Wiring.Get<AutoCookerManager>().gameObject;
			km.autoCooker.name = "AutoCooker";
			km.autoCooker.transform.SetParent(k.transform, false);
			Transform[] cookerPans = new[] { "StarSteak", "GrilledSpaceCrab", "AstroBurrito" }.Select((n, i) =>
			{
				GameObject pan = Wiring.Child(km.autoCooker, n + "Pan", typeof(SpriteRenderer), typeof(BoxCollider));
				pan.GetComponent<BoxCollider>().enabled = false;
				GameObject dish = CityScene.Tappable(pan, n + UpgradeManager.ingredientUpgardePerCity[14].ingredientUpgrade[i].upgradeLevel, 1000f + 130f * i, 360f, typeof(IngredientDetails));
				dish.GetComponent<IngredientDetails>().ID = 106 + i;
				return pan.transform;
			}).ToArray();
			AutoCookerPanSpaceStreet cooker = km.autoCooker.GetComponent<AutoCookerManager>().autoCookerPanSpaceStreet;
			cooker.starSteakPan = cookerPans[0];
			cooker.grilledSpaceCrabPan = cookerPans[1];
			cooker.astroBurritoPan = cookerPans[2];
			// The counter: the three dishes, the sides' bowls with their scoops (rance sauce 109, space salad 110, white
			// rice 111), the plate stack; each by upgrade level.
			IngredientChunk1[] Chunks1(IngredientChunk[] chunks) { return chunks.Select(c => new IngredientChunk1 { obj = c.obj }).ToArray(); }
			// The three dishes' stocks under a holder each (ingredientCookable), which the auto cooker hides.
			km.ingredientCookable = new[] { "StarSteak", "GrilledSpaceCrab", "AstroBurrito" }.Select(n => Wiring.Child(k, n + "Stock")).ToArray();
			km.starSteakChunk = Chunks1(Chunks(km.ingredientCookable[0], "StarSteakChunk_", 1, 100f, 100f));
			km.GrilledSpaceCrabChunk = Chunks1(Chunks(km.ingredientCookable[1], "GrilledSpaceCrabChunk_", 1, 230f, 100f));
			km.astroBurritoChunk = Chunks1(Chunks(km.ingredientCookable[2], "AstroBurritoChunk_", 1, 360f, 100f));
			km.ranceSauceChunk = Chunks1(BSides(k, "RanceSauce_", 109, 490f));
			km.spaceSaladChunk = Chunks1(BSides(k, "SpaceSalad_", 110, 620f));
			km.whiteRiceChunk = Chunks1(BSides(k, "WhiteRiceWithChopStick_", 111, 750f));
			km.spacePlateChunk = Chunks1(Chunks(k, "PlateChunk_", 1, 880f, 100f));
			// The food warmer's slots, each holding a dish (child 0; the "Storage" is what the dish is dropped on).
			km.storage = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject st = CityScene.Tappable(k, "Storage" + (i + 1), 1680f + 110f * i, 360f, typeof(StorageDetails));
				BTaller(st).GetComponent<BoxCollider>().size = new Vector3(100f, 240f, 1f);
				CityScene.Tappable(st, "Cooked Ingredients", 1680f + 110f * i, 360f, typeof(IngredientDetails)).SetActive(false);
				Wiring.Child(st, "Shadow");
				st.SetActive(false);
				return st.transform;
			}).ToArray();
			// The kebab fryer (PotatoWedgesManager): the raw kebabs of each upgrade level tapped start it, the kebabs
			// come out onto its trays (children of the fryer, as many as its capacity).
			PotatoWedgesManager pw = Wiring.Get<PotatoWedgesManager>();
			km.stewPot = Wiring.Child(k, "KebabFryer", typeof(SpriteRenderer));
			km.stewPot.SetActive(false);
			km.appetizerRaw = Enumerable.Range(0, 4).Select(l => CityScene.Tappable(k, "Appetizer_Raw", 1550f, 100f)).ToArray();
			foreach (GameObject raw in km.appetizerRaw) raw.SetActive(false);
			km.appetizerPlates = Enumerable.Range(0, 3).Select(i => Wiring.Child(pw.gameObject, "KebabTray" + (i + 1), typeof(SpriteRenderer))).ToArray();
			pw.raw = km.appetizerRaw.Select(a => a.GetComponent<SpriteRenderer>()).ToArray();
			pw.potatoWedges = km.appetizerPlates.Select((p, i) => CityScene.Tappable(p, "Appetizer" + (i + 1), 1550f + 150f * i, 230f, typeof(ProductDetails))).ToArray();
			foreach (GameObject plate in km.appetizerPlates) plate.SetActive(false);
			foreach (GameObject kebab in pw.potatoWedges) kebab.SetActive(false);
			// The churros tray (SpecialItem2): its pieces with a shadow each.
			SpecialItem2 tray = Wiring.Get<SpecialItem2>();
			tray.name = "SpecialItem Parent";
			tray.transform.position = new Vector3(1700f, 100f, 0f);
			km.tessaractChurrosTray = tray.gameObject.AddComponent<BoxCollider>();
			km.tessaractChurrosTray.size = new Vector3(120f, 120f, 1f);
			tray.specialItem2SpriteRenderer = Enumerable.Range(0, Global.totalCakeSlices).Select(i =>
				Wiring.Child(tray.gameObject, "TessaractChurros" + i, typeof(SpriteRenderer), typeof(ProductDetails)).GetComponent<SpriteRenderer>()).ToArray();
			tray.shadowObj = Enumerable.Range(0, Global.totalCakeSlices).Select(i => Wiring.Child(k, "ChurrosShadow" + i)).ToArray();
			// The piece taken is None in the scene (InspectorNone clears it); given here, no placeholder joins the pieces.
			tray.selectedPeace = tray.transform;
			// The churros' refill button, shown once they run out; the touch code finds it by its name.
			km.refillSpecialItem = CityScene.Tappable(k, "TessaractChurrosRefillButton", 1830f, 100f);
			km.refillSpecialItem.SetActive(false);
			Wiring.Get<InGameState>().refillSpecialItem2 = km.refillSpecialItem;
			// The churros' order bubble, offered to a customer once served (the levels' orders do not name it).
			GameObject churrosBubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "674", typeof(SpriteRenderer), typeof(ProductDetails));
			churrosBubble.GetComponent<ProductDetails>().ID = 674;
			ch.item = ch.item.Concat(new[] { churrosBubble }).ToArray();
			// The neutron zing machines; the glasses between the bill coins.
			BDrinks(3, 1300f, 420f);
			BeverageManager bm = Wiring.Get<BeverageManager>();
			for (int i = 0; i < 3; i++) bm.colaTransform[i].parent.position = new Vector3(560f + 400f * i, 480f, 0f);
			BSprites(14, km);
		}
	}
}
