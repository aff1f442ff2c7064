// The kitchens of cities 6-8 (Global.cityID 5-7: Asian street, BBQ street, breakfast street), laid out as
// CityScene.Pasta does the first city's: the objects each manager's Awake/Start/StartGameplay, the level screen's
// sprite loading (InGameState.AssignSprites), the drink machines and the level's end find by inspector field, name,
// path or child index, and the objects the player taps (with their colliders) for each manager's touch code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class CityKitchens
	{
		/// City 6 (cityID 5): tofu, fish and steak cooked in woks (rows of four pans, the dish tapped on its chunk),
		/// plates from the plate chunk, the dish and the sides (bok choy, soy gravy, noodles scooped from their bowls)
		/// dragged onto a plate, the food warmer; green tea from the tea pots by the drink machines, dumplings from the
		/// steamer (PotatoWedgesManager), puddings from the tray (SpecialItem2), the bin. Nothing overlaps the customers
		/// (y 570 up) or their bill coins (y 420-540 at x 360, 760, 1160, 1560).
		static partial void Asian(GameObject k, GameObject level, CustomerHandler ch)
		{
			AsianKitchenManager km = k.GetComponent<AsianKitchenManager>();
			BCommon(k, ch, out km.inputType, out km.resultScreen, out km.scaleCustomers, out km.deliveryItemOrignalScale, out km.dustbin);
			// The bin at the left; taller than the hand, as a dragged item is held above the finger (the kitchens' offsetY).
			km.dustbin.transform.position = new Vector3(100f, 500f, 0f);
			BTaller(km.dustbin);
			km.slab = BPlates(k, "Plate", 3, 300f, out km.slabLock);
			foreach (Transform plate in km.slab) plate.GetComponent<BoxCollider>().size = new Vector3(200f, 240f, 1f);
			// Pans 0-3 tofu, 4-7 fish, 8-11 steak (a row each, right of the plates); each sprite block follows the same
			// four-wide layout. The dish in each pan (child 0) is that row's ingredient (35-37).
			GameObject pans = Wiring.Child(k, "FryingPans");
			km.fryingPanParentObj = pans.transform;
			km.fryingPan = BPans(pans, 12);
			for (int i = 0; i < 12; i++)
			{
				km.fryingPan[i].position = new Vector3(1000f + 130f * (i % 4), 360f - 130f * (i / 4), 0f);
				km.fryingPan[i].GetChild(0).gameObject.AddComponent<IngredientDetails>().ID = 35 + i / 4;
			}
			km.fryingPanSprites = new Sprite[12];
			AsianKitchenManager.fryingPanSpritesName = Enumerable.Range(0, 12).Select(i => "AsianPan" + i).ToArray();
			Transform[] cooker = BCooker(k, out km.autoCooker, 1000f, 360f, new[] { "Tofu", "Fish", "Steak" }, 35, 36, 37);
			Wiring.Get<AutoCookerManager>().autoCookerPanAsian = new AutoCookerPanAsian { tofuPan = cooker[0], fishPan = cooker[1], steakPan = cooker[2] };
			// The counter: the three dishes and the sides' bowls with their scoops (bok choy 38, soy gravy 39, noodles 40),
			// the plate stack.
			km.tofuChunk = Chunks(k, "TofuChunk_", 1, 100f, 100f);
			km.fishChunk = Chunks(k, "FishChunk_", 1, 230f, 100f);
			km.steakChunk = Chunks(k, "SteakChunk_", 1, 360f, 100f);
			km.bokChoyChunk = BSides(k, "BokChoy_", 38, 490f);
			km.soyGravyChunk = BSides(k, "SoyGravy_", 39, 620f);
			km.noodlesChunk = BSides(k, "Noodles_", 40, 750f);
			km.plateChunk = Chunks(k, "PlateChunk_", 1, 880f, 100f);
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
			// The dumpling steamer (PotatoWedgesManager): the raw dumplings of each upgrade level tapped start it, the
			// dumplings come out into its vessels (children of the steamer, as many as its capacity).
			PotatoWedgesManager pw = Wiring.Get<PotatoWedgesManager>();
			km.stewPot = Wiring.Child(k, "StewPot", typeof(SpriteRenderer));
			km.stewPot.SetActive(false);
			km.appetizerRaw = Enumerable.Range(0, 4).Select(l => CityScene.Tappable(k, "Appetizer_Raw", 1550f, 100f)).ToArray();
			foreach (GameObject raw in km.appetizerRaw) raw.SetActive(false);
			km.appetizerPlates = Enumerable.Range(0, 3).Select(i => Wiring.Child(pw.gameObject, "DumplingVessel" + (i + 1), typeof(SpriteRenderer))).ToArray();
			pw.raw = km.appetizerRaw.Select(a => a.GetComponent<SpriteRenderer>()).ToArray();
			pw.potatoWedges = km.appetizerPlates.Select((p, i) => CityScene.Tappable(p, "Appetizer" + (i + 1), 1550f + 150f * i, 230f, typeof(ProductDetails))).ToArray();
			foreach (GameObject plate in km.appetizerPlates) plate.SetActive(false);
			foreach (GameObject dumplings in pw.potatoWedges) dumplings.SetActive(false);
			// The pudding tray (SpecialItem2): its pieces with a shadow each.
			SpecialItem2 tray = Wiring.Get<SpecialItem2>();
			tray.name = "SpecialItem Parent";
			tray.transform.position = new Vector3(1700f, 100f, 0f);
			km.puddingTray = tray.gameObject.AddComponent<BoxCollider>();
			km.puddingTray.size = new Vector3(120f, 120f, 1f);
			tray.specialItem2SpriteRenderer = Enumerable.Range(0, Global.totalCakeSlices).Select(i =>
				Wiring.Child(tray.gameObject, "Pudding" + i, typeof(SpriteRenderer), typeof(ProductDetails)).GetComponent<SpriteRenderer>()).ToArray();
			tray.shadowObj = Enumerable.Range(0, Global.totalCakeSlices).Select(i => Wiring.Child(k, "PuddingShadow" + i)).ToArray();
			km.refillSpecialItem = BRefill(k, "PuddingRefillButton", tray.transform);
			// The piece taken is None in the scene (InspectorNone clears it); set, it gets no placeholder among the puddings.
			tray.selectedPeace = tray.transform;
			// The pudding's order bubble, offered to a customer once served (the levels' orders do not name it).
			GameObject puddingBubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "215", typeof(SpriteRenderer), typeof(ProductDetails));
			puddingBubble.GetComponent<ProductDetails>().ID = 215;
			ch.item = ch.item.Concat(new[] { puddingBubble }).ToArray();
			// The tea pots by the drink machines; the cups between the bill coins.
			km.teaPotObj = Enumerable.Range(0, 3).Select(i => Wiring.Child(k, "TeaPot" + (i + 1), typeof(SpriteRenderer))).ToArray();
			BDrinks(3, 1300f, 420f);
			BeverageManager bm = Wiring.Get<BeverageManager>();
			for (int i = 0; i < 3; i++) bm.colaTransform[i].parent.position = new Vector3(560f + 400f * i, 480f, 0f);
			BSprites(5, km);
		}

		/// A drop target taller than the hand: its collider reaches from 60 below it to 180 above it, where the item
		/// dragged onto it is held (the kitchens' offsetY above the finger).
		static GameObject BTaller(GameObject go)
		{
			BoxCollider box = go.GetComponent<BoxCollider>();
			box.size = new Vector3(box.size.x, 240f, 1f);
			box.center = new Vector3(0f, 60f, 0f);
			return go;
		}

		/// A side's chunks by upgrade level: the bowl (obj 0) with the scoop tapped and copied (obj 1, named prefix+level,
		/// the side's ingredient id).
		static IngredientChunk[] BSides(GameObject k, string prefix, int id, float x)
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

		/// City 7 (cityID 6): pork chops grilled in pans, plates and side trays, the mac and cheese oven and the corn
		/// dog fryer (each a PotatoWedgesManager), root beer machines, merchandise, the key lime pie, the bin. The rows
		/// from the bottom: the ingredients and the counter goods, the pans, appliances and drinks, the plates and trays.
		static partial void BBQ(GameObject k, GameObject level, CustomerHandler ch)
		{
			BBQKitchenManager km = k.GetComponent<BBQKitchenManager>();
			BCommon(k, ch, out km.inputType, out km.resultScreen, out km.scaleCustomers, out km.deliveryItemOrignalScale, out km.dustbin);
			km.dustbin.transform.position = new Vector3(1850f, 490f, 0f);
			km.dustbin.GetComponent<BoxCollider>().size = new Vector3(120f, 160f, 1f);
			km.dustbin.GetComponent<BoxCollider>().center = new Vector3(0f, 20f, 0f);
			// Plates (pork chop, corn, zucchini, bread) and side trays (mashed potato, hush puppies, bread, baked beans):
			// "Item" holds a layer for each ingredient, shown once it is on; a tray's "base" has its rim. A drop is
			// found under the held item, which is above the finger: the drop boxes (and the bin's) reach up.
			km.slab = BPlates(k, "Plate", 3, 300f, out km.slabLock);
			km.tray = BPlates(k, "Tray", 3, 300f, out km.trayLock);
			for (int i = 0; i < 3; i++)
			{
				BLayers(km.slab[i], 300f + 220f * i, new[] { "Bread", "PorkChop", "Zucchini", "Corn" }, 48, 41, 46, 44);
				BLayers(km.tray[i], 960f + 220f * i, new[] { "MashedPotato", "BakedBeans", "HushPuppies", "Bread" }, 42, 49, 43, 48);
				Wiring.Child(Wiring.Child(km.tray[i].gameObject, "base", typeof(SpriteRenderer)), "Rim", typeof(SpriteRenderer));
			}
			GameObject pans = Wiring.Child(k, "FryingPans");
			km.fryingPan = BPans(pans, 3);
			km.fryingPanLock = Enumerable.Range(0, 3).Select(i => Wiring.Child(pans, "FryingPanLock" + (i + 1))).ToArray();
			for (int i = 0; i < 3; i++)
			{
				km.fryingPan[i].position = km.fryingPan[i].GetChild(0).position = new Vector3(300f + 140f * i, 190f, 0f);
				km.fryingPan[i].GetChild(0).gameObject.AddComponent<IngredientDetails>().ID = 41;
			}
			// The counter: plate stack, pork chops and the sides, one object per upgrade level (each its ingredient).
			km.plateChunk = Chunks(k, "PlateChunk_", 1, 100f, 60f);
			km.porkChopChunk = Chunks(k, "PorkChopChunk_", 1, 240f, 60f);
			string[] sides = { "GrilledCorn_", "GrilledZucchini_", "Bread_", "MashedPotato_", "HushPuppies_", "BakedBeans_" };
			int[] sideIDs = { 44, 46, 48, 42, 43, 49 };
			IngredientChunk[][] sideChunks = sides.Select((n, i) => Chunks(k, n, 1, 380f + 140f * i, 60f)).ToArray();
			for (int i = 0; i < sides.Length; i++)
				foreach (IngredientChunk c in sideChunks[i]) c.obj[0].AddComponent<IngredientDetails>().ID = sideIDs[i];
			km.GrilledCornChunk = sideChunks[0];
			km.grilledZucchiniChunk = sideChunks[1];
			km.breadChunk = sideChunks[2];
			km.mashedPotatoChunk = sideChunks[3];
			km.hushPuppiesChunk = sideChunks[4];
			km.bakedBeansChunk = sideChunks[5];
			// The merchandise on the counter, one object per upgrade level (the level's is shown and priced by
			// StartGameplay), each its product.
			km.cottonCandy = BLevels(k, "CottonCandy", 243, 1240f, out km.cottonCandyChunk);
			km.lollipop = BLevels(k, "Lollipop", 241, 1380f, out km.lollipopChunk);
			km.mugs = BLevels(k, "Mug", 242, 1520f, out km.mugsChunk);
			km.caps = BLevels(k, "Cap", 244, 1660f, out km.capsChunk);
			// The key lime pie tray is the dessert's own object (SpecialItem2): its children are the pieces.
			SpecialItem2 pies = Wiring.Get<SpecialItem2>();
			pies.transform.position = new Vector3(1800f, 60f, 0f);
			km.KeyLimePieTray = pies.gameObject.AddComponent<BoxCollider>();
			km.KeyLimePieTray.size = new Vector3(120f, 120f, 1f);
			// The pieces, each a key lime pie at its first price.
			foreach (ProductDetails pie in Enumerable.Range(0, 6).Select(i => Wiring.Child(pies.gameObject, "KeyLimePie" + i, typeof(SpriteRenderer), typeof(ProductDetails)).GetComponent<ProductDetails>()))
			{
				pie.ID = 240;
				pie.price = 7;
			}
			pies.shadowObj = Enumerable.Range(0, 6).Select(i => Wiring.Child(k, "KeyLimePieShadow" + i)).ToArray();
			km.refillSpecialItem = BRefill(k, "KeyLimePieRefillButton", pies.transform);
			// The piece taken is None in the scene (InspectorNone clears it); set, it gets no placeholder among the pies.
			pies.selectedPeace = pies.transform;
			// The pie's order bubble, offered to a customer once served (the levels' orders do not name it).
			GameObject pieBubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "240", typeof(SpriteRenderer), typeof(ProductDetails));
			pieBubble.GetComponent<ProductDetails>().ID = 240;
			ch.item = ch.item.Concat(new[] { pieBubble }).ToArray();
			km.mainPlate = Wiring.Child(k, "MainPlate");
			Wiring.Child(km.mainPlate, "Plates", typeof(SpriteRenderer));
			// The mac and cheese oven (grills by capacity) and its plates, root beer put on them; the corn dog fryer and
			// its plates, zucchini put on them. Each is a PotatoWedgesManager, tapped by its raw dish.
			km.macNCheeseOven = Wiring.Child(k, "MacNCheeseOven");
			for (int i = 0; i < 3; i++) Wiring.Child(km.macNCheeseOven, "Greel_" + i).SetActive(false);
			km.macNCheeseOven.SetActive(false);
			km.macCheesePlate = BSidePlates(k, "MacCheesePlate", 1560f, 320f, 45);
			km.MacNCheeseManager = BOven(k, "MacNCheesePlate", "MacNCheese_Raw", 760f, km.macCheesePlate);
			km.cornDogFryer = Wiring.Child(k, "CornDogFryer");
			km.cornDogFryerIdle = Enumerable.Range(0, 3).Select(i => Wiring.Child(km.cornDogFryer, "Idle" + i)).ToArray();
			km.cornDogFryer.SetActive(false);
			km.cornDogPlate = BSidePlates(k, "CornDogPlate", 1560f, 190f, 46);
			km.cornDogManager = BOven(k, "CornDogPlate", "CornDog_Raw", 900f, km.cornDogPlate);
			BDrinks(3, 1100f, 190f);
			Wiring.Get<BeverageManager>().colaDispencer.ToList().ForEach(c => c.transform.parent.position = c.transform.position = new Vector3(1100f + 140f * c.ID, 190f, 0f));
			BSprites(6, km);
		}

		/// A plate's or tray's ingredient layers under its "Item" (inactive until the ingredient is put on), and its
		/// drop box reaching up over the held item.
		static void BLayers(Transform plate, float x, string[] names, params int[] ids)
		{
			plate.position = new Vector3(x, 300f, 0f);
			plate.GetComponent<BoxCollider>().size = new Vector3(200f, 150f, 1f);
			plate.GetComponent<BoxCollider>().center = new Vector3(0f, 25f, 0f);
			for (int i = 0; i < names.Length; i++)
			{
				GameObject layer = Wiring.Child(plate.GetChild(0).gameObject, names[i], typeof(SpriteRenderer), typeof(IngredientDetails));
				layer.GetComponent<IngredientDetails>().ID = ids[i];
				layer.SetActive(false);
			}
		}

		/// One object per upgrade level at the same spot, each the product (priced by StartGameplay), hidden until its
		/// level shows it; each level is its own chunk.
		static GameObject[] BLevels(GameObject k, string name, int id, float x, out IngredientChunk[] chunks)
		{
			GameObject[] levels = Enumerable.Range(0, 4).Select(l => CityScene.Tappable(k, name + l, x, 60f, typeof(ProductDetails))).ToArray();
			foreach (GameObject go in levels)
			{
				go.GetComponent<ProductDetails>().ID = id;
				go.SetActive(false);
			}
			chunks = levels.Select(go => new IngredientChunk { obj = new[] { go } }).ToArray();
			return levels;
		}

		/// The oven's or fryer's plates, each under a holder of its own (the plate's PlateDetails), child 0 the side put
		/// on it (root beer 45, zucchini 46); all hidden until the appliance is unlocked.
		static Transform[] BSidePlates(GameObject k, string name, float x, float y, int side)
		{
			return Enumerable.Range(0, 3).Select(i =>
			{
				GameObject holder = Wiring.Child(k, name + "Holder" + i, typeof(SpriteRenderer), typeof(PlateDetails));
				holder.GetComponent<PlateDetails>().ID = 10 + i;
				GameObject plate = CityScene.Tappable(holder, name + i, x + 140f * i, y, typeof(ProductManager));
				plate.GetComponent<BoxCollider>().size = new Vector3(120f, 150f, 1f);
				plate.GetComponent<BoxCollider>().center = new Vector3(0f, 25f, 0f);
				Wiring.Child(plate, "Side", typeof(SpriteRenderer), typeof(IngredientDetails)).GetComponent<IngredientDetails>().ID = side;
				holder.SetActive(false);
				return plate.transform;
			}).ToArray();
		}

		/// The mac and cheese oven's or the corn dog fryer's PotatoWedgesManager (named as its Start tells them apart):
		/// the raw dish tapped to start it, the plates it fills, the dishes cooking.
		static PotatoWedgesManager BOven(GameObject k, string name, string raw, float x, Transform[] plates)
		{
			PotatoWedgesManager pw = Wiring.Child(k, name, typeof(PotatoWedgesManager)).GetComponent<PotatoWedgesManager>();
			pw.raw = new[] { CityScene.Tappable(pw.gameObject, raw, x, 190f).GetComponent<SpriteRenderer>() };
			pw.potatoWedges = plates.Select(t => t.gameObject).ToArray();
			pw.rawAppetizer = Enumerable.Range(0, 3).Select(i => Wiring.Child(pw.gameObject, "Cooking" + i)).ToArray();
			foreach (GameObject cooking in pw.rawAppetizer) cooking.SetActive(false);
			CityScene.Tables(pw, 8);
			return pw;
		}

		/// City 8 (cityID 7): eggs, bacon and sausages fried in pans (four-wide blocks) and put on plates with the sides
		/// (fried tomatoes, toast, baked beans), the food warmer's slots, orange juice machines, the pancake maker
		/// (PotatoWedgesManager), the danish pastry tray, the bin. The rows from the bottom: the counter (plate stack,
		/// ingredients, batter, juice machines, pastry tray), the pans, then the plates, the warmer and the pancakes.
		static partial void Breakfast(GameObject k, GameObject level, CustomerHandler ch)
		{
			BreakfastKitchenManager km = k.GetComponent<BreakfastKitchenManager>();
			BCommon(k, ch, out km.inputType, out km.resultScreen, out km.scaleCustomers, out km.deliveryItemOrignalScale, out km.dustbin);
			km.dustbin.transform.position = new Vector3(1850f, 490f, 0f);
			km.dustbin.GetComponent<BoxCollider>().size = new Vector3(120f, 160f, 1f);
			km.dustbin.GetComponent<BoxCollider>().center = new Vector3(0f, 20f, 0f);
			// Plates: "Item" holds a layer for each ingredient, shown once it is on. A drop is found under the held
			// item, which is above the finger: the drop boxes (and the bin's) reach up.
			km.slab = BPlates(k, "Plate", 3, 300f, out km.slabLock);
			for (int i = 0; i < 3; i++)
				BLayers(km.slab[i], 300f + 220f * i, new[] { "Egg", "FriedTomatoes", "Toast", "Bacon", "Sausage", "BakedBeans" }, 51, 52, 53, 54, 55, 56);
			// Pans 0-3 eggs, 4-7 bacon, 8-11 sausages (their dish is that ingredient); each sprite block follows the same
			// four-wide layout.
			GameObject pans = Wiring.Child(k, "FryingPans");
			km.fryingPanParentObj = pans.transform;
			km.fryingPan = BPans(pans, 12);
			for (int i = 0; i < 12; i++)
			{
				km.fryingPan[i].position = km.fryingPan[i].GetChild(0).position = new Vector3(300f + 130f * i, 190f, 0f);
				km.fryingPan[i].GetChild(0).gameObject.AddComponent<IngredientDetails>().ID = i < 4 ? 51 : (i < 8 ? 54 : 55);
			}
			km.fryingPanSprites = new Sprite[12];
			km.fryingPanSpritesName = Enumerable.Range(0, 12).Select(i => "BreakfastPan" + i).ToArray();
			Transform[] cooker = BCooker(k, out km.autoCooker, 300f, 190f, new[] { "EggCooked", "BaconCooked", "SausageCooked" }, 51, 54, 55);
			Wiring.Get<AutoCookerManager>().autoCookerPanBreakfaast = new AutoCookerPanBreakfast { eggPan = cooker[0], baconPan = cooker[1], sausagePan = cooker[2] };
			// The counter: plate stack, eggs, bacon, sausages and the sides, one object per upgrade level (a side is its
			// ingredient).
			km.plateChunk = Chunks(k, "PlateChunk_", 1, 100f, 60f);
			km.eggChunk = Chunks(k, "EggChunk_", 1, 240f, 60f);
			km.baconChunk = Chunks(k, "BaconChunk_", 1, 380f, 60f);
			km.sausageChunk = Chunks(k, "SausageChunk_", 1, 520f, 60f);
			km.friedTomatoesChunk = Chunks(k, "FriedTomatoes_", 1, 660f, 60f);
			km.toastChunk = Chunks(k, "Toast_", 1, 800f, 60f);
			km.bakedbeanChunk = Chunks(k, "BakedBeans_", 1, 940f, 60f);
			for (int l = 0; l < 4; l++)
			{
				km.friedTomatoesChunk[l].obj[0].AddComponent<IngredientDetails>().ID = 52;
				km.toastChunk[l].obj[0].AddComponent<IngredientDetails>().ID = 53;
				km.bakedbeanChunk[l].obj[0].AddComponent<IngredientDetails>().ID = 56;
			}
			// The food warmer's look shows its capacity; its slots each keep a fried egg, bacon or sausage (child 0).
			km.foodWarmerSpriteRendrer = Wiring.Child(k, "FoodWarmer", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			km.storage = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject st = CityScene.Tappable(k, "Storage" + (i + 1), 960f + 140f * i, 300f, typeof(StorageDetails));
				st.GetComponent<StorageDetails>().ID = i;
				st.GetComponent<BoxCollider>().size = new Vector3(120f, 150f, 1f);
				st.GetComponent<BoxCollider>().center = new Vector3(0f, 25f, 0f);
				CityScene.Tappable(st, "Cooked Ingredients", 960f + 140f * i, 300f, typeof(IngredientDetails)).SetActive(false);
				return st.transform;
			}).ToArray();
			// The pancake maker (PotatoWedgesManager): the batter of each level tapped starts it; the pancakes
			// ("Appetizer") come out onto its plates, all hidden until the pancake is unlocked.
			PotatoWedgesManager pw = Wiring.Get<PotatoWedgesManager>();
			km.appetizerRaw = Enumerable.Range(0, 8).Select(l => CityScene.Tappable(k, "Appetizer_Raw", 1080f, 60f)).ToArray();
			foreach (GameObject raw in km.appetizerRaw) raw.SetActive(false);
			pw.raw = km.appetizerRaw.Select(a => a.GetComponent<SpriteRenderer>()).ToArray();
			km.appetizerPlates = Enumerable.Range(0, 3).Select(i => Wiring.Child(pw.gameObject, "PancakePlate" + (i + 1), typeof(SpriteRenderer))).ToArray();
			pw.potatoWedges = km.appetizerPlates.Select((p, i) => CityScene.Tappable(p, "Appetizer" + i, 1400f + 140f * i, 300f, typeof(ProductDetails))).ToArray();
			foreach (GameObject go in pw.potatoWedges.Concat(km.appetizerPlates)) go.SetActive(false);
			BDrinks(3, 1220f, 60f);
			// The danish pastry tray is the dessert's own object (SpecialItem2): its children are the pastries, each a
			// danish pastry at its first price.
			SpecialItem2 pastries = Wiring.Get<SpecialItem2>();
			pastries.transform.position = new Vector3(1820f, 60f, 0f);
			km.danishPastryTray = pastries.gameObject.AddComponent<BoxCollider>();
			km.danishPastryTray.size = new Vector3(120f, 120f, 1f);
			foreach (ProductDetails pastry in Enumerable.Range(0, 6).Select(i => Wiring.Child(pastries.gameObject, "DanishPastry" + i, typeof(SpriteRenderer), typeof(ProductDetails)).GetComponent<ProductDetails>()))
			{
				pastry.ID = 271;
				pastry.price = 7;
			}
			pastries.shadowObj = Enumerable.Range(0, 6).Select(i => Wiring.Child(k, "DanishPastryShadow" + i)).ToArray();
			km.refillSpecialItem = BRefill(k, "DanishPastryRefillButton", pastries.transform);
			// The piece taken is None in the scene (InspectorNone clears it); set, it gets no placeholder among the pastries.
			pastries.selectedPeace = pastries.transform;
			// The pastry's order bubble, offered to a customer once served (the levels' orders do not name it).
			GameObject pastryBubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "271", typeof(SpriteRenderer), typeof(ProductDetails));
			pastryBubble.GetComponent<ProductDetails>().ID = 271;
			ch.item = ch.item.Concat(new[] { pastryBubble }).ToArray();
			BSprites(7, km);
		}

		// ---- shared by the three ----

		/// The fields every manager has: input style, result screen, customer scales, delivery scales and the bin.
		static void BCommon(GameObject k, CustomerHandler ch, out InputType input, out GameObject result, out ScaleCustomers[] scales,
			out float[] deliveryScales, out GameObject dustbin)
		{
			input = InputType.SelectAndPut;
			result = Wiring.Get<LevelResultState>().resultScreen;
			scales = ch.Customers.Select(t => new ScaleCustomers { customerobj = t, originalScaleX = 1f, originalScaleY = 1f }).ToArray();
			deliveryScales = new[] { 0.5f, 0.4f, 0.4f, 0.4f };
			dustbin = CityScene.Tappable(k, "DustBin", 1850f, 520f);
			Wiring.Child(dustbin, "open").SetActive(false);
			Wiring.Child(dustbin, "close");
		}

		/// Plates (slabs), hidden until the slab capacity shows them, each with its lock; child 0 "Item" holds the dish.
		static Transform[] BPlates(GameObject k, string name, int n, float y, out GameObject[] locks)
		{
			var plates = new Transform[n];
			locks = new GameObject[n];
			for (int i = 0; i < n; i++)
			{
				GameObject plate = CityScene.Tappable(k, name + (i + 1), 300f + 220f * i, y, typeof(PlateDetails));
				PlateDetails pd = plate.GetComponent<PlateDetails>();
				pd.ID = i;
				pd.isEmpty = true;
				pd.isUnlocked = true;
				Wiring.Child(plate, "Item", typeof(SpriteRenderer), typeof(ProductManager));
				plate.SetActive(false);
				plates[i] = plate.transform;
				locks[i] = Wiring.Child(k, name + "Lock" + (i + 1));
			}
			return plates;
		}

		/// Pans under their parent, hidden until the pan capacity shows them; child 0 is the dish cooking in it.
		static Transform[] BPans(GameObject parent, int n)
		{
			var pans = new Transform[n];
			for (int i = 0; i < n; i++)
			{
				GameObject pan = Wiring.Child(parent, "FryingPan" + (i + 1), typeof(SpriteRenderer), typeof(FryingPanDetails));
				pan.transform.position = new Vector3(300f + 130f * i, 520f, 0f);
				CityScene.Tappable(pan, "Dish", 300f + 130f * i, 520f).SetActive(false);
				pan.GetComponent<FryingPanDetails>().enabled = false;
				pan.SetActive(false);
				pans[i] = pan.transform;
			}
			return pans;
		}

		/// The auto cooker bought on the upgrade screen (the AutoCookerManager's object, hidden until the manager shows it
		/// in place of the pans): a pan a dish, its dish (child 0, shown when cooked) named and numbered as a pan's cooked
		/// dish. The touch code takes a dish not from a FryingPanDetails pan as from a food warmer slot, whose collider
		/// (here the pan's, off) it turns back on.
		static Transform[] BCooker(GameObject k, out GameObject autoCooker, float x, float y, string[] dishes, params int[] ids)
		{
			autoCooker = Wiring.Get<AutoCookerManager>().gameObject;
			autoCooker.name = "AutoCooker";
			autoCooker.transform.SetParent(k.transform, false);
			GameObject cooker = autoCooker;
			return dishes.Select((d, i) =>
			{
				GameObject pan = Wiring.Child(cooker, d + "Pan", typeof(SpriteRenderer), typeof(BoxCollider));
				pan.transform.position = new Vector3(x + 150f * i, y, 0f);
				pan.GetComponent<BoxCollider>().enabled = false;
				CityScene.Tappable(pan, d, x + 150f * i, y, typeof(IngredientDetails)).GetComponent<IngredientDetails>().ID = ids[i];
				return pan.transform;
			}).ToArray();
		}

		/// The dessert's refill button, on its tray and in front of it (taps find it first), hidden until the kitchen shows
		/// it as the stock runs out; the touch code knows it by this name or as the manager's field. It is InGameState's
		/// refillSpecialItem2 too (as pasta's and pizza's), the button the refill hides and EnableRefillPlusButton shows.
		static GameObject BRefill(GameObject k, string name, Transform tray)
		{
			GameObject button = CityScene.Tappable(k, name, tray.position.x, tray.position.y);
			button.transform.position = new Vector3(tray.position.x, tray.position.y, -1f);
			button.SetActive(false);
			Wiring.Get<InGameState>().refillSpecialItem2 = button;
			return button;
		}

		/// The drink machines (BeverageManager): each cup "Main Beverage" under its machine (child 1 the drop, child 2
		/// the tray), the machine hidden until the drink capacity shows it.
		static void BDrinks(int n, float x, float y)
		{
			BeverageManager bm = Wiring.Get<BeverageManager>();
			var cups = new GameObject[n];
			var machines = new GameObject[n];
			for (int i = 0; i < n; i++)
			{
				machines[i] = Wiring.Child(bm.gameObject, "DrinkMachine" + (i + 1), typeof(DispenserDetails));
				machines[i].GetComponent<DispenserDetails>().ID = i;
				machines[i].transform.position = new Vector3(x + 200f * i, y, 0f);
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
			// The drop's spot per upgrade level; the Asian tea pots (lifted to pour, their flame and steam) by each machine.
			bm.colaDropPos = new Vector3[4];
			bm.teaPotParents = machines.Select(m => Wiring.Child(m, "TeaPot")).ToArray();
			bm.teaPotFlames = machines.Select(m => Wiring.Child(m, "Flame", typeof(ParticleSystem)).GetComponent<ParticleSystem>()).ToArray();
			bm.teaPotSteamParticle = machines.Select(m => Wiring.Child(m, "PotSteam", typeof(ParticleSystem)).GetComponent<ParticleSystem>()).ToArray();
			bm.colaSprites = Enumerable.Range(0, 4).Select(l => new ColaSprites { sprites = new Sprite[2], spriteName = new string[] { "Cup" + l + "_0", "Cup" + l + "_1" } }).ToArray();
		}

		/// The city's sprite atlas (the downloaded bundle, Game.spriteDict[city]) holds a sprite under every name the
		/// level screen looks up: the manager's static and instance *Name fields (names given where the scene left
		/// them blank) and the sprite names in the rows of the drink, appetizer and dessert tables.
		static void BSprites(int city, Component manager)
		{
			var names = new HashSet<string>();
			Type type = manager.GetType();
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance).Where(x => x.Name.ToLowerInvariant().Contains("name")))
			{
				object owner = f.IsStatic ? null : manager;
				if (f.FieldType == typeof(string) && f.GetValue(owner) == null) f.SetValue(owner, type.Name + "." + f.Name);
				else if (f.FieldType == typeof(string[]) && (f.GetValue(owner) == null || ((string[])f.GetValue(owner)).All(s => string.IsNullOrEmpty(s))))
				{
					int n = f.GetValue(owner) == null ? 8 : ((string[])f.GetValue(owner)).Length;
					f.SetValue(owner, Enumerable.Range(0, n).Select(i => type.Name + "." + f.Name + i).ToArray());
				}
			}
			foreach (object root in new object[] { manager, Wiring.Get<BeverageManager>(), Wiring.Get<PotatoWedgesManager>(), Wiring.Get<SpecialItem2>() })
				BNames(root, names, 0);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Static).Where(x => x.Name.ToLowerInvariant().Contains("name")))
			{
				object v = f.GetValue(null);
				if (v is string || v is string[]) names.UnionWith((v as string[] ?? new[] { (string)v }).Where(s => s != null));
			}
			// The city's prefabs whose SpriteBundle parts Game.ChangeSprite repaints (none here), one slot a city.
			Game game = Wiring.Get<Game>();
			if (game != null && (game.exteriorPrefab == null || game.exteriorPrefab.Length == 0)) game.exteriorPrefab = new GameObject[24];
			if (game != null && (game.gameplayPrefab == null || game.gameplayPrefab.Length == 0)) game.gameplayPrefab = new GameObject[24];
			if (Game.spriteDict[city] == null) Game.spriteDict[city] = new Dictionary<string, Sprite>();
			foreach (string name in names)
				if (!Game.spriteDict[city].ContainsKey(name)) Game.spriteDict[city].Add(name, (Sprite)Wiring.Placeholder(typeof(Sprite), name, null, false));
		}

		/// The strings in *name* fields of a script or table row (and its rows), a few levels deep.
		static void BNames(object o, HashSet<string> names, int depth)
		{
			if (o == null || depth > 3) return;
			if (o is Array) { foreach (object e in (Array)o) BNames(e, names, depth + 1); return; }
			Type t = o.GetType();
			if (t.IsPrimitive || o is string || o is UnityEngine.Object && !(o is MonoBehaviour)) return;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object v = f.GetValue(o);
				// A row's sprite name the scene left blank gets one of its own.
				if (f.FieldType == typeof(string) && v == null && f.Name.ToLowerInvariant().Contains("name") && !(o is MonoBehaviour))
					f.SetValue(o, v = t.Name + "." + f.Name + names.Count);
				if (f.Name.ToLowerInvariant().Contains("name") && (v is string || v is string[]))
					names.UnionWith((v as string[] ?? new[] { (string)v }).Where(s => s != null));
				else if (f.FieldType.IsArray || f.FieldType.IsClass && (f.FieldType.Attributes & TypeAttributes.Serializable) != 0
					&& !typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) && f.FieldType != typeof(string))
					BNames(v, names, depth + 1);
			}
		}
	}
}
