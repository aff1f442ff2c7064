// The kitchens of Waffle Street (Global.cityID 8), the ice cream city (9) and the bubble tea city (10), laid out as
// CityScene.Pasta does the first city's: the objects each manager's code finds by inspector field, name, path or
// child index, with a box collider on what the player taps.
using System;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class CityKitchens
	{
		/// City 9 (cityID 8): waffles from the waffle maker put on plates with syrups and fruit; the shakes on the
		/// counter and the red velvet hot chocolate machines (BeverageManager); the cupcake (SpecialItem2), the bin.
		static partial void Waffle(GameObject k, GameObject level, CustomerHandler ch)
		{
			WaffleKitchenManager km = k.GetComponent<WaffleKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = ScalesC(ch);
			km.deliveryItemOrignalScale = new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
			km.dustbin = BinC(k, 1850f, 520f);
			km.dustbin.GetComponent<BoxCollider>().size = new Vector3(120f, 200f, 1f);
			km.dustbin.GetComponent<BoxCollider>().center = new Vector3(0f, 40f, 0f);

			// Plates (up to 3 by the plate appliance's capacity), child 0 "Item" the dish; the waffle slab where a
			// waffle is dressed; the plate stack a plate is taken from (PlateChunk_<level>).
			km.slab = PlatesC(k, 3, 300f, out km.slabLock);
			km.WaffleSlab = CityScene.Tappable(k, "WaffleSlab", 1000f, 520f, typeof(ProductManager));
			foreach (Transform t in km.slab.Select(p => p.GetChild(0)).Concat(new[] { km.WaffleSlab.transform }))
				WaffleStackC(t.gameObject);
			// Drop targets: what is carried is held offsetY (7% of the screen) above the pointer.
			foreach (Transform t in km.slab.Concat(new[] { km.WaffleSlab.transform }))
				t.GetComponent<BoxCollider>().size = new Vector3(180f, 240f, 1f);
			km.plateChunk = ChunksC(k, "PlateChunk_", 100f, 300f);
			// The waffle maker (appliance 1: up to 3 waffles a batch), its cooked waffles stacked as Waffle_0.. (the
			// top one tappable).
			WaffleMaker wm = CityScene.Tappable(k, "WaffleMaker", 600f, 160f, typeof(WaffleMaker)).GetComponent<WaffleMaker>();
			CityScene.Tables(wm, 8);
			wm.wafflemachineBase = Wiring.Child(wm.gameObject, "Base", typeof(SpriteRenderer));
			wm.wafflemachineOpenClose = Wiring.Child(wm.gameObject, "Lid", typeof(SpriteRenderer));
			wm.waffleStack = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject w = CityScene.Tappable(wm.gameObject, "Waffle_" + i, 600f, 300f + 20f * i, typeof(IngredientDetails));
				w.SetActive(false);
				return w;
			}).ToArray();

			// The syrup bottles and the fruit (one per upgrade level, named prefix+level): the tapped bottle is also what
			// the kitchen copies to drag (its IngredientDetails id goes on the slab or the plate).
			km.chocolateSyrupChunk = PickC(k, "ChocolateSyrup_", 58, 800f, 160f, out km.chocolateSyrup);
			km.strawberrySyrupChunk = PickC(k, "StrawberrySyrup_", 62, 920f, 160f, out km.strawberrySyrup);
			km.mappleSyrupChunk = PickC(k, "MapleSyrup_", 63, 1040f, 160f, out km.mappleSyrup);
			km.blueberrySyrupChunk = PickC(k, "BlueberrySyrup_", 65, 1160f, 160f, out km.blueberrySyrup);
			km.bananaChunk = PickC(k, "Banana_", 59, 1280f, 160f, out km.banana);
			km.strawberryChunk = PickC(k, "StrawBerry_", 60, 1400f, 160f, out km.strawberry);
			km.blackberryChunk = PickC(k, "Blackberry_", 61, 1520f, 160f, out km.blackberry);
			km.icecreamChunk = PickC(k, "IceCream_", 64, 100f, 160f, out km.icecream);

			// The shakes on the counter, one glass per upgrade level (productUpgrade[1] and [2] pick the level),
			// served as they are (ProductDetails 369 vanilla, 370 chocolate).
			km.vanilaMilkShake = GlassesC(k, "VanilaMilkShake_", 369, Products.waffletValinal_MilkShakeXP, 1300f, 300f);
			km.chocolateMilkShake = GlassesC(k, "ChocolateMilkShake_", 370, Products.waffletChocolate_MilkShakeXP, 1450f, 300f);

			// The dome plates (appliance 4, up to 3), shown once unlocked: each Storage<i> holds a dressed waffle under
			// child 0 and the waffle look as child 2; the release check reads every one's collider.
			km.StorageItems = new GameObject[3];
			km.StorageCookedingridients = new GameObject[3];
			km.storageContainerBase = new GameObject[3];
			km.storageContainerTop = new GameObject[3];
			km.StorageLock = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject st = km.StorageItems[i] = CityScene.Tappable(k, "Storage" + (i + 1), 1300f + 150f * i, 700f, typeof(StorageDetails));
				st.GetComponent<StorageDetails>().ID = i;
				km.StorageCookedingridients[i] = Wiring.Child(st, "Cooked Ingredients", typeof(SpriteRenderer), typeof(ProductManager));
				Wiring.Child(st, "Lid", typeof(SpriteRenderer));
				Wiring.Child(st, "Waffle", typeof(SpriteRenderer)).SetActive(false);
				st.SetActive(false);
				km.storageContainerBase[i] = Wiring.Child(k, "DomeBase" + (i + 1), typeof(SpriteRenderer));
				km.storageContainerTop[i] = Wiring.Child(k, "DomeTop" + (i + 1), typeof(SpriteRenderer));
				km.storageContainerBase[i].SetActive(false);
				km.storageContainerTop[i].SetActive(false);
				km.StorageLock[i] = Wiring.Child(k, "DomeLock" + (i + 1));
			}

			// The red velvet hot chocolate machines (appliance 0: up to 3).
			Drinks(3, 1300f, 520f);
			// The cupcakes (product 371) and their refill button, shown once none is left.
			DessertC(k, ch, 371, 3, 1700f, 160f);
			km.refillSpecialItem = CityScene.Tappable(k, "CupCakeRefillButton", 1700f, 40f);
			km.refillSpecialItem.SetActive(false);
			Wiring.Get<InGameState>().refillSpecialItem2 = km.refillSpecialItem;
			RestC(km);
			// The level's sprites (AssignSprites): the kitchen's, the waffle maker's and the two shadows (not in *Name
			// fields); its tables are walked by the red velvet glasses', one a level as the names.
			km.redVelvetChocolateDeliverySprite = new Sprite[4];
			BSprites(8, km);
			BSprites(8, wm);
			foreach (string name in new[] { WaffleKitchenManager.galassShade, WaffleKitchenManager.cupcakeShadow })
				Game.spriteDict[8][name] = (Sprite)Wiring.Placeholder(typeof(Sprite), name, null, false);
		}

		/// City 11 (cityID 10): bubble teas shaken from a flavour juice (JuiceMaker), boba and toppings in a glass on
		/// the table tops; the pretzel oven, balloons, cups, lollipops, popcorn; the fortune cookies (SpecialItem2), the bin.
		static partial void BubbleTea(GameObject k, GameObject level, CustomerHandler ch)
		{
			BubbleTeaKitchenManager km = k.GetComponent<BubbleTeaKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = ScalesC(ch);
			km.deliveryItemOrignalScale = new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
			km.dustbin = BinC(k, 1850f, 520f);
			km.dustbin.GetComponent<BoxCollider>().size = new Vector3(120f, 200f, 1f);
			km.dustbin.GetComponent<BoxCollider>().center = new Vector3(0f, 40f, 0f);

			// The six flavour juice makers, slot i as StartBlender takes it (blackberry-blueberry 82, coconut-vanilla 79,
			// strawberry-raspberry 83, taro-lavender 78, lime-matcha 77, mango-passion fruit 80): each maker (JuiceDetails)
			// holds its juice, tapped once ready and dragged onto a glass, its empty look and the fruit flying in; the
			// flavour pickers (one per upgrade level, named flavour_level) start a maker.
			string[] flavours = { "Blueberry_Blackberry", "Coconut_Vanila", "Strawberry_Raspberry", "Taro_Lavender", "Lime_Matcha", "Mango_PassionFruit" };
			string[] juices = { "Blueberry_blackberry_Juice", "Coconut_Vanila_Juice", "Strawberry_Raspberry_Juice", "Taro_Lavender_Juice", "Lime_Matcha_Juice", "Mango_PassionFruit_Juice" };
			int[] ids = { 82, 79, 83, 78, 77, 80 };
			JuiceMaker jm = Wiring.NewObject("JuiceMaker", typeof(JuiceMaker)).GetComponent<JuiceMaker>();
			jm.isjuiceMakersReady = Enumerable.Repeat(true, 6).ToArray();
			jm.juiceMakers = Enumerable.Range(0, 6).Select(i =>
			{
				GameObject maker = Wiring.Child(jm.gameObject, "JuiceMaker" + i, typeof(SpriteRenderer), typeof(JuiceDetails));
				maker.GetComponent<JuiceDetails>().ID = i;
				maker.transform.position = new Vector3(300f + 160f * i, 160f, 0f);
				GameObject juice = CityScene.Tappable(maker, juices[i], 300f + 160f * i, 160f, typeof(IngredientDetails));
				juice.GetComponent<IngredientDetails>().ID = ids[i];
				Wiring.Child(juice, "Liquid", typeof(SpriteRenderer));
				juice.SetActive(false);
				return new JuiceMakers { juiceMaker = maker, juiceMakerJuice = juice,
					juiceMakerJuiceEmpty = Wiring.Child(maker, "Empty", typeof(SpriteRenderer)), paritcledrag = Wiring.Child(maker, "Drag") };
			}).ToArray();
			CityScene.Tables(jm, 8);
			km.blueberry_BlackberryChunk = CityScene.Levels(k, flavours[0] + "_", ids[0], 300f, 300f);
			km.coconut_VanilaChunk = CityScene.Levels(k, flavours[1] + "_", ids[1], 460f, 300f);
			km.strawberry_RaspberryChunk = CityScene.Levels(k, flavours[2] + "_", ids[2], 620f, 300f);
			km.taro_LavenderChunk = CityScene.Levels(k, flavours[3] + "_", ids[3], 780f, 300f);
			km.lime_MatchaChunk = CityScene.Levels(k, flavours[4] + "_", ids[4], 940f, 300f);
			km.mango_PassionFruitChunk = CityScene.Levels(k, flavours[5] + "_", ids[5], 1100f, 300f);

			// The boba steamer, held down to cook: its three boba portions (id 84) "Boba_1".. dragged onto a glass (below
			// the steamer, clear of the customers at the counter), its five lights, steam and off switch.
			BobaSteamer bs = CityScene.Tappable(k, "BobaSteamer", 1300f, 480f, typeof(BobaSteamer)).GetComponent<BobaSteamer>();
			bs.boba = Enumerable.Range(1, 3).Select(i =>
			{
				GameObject b = CityScene.Tappable(bs.gameObject, "Boba_" + i, 1170f + 130f * i, 330f, typeof(IngredientDetails));
				b.GetComponent<IngredientDetails>().ID = 84;
				b.SetActive(false);
				return b;
			}).ToArray();
			bs.greenlight = Enumerable.Range(0, 5).Select(i => Wiring.Child(bs.gameObject, "Light" + i)).ToArray();
			bs.bobasteamparticle = Wiring.Child(bs.gameObject, "Steam", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			bs.bobaSteamerSwitchOFF = Wiring.Child(bs.gameObject, "SwitchOff");
			CityScene.Tables(bs, 8);
			// The whipped cream (id 76), one per upgrade level: obj[0] the tub tapped, obj[1] the spoonful dragged; the
			// spoon left in the tub.
			km.whippedCreameChunk = Enumerable.Range(0, 4).Select(l =>
			{
				GameObject tub = CityScene.Tappable(k, "WhippedCream_" + l, 1000f, 480f);
				GameObject spoon = Wiring.Child(tub, "WhippedCream_Spoon", typeof(SpriteRenderer), typeof(IngredientDetails));
				spoon.GetComponent<IngredientDetails>().ID = 76;
				tub.SetActive(false);
				return new IngredientChunk { obj = new[] { tub, spoon } };
			}).ToArray();
			km.whipperedcreamSpoonOnIcecream = Wiring.Child(k, "Spoon");
			// The glasses on the table tops (up to 3), child 0 "Item" the tea being made; the glass stack (one per
			// upgrade level) a glass is taken from.
			GameObject[] locks;
			km.glass = PlatesC(k, 3, 480f, out locks);
			for (int i = 0; i < 3; i++)
			{
				km.glass[i].name = "Glass_" + (i + 1);
				km.glass[i].gameObject.SetActive(true);
				// Drop target: what is carried is held offsetY (7% of the screen) above the pointer.
				km.glass[i].GetComponent<BoxCollider>().size = new Vector3(180f, 240f, 1f);
			}
			km.tableTopLockobj = locks;
			km.glassChunk = ChunksC(k, "GlassChunk_", 100f, 480f);
			// The fruit garnish (id 81), one per upgrade level: obj[0] tapped, obj[1] the piece dragged onto a glass.
			km.fruit_GarnishChunk = PairsC(k, "Fruit_Garnish_", "Piece", typeof(IngredientDetails), 81, 1150f, 480f);
			// The side products on the counter, one per upgrade level: obj[0] tapped, obj[1] copied and served as it is.
			km.baloonChunk = PairsC(k, "Baloon_", "Pick", typeof(ProductDetails), 524, 300f, 40f);
			km.cupChunk = PairsC(k, "Cup_", "Pick", typeof(ProductDetails), 525, 460f, 40f);
			km.lolipopChunk = PairsC(k, "Lolipop_", "Pick", typeof(ProductDetails), 526, 620f, 40f);
			km.popcornChunk = PairsC(k, "Popcorn_", "Pick", typeof(ProductDetails), 527, 780f, 40f);
			// The pretzel oven (appliance 4), shown from the pretzel's unlock: tapped to bake; a model per upgrade level
			// with its raw pretzel, the open and closed looks and the glow; its three pretzels, each tapped by its child 0
			// (the ProductDetails the oven fills with 528).
			km.pretzelOvenMaker = CityScene.Tappable(k, "Pretzel Oven Maker", 1000f, 40f, typeof(PretzelOvenMaker));
			PretzelOvenMaker oven = km.pretzelOvenMaker.GetComponent<PretzelOvenMaker>();
			oven.pretzelOvenMakerUpgrade = Enumerable.Range(0, 3).Select(l =>
			{
				GameObject model = Wiring.Child(km.pretzelOvenMaker, "Model" + l, typeof(SpriteRenderer));
				Wiring.Child(model, "Raw_Pretzel", typeof(SpriteRenderer));
				model.SetActive(false);
				return model;
			}).ToArray();
			oven.pretzelOvenOpen = Wiring.Child(km.pretzelOvenMaker, "Open", typeof(SpriteRenderer));
			oven.pretzelOvenClose = Wiring.Child(km.pretzelOvenMaker, "Close", typeof(SpriteRenderer));
			oven.ovenGlow = Wiring.Child(km.pretzelOvenMaker, "Glow", typeof(SpriteRenderer));
			oven.pretzel = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject p = Wiring.Child(km.pretzelOvenMaker, "Pretzel" + i, typeof(SpriteRenderer));
				CityScene.Tappable(p, "Pretzel_" + i, 1130f + 130f * i, 40f, typeof(ProductDetails));
				p.SetActive(false);
				return p;
			}).ToArray();
			CityScene.Tables(oven, 8);
			// The fortune cookies (product 530) and their refill button, shown once none is left.
			DessertC(k, ch, 530, 5, 1700f, 160f);
			km.refillSpecialItem = CityScene.Tappable(k, "FortuneCookiesRefillButton", 1700f, 40f);
			km.refillSpecialItem.SetActive(false);
			Wiring.Get<InGameState>().refillSpecialItem2 = km.refillSpecialItem;
			RestC(km);
			// The level's sprites (AssignSprites): the kitchen's, the juice makers', the boba steamer's and the oven's.
			BSprites(10, km);
			BSprites(10, jm);
			BSprites(10, bs);
			BSprites(10, oven);
		}

		/// City 10 (cityID 9): ice creams made in the slots of the ice cream maker (a cup from the stack or a candy floss
		/// cone from the CandyFlossMaker, a flavour poured by the slot's nozzle, a topping dragged on), kept in the
		/// fridge; smoothies from the dispensers (BeverageManager), cake pops (SpecialItem2), the bin.
		static partial void Icecream(GameObject k, GameObject level, CustomerHandler ch)
		{
			IcecreamKitchenManager km = k.GetComponent<IcecreamKitchenManager>();
			km.inputType = InputType.SelectAndPut;
			km.resultScreen = Wiring.Get<LevelResultState>().resultScreen;
			km.scaleCustomers = ScalesC(ch);
			km.deliveryItemOrignalScale = new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
			// Rows clear of the bill coins (y 420-540) and the customers: the stack, toppings, candy floss and cake pops
			// at the bottom, the buttons and dispensers above, then the maker's and fridge's slots and the smoothie cups.
			km.dustbin = BinC(k, 80f, 250f);
			// Drop target: what is carried is held offsetY (7% of the screen) above the pointer.
			km.dustbin.GetComponent<BoxCollider>().size = new Vector3(140f, 220f, 1f);
			CityScene.Size(km, "icecreamAudio", 1);

			// The maker's four slots (lavender, raspberry, caramel, matcha), each with its ice cream "Item" and its button.
			km.icecreamMaker = Wiring.Child(k, "IcecreamMaker", typeof(SpriteRenderer)).GetComponent<SpriteRenderer>();
			km.icecreamSlot = Enumerable.Range(0, 4).Select(i => IcecreamSlotC(km.icecreamMaker.gameObject, "IcecreamSlot_" + i, i, 250f + 180f * i, 330f)).ToArray();
			km.icecreamMakerButton = Enumerable.Range(0, 4).Select(i => CityScene.Tappable(km.icecreamMaker.gameObject, "IcecreamMakerButton_" + i, 250f + 180f * i, 170f)).ToArray();
			km.ingredientlockobj = Enumerable.Range(0, 10).Select(i => Wiring.Child(k, "IngredientLock" + i)).ToArray();
			km.cupStack = CityScene.Tappable(k, "CupStack", 80f, 50f);
			// The toppings by upgrade level, each with its ingredient id.
			km.sourPatchChunk = CityScene.Levels(k, "SourPatch_", 68, 250f, 50f);
			km.toffeePopcornChunk = CityScene.Levels(k, "ToffeePopcorn_", 70, 410f, 50f);
			km.waferCigarChunk = CityScene.Levels(k, "WaferCigar_", 72, 570f, 50f);
			km.chocolateCandyChunk = CityScene.Levels(k, "ChocolateCandy_", 74, 730f, 50f);
			km.crystalizedFlowerChunk = CityScene.Levels(k, "CrystalizedFlower_", 75, 890f, 50f);
			// The fridge's slots.
			km.fridge = Wiring.Child(k, "Fridge", typeof(SpriteRenderer));
			km.fridgeSlot = Enumerable.Range(0, 3).Select(i => IcecreamSlotC(km.fridge, "FridgeSlot_" + i, i, 1500f + 180f * i, 330f)).ToArray();

			// The candy floss maker, tapped to start a batch: its cones (ingredient 66) are tapped by their child 0.
			CandyFlossMaker cfm = CityScene.Tappable(k, "CandyFlossMaker", 1000f, 50f, typeof(CandyFlossMaker), typeof(Animator)).GetComponent<CandyFlossMaker>();
			CityScene.Tables(cfm, 8);
			cfm.candyFlossMakerBase = Wiring.Child(cfm.gameObject, "Base", typeof(SpriteRenderer));
			cfm.candyFlossConeparent = Wiring.Child(k, "CandyFlossCones");
			cfm.candyFlossCone = Enumerable.Range(0, 3).Select(i =>
			{
				GameObject cone = Wiring.Child(cfm.candyFlossConeparent, "CandyFlossCone_" + i, typeof(SpriteRenderer), typeof(IngredientDetails));
				cone.transform.position = new Vector3(1130f + 130f * i, 50f, 0f);
				CityScene.Tappable(cone, "Cone_" + i, 1130f + 130f * i, 50f);
				cone.SetActive(false);
				return cone;
			}).ToArray();
			cfm.fryerParticle = Wiring.Child(cfm.gameObject, "Floss", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
			cfm.fryerParticle.gameObject.SetActive(false);

			// The smoothie dispensers (spearmint, rose, forest berry), tapped to start one: BeverageManager walks its
			// children as its dispensers, so nothing else stays under it. Each has its lights; its cup fills below it.
			Drinks(3, 1000f, 330f);
			BeverageManager bm = Wiring.Get<BeverageManager>();
			foreach (Transform t in bm.transform.Cast<Transform>().Where(t => t.GetComponent<DispenserDetails>() == null).ToList())
				t.SetParent(k.transform, false);
			bm.redLight = Wiring.Child(k, "SmoothieRedLight");
			bm.greenLight = Wiring.Child(k, "SmoothieGreenLight");
			for (int i = 0; i < 3; i++)
			{
				GameObject dispenser = bm.transform.GetChild(i).gameObject;
				dispenser.transform.position = new Vector3(1000f + 160f * i, 170f, 0f);
				dispenser.AddComponent<SpriteRenderer>();
				dispenser.AddComponent<BoxCollider>().size = new Vector3(120f, 120f, 1f);
				bm.colaTransform[i].position = new Vector3(1000f + 160f * i, 330f, 0f);
				bm.pos[i] = bm.colaTransform[i].localPosition;
				bm.redLightBakery[i] = Wiring.Child(dispenser, "RedLight");
				bm.greenLightBakery[i] = Wiring.Child(dispenser, "GreenLight");
			}
			// The cups' looks: spearmint's levels, then rose's (from 4), then forest berry's (from 8).
			bm.colaSprites = Enumerable.Range(0, 12).Select(l => new ColaSprites { sprites = new Sprite[2], spriteName = new[] { "Smoothie" + l + "_0", "Smoothie" + l + "_1" } }).ToArray();

			// The cake pop tray: its pieces are served as product 475 at the cake pop's price.
			SpecialItem2C(k, 1700f, 50f);
			ProductUpgrade cakePop = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3];
			foreach (SpriteRenderer piece in Wiring.Get<SpecialItem2>().specialItem2SpriteRenderer)
			{
				ProductDetails pd = piece.gameObject.AddComponent<ProductDetails>();
				pd.ID = 475;
				pd.price = cakePop.price[cakePop.upgradeLevel];
			}
			// Its order bubble, offered to a served customer (the levels' orders don't name it).
			GameObject bubble = Wiring.Child(ch.item[0].transform.parent.gameObject, "475", typeof(SpriteRenderer), typeof(ProductDetails));
			bubble.GetComponent<ProductDetails>().ID = 475;
			ch.item = ch.item.Concat(new[] { bubble }).ToArray();
			// The refill button shown once no cake pop is left (the kitchen's touch code reads none): a button that opens
			// the refill popup, as UpgradeMenuState's handler does for this city.
			km.refillSpecialItem = Wiring.Child(k, "CakePopRefillButton", typeof(UnityEngine.UI.Button));
			km.refillSpecialItem.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(Wiring.Get<UpgradeMenuState>().EnableRefillPopupForSpecialItem2);
			km.refillSpecialItem.SetActive(false);
			Wiring.Get<InGameState>().refillSpecialItem2 = km.refillSpecialItem;
			BSprites(9, km);
		}

		/// A slot an ice cream is made or kept on (PlateDetails, empty): child 0 "Item" is the ice cream, with a layer per
		/// ingredient (shown as it holds it), the cup and the overflow.
		static Transform IcecreamSlotC(GameObject parent, string name, int id, float x, float y)
		{
			GameObject slot = CityScene.Tappable(parent, name, x, y, typeof(PlateDetails));
			slot.GetComponent<PlateDetails>().ID = id;
			slot.GetComponent<PlateDetails>().isEmpty = true;
			slot.GetComponent<PlateDetails>().isUnlocked = true;
			// Drop target: what is carried is held offsetY (7% of the screen) above the pointer.
			slot.GetComponent<BoxCollider>().size = new Vector3(180f, 180f, 1f);
			GameObject item = Wiring.Child(slot, "Item", typeof(SpriteRenderer), typeof(ProductManager));
			string[] layers = { "Cone", "Lavender", "SourPatch", "Raspberry", "ToffeePopcorn", "Caramel", "WaferCigar", "Matcha", "ChocolateCandy", "CrystalizedFlower" };
			for (int i = 0; i < layers.Length; i++)
			{
				GameObject layer = Wiring.Child(item, layers[i], typeof(SpriteRenderer), typeof(IngredientDetails));
				layer.GetComponent<IngredientDetails>().ID = 66 + i;
				layer.SetActive(false);
			}
			Wiring.Child(item, "Cup", typeof(SpriteRenderer)).SetActive(false);
			Wiring.Child(item, "Overflow", typeof(SpriteRenderer)).SetActive(false);
			item.SetActive(false);
			return slot.transform;
		}

		/// The layers of a dressed waffle, by ingredient id (the kitchen shows a layer when its ingredient is on): the
		/// waffle, the syrups (each with its drizzle over the ice cream), the ice cream, the fruit.
		static void WaffleStackC(GameObject dish)
		{
			var layers = new[] { ("W", 57), ("Chs", 58), ("Ss", 62), ("Ms", 63), ("Bs", 65), ("I", 64), ("B", 59), ("Str", 60), ("Bb", 61) };
			foreach (var (name, id) in layers)
			{
				GameObject layer = Wiring.Child(dish, name, typeof(SpriteRenderer), typeof(IngredientDetails));
				layer.GetComponent<IngredientDetails>().ID = id;
				// A syrup's drizzle over the ice cream (UpdateWaffleSlabAccordingtoUpgrade reads child 0 of the layers it
				// takes for syrups by the Ingredients ids, so every layer has one).
				Wiring.Child(layer, "OnIcecream", typeof(SpriteRenderer)).SetActive(false);
				layer.SetActive(false);
			}
		}

		// ---- shared by the three kitchens ----

		static ScaleCustomers[] ScalesC(CustomerHandler ch)
		{
			return ch.Customers.Select(t => new ScaleCustomers { customerobj = t, originalScaleX = 1f, originalScaleY = 1f }).ToArray();
		}

		/// The bin, with its open and closed looks.
		static GameObject BinC(GameObject k, float x, float y)
		{
			GameObject bin = CityScene.Tappable(k, "DustBin", x, y);
			Wiring.Child(bin, "open").SetActive(false);
			Wiring.Child(bin, "close");
			return bin;
		}

		/// Plates "Plate1".. (PlateDetails) with child 0 "Item" (the dish); they show as the plate appliance unlocks them.
		static Transform[] PlatesC(GameObject k, int n, float y, out GameObject[] locks)
		{
			var plates = new Transform[n];
			locks = new GameObject[n];
			for (int i = 0; i < n; i++)
			{
				GameObject plate = CityScene.Tappable(k, "Plate" + (i + 1), 300f + 220f * i, y, typeof(PlateDetails));
				PlateDetails pd = plate.GetComponent<PlateDetails>();
				pd.ID = i;
				pd.isEmpty = true;
				pd.isUnlocked = true;
				Wiring.Child(plate, "Item", typeof(SpriteRenderer), typeof(ProductManager));
				plate.SetActive(false);
				plates[i] = plate.transform;
				locks[i] = Wiring.Child(k, "SlabLock" + (i + 1));
			}
			return plates;
		}

		/// One chunk per upgrade level (4), each one tappable object named prefix+level, shown by the kitchen.
		static IngredientChunk[] ChunksC(GameObject k, string prefix, float x, float y)
		{
			return Enumerable.Range(0, 4).Select(l =>
			{
				GameObject go = CityScene.Tappable(k, prefix + l, x, y);
				go.SetActive(false);
				return new IngredientChunk { obj = new[] { go } };
			}).ToArray();
		}

		/// An ingredient at each upgrade level (4): one tappable object named prefix+level with its IngredientDetails id,
		/// hidden until the kitchen shows the current level's.
		static PizzaJalapenoChunk[] PickC(GameObject k, string prefix, int id, float x, float y, out GameObject[] copies)
		{
			copies = Enumerable.Range(0, 4).Select(l =>
			{
				GameObject go = CityScene.Tappable(k, prefix + l, x, y, typeof(IngredientDetails));
				go.GetComponent<IngredientDetails>().ID = id;
				go.SetActive(false);
				return go;
			}).ToArray();
			return copies.Select(go => new PizzaJalapenoChunk { obj = new[] { go } }).ToArray();
		}

		/// A ready product on the counter, one per upgrade level (only the current level's shows).
		static GameObject[] GlassesC(GameObject k, string prefix, int id, int xp, float x, float y)
		{
			return Enumerable.Range(0, 4).Select(l =>
			{
				GameObject go = CityScene.Tappable(k, prefix + l, x, y, typeof(ProductDetails));
				go.GetComponent<ProductDetails>().ID = id;
				// The price set in the scene: the city's product of that id (the kitchen sets it again once unlocked).
				ProductUpgrade pu = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade.FirstOrDefault(p => p.productID == id);
				go.GetComponent<ProductDetails>().price = pu == null ? 0 : pu.price[Math.Min(l, pu.price.Length - 1)];
				go.GetComponent<ProductDetails>().XP = xp;
				go.SetActive(l == 0);
				return go;
			}).ToArray();
		}

		/// The dessert stand (SpecialItem2, tapped as "SpecialItem Parent"): 5 pieces, each with its shadow.
		static void SpecialItem2C(GameObject k, float x, float y)
		{
			SpecialItem2 si = Wiring.Get<SpecialItem2>();
			GameObject stand = CityScene.Tappable(si.gameObject, "SpecialItem Parent", x, y);
			si.gameObject.AddComponent<BoxCollider>();
			si.specialItem2SpriteRenderer = Enumerable.Range(0, 5).Select(i => Wiring.Child(stand, "Piece" + i, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>()).ToArray();
			si.shadowObj = Enumerable.Range(0, 5).Select(i => Wiring.Child(si.gameObject, "Shadow" + i)).ToArray();
		}

		/// A pair per upgrade level (4): obj[0] the tappable prefix+level, hidden until the kitchen shows it; obj[1] (named
		/// prefix+copy) the one copied to drag, with its ProductDetails or IngredientDetails id.
		static IngredientChunk[] PairsC(GameObject k, string prefix, string copy, Type details, int id, float x, float y)
		{
			return Enumerable.Range(0, 4).Select(l =>
			{
				GameObject tapped = CityScene.Tappable(k, prefix + l, x, y);
				GameObject held = Wiring.Child(tapped, prefix + copy, typeof(SpriteRenderer), details);
				if (details == typeof(ProductDetails)) held.GetComponent<ProductDetails>().ID = id;
				else held.GetComponent<IngredientDetails>().ID = id;
				tapped.SetActive(false);
				return new IngredientChunk { obj = new[] { tapped, held } };
			}).ToArray();
		}

		/// The dessert tray (SpecialItem2) as the waffle and bubble tea code reads it: the tray itself is tapped as
		/// "SpecialItem Parent" (its collider switched off while none is left), its 5 children the pieces, each served as
		/// the product id at the price of productUpgrade[product]; the shadows beside it; the dessert's order bubble,
		/// offered to a served customer (the levels' orders don't name it).
		static void DessertC(GameObject k, CustomerHandler ch, int id, int product, float x, float y)
		{
			SpecialItem2 si = Wiring.Get<SpecialItem2>();
			si.gameObject.name = "SpecialItem Parent";
			si.transform.position = new Vector3(x, y, 0f);
			si.gameObject.AddComponent<BoxCollider>().size = new Vector3(120f, 120f, 1f);
			ProductUpgrade pu = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[product];
			si.specialItem2SpriteRenderer = Enumerable.Range(0, 5).Select(i =>
			{
				GameObject piece = Wiring.Child(si.gameObject, "Piece" + i, typeof(SpriteRenderer), typeof(ProductDetails));
				piece.GetComponent<ProductDetails>().ID = id;
				piece.GetComponent<ProductDetails>().price = pu.price[pu.upgradeLevel];
				return piece.GetComponent<SpriteRenderer>();
			}).ToArray();
			si.shadowObj = Enumerable.Range(0, 5).Select(i => Wiring.Child(k, "DessertShadow" + i)).ToArray();
			// The piece taken is None in the scene (InspectorNone clears it); given here, no placeholder joins the pieces.
			si.selectedPeace = si.transform;
			GameObject bubble = Wiring.Child(ch.item[0].transform.parent.gameObject, id.ToString(), typeof(SpriteRenderer), typeof(ProductDetails));
			bubble.GetComponent<ProductDetails>().ID = id;
			ch.item = ch.item.Concat(new[] { bubble }).ToArray();
		}

		/// The manager's other object lists (pickers, locks, particles, chunks of items not laid out) get blank
		/// entries, one per upgrade level.
		static void RestC(Component km)
		{
			foreach (var f in km.GetType().GetFields().Where(f => !f.IsStatic && f.FieldType.IsArray))
			{
				Type e = f.FieldType.GetElementType();
				var a = (Array)f.GetValue(km);
				if ((a == null || a.Length == 0) && (e == typeof(GameObject) || e == typeof(Transform) || e == typeof(ParticleSystem)))
					CityScene.Size(km, f.Name, 8);
				// Chunks of items not laid out: their tap target and the copy taken (obj[0], obj[1]), hidden.
				var objField = e.GetField("obj");
				if (a != null && objField != null && objField.FieldType == typeof(GameObject[]))
					for (int l = 0; l < a.Length; l++)
						if (((GameObject[])objField.GetValue(a.GetValue(l))).Length == 0)
							objField.SetValue(a.GetValue(l), Enumerable.Range(0, 2).Select(i =>
							{
								GameObject go = Wiring.Child(km.gameObject, f.Name + l + "_" + i, typeof(SpriteRenderer), typeof(ProductDetails));
								go.SetActive(false);
								return go;
							}).ToArray());
			}
		}
	}
}
