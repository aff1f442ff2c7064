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
		/// baked pizza dragged from the oven to the customer; coffee from the drink machines.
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
			// The chicken wings (fried by PotatoWedgesManager) and their plates.
			km.appetizerRaw = Enumerable.Range(0, 8).Select(l => PartsInactive(CityScene.Tappable(kitchen, "Appetizer_Raw", 1450f, 450f))).ToArray();
			km.appetizerPlates = Enumerable.Range(0, 3).Select(i => PartsPlated(CityScene.Tappable(kitchen, "AppetizerPlate" + (i + 1), 1000f + 130f * i, 450f))).ToArray();
			// The wings' fryer (PotatoWedgesManager): the raw wings tapped start it, the wings come out onto the appetizer
			// plates (as many as the fryer's capacity).
			PotatoWedgesManager pw = Wiring.Get<PotatoWedgesManager>();
			pw.raw = km.appetizerRaw.Select(a => a.GetComponent<SpriteRenderer>()).ToArray();
			pw.potatoWedges = km.appetizerPlates.Select(p => PartsInactive(Wiring.Child(p, "Wings", typeof(SpriteRenderer), typeof(ProductDetails)))).ToArray();
			PartsDrinks(23, 1700f, 330f);
		}

		/// Cities 3-5 (cityID 2-4): their managers have no tap handlers yet (no OnMouse* code, GameManager hands them no
		/// taps), so their kitchens only get what Awake/Start/StartGameplay need: every list of kitchen objects filled
		/// with blank sprites (each with an "Item" for its dish), the bin and the drink machines.
		static partial void Maxicon(GameObject kitchen, GameObject level, CustomerHandler ch) { PartsBlank(kitchen, ch, 63); }
		static partial void Bakery(GameObject kitchen, GameObject level, CustomerHandler ch) { PartsBlank(kitchen, ch, 130); }
		static partial void Sandwich(GameObject kitchen, GameObject level, CustomerHandler ch) { PartsBlank(kitchen, ch, 171); }

		static void PartsBlank(GameObject kitchen, CustomerHandler ch, int drink)
		{
			MonoBehaviour km = kitchen.GetComponents<MonoBehaviour>().Last();
			Type type = km.GetType();
			Action<string, object> set = (name, value) => { var f = type.GetField(name); if (f != null) f.SetValue(km, value); };
			set("inputType", InputType.SelectAndPut);
			set("resultScreen", Wiring.Get<LevelResultState>().resultScreen);
			set("scaleCustomers", ch.Customers.Select(t => new ScaleCustomers { customerobj = t, originalScaleX = 1f, originalScaleY = 1f }).ToArray());
			GameObject bin;
			PartsBin(kitchen, out bin);
			set("dustbin", bin);
			int n = 0;
			foreach (var f in type.GetFields().Where(x => !x.IsStatic && x.FieldType.IsArray))
			{
				Type e = f.FieldType.GetElementType();
				var old = (Array)f.GetValue(km);
				if (old != null && old.Length > 0 || !(e == typeof(GameObject) || e == typeof(Transform) || e == typeof(SpriteRenderer))) continue;
				Array a = Array.CreateInstance(e, 12);
				GameObject group = Wiring.Child(kitchen, f.Name);
				for (int i = 0; i < 12; i++, n++)
				{
					GameObject go = CityScene.Tappable(group, f.Name + i, 100f + 130f * (n % 14), 120f + 130f * (n / 14 % 3));
					Wiring.Child(go, "Item", typeof(SpriteRenderer), typeof(ProductManager)).SetActive(false);
					go.SetActive(false);
					a.SetValue(e == typeof(GameObject) ? (object)go : e == typeof(Transform) ? (object)go.transform : go.GetComponent<SpriteRenderer>(), i);
				}
				f.SetValue(km, a);
			}
			// The single objects (the pans' parent, the warmer...) are blank sprites too; what the player holds stays None.
			foreach (var f in type.GetFields().Where(x => !x.IsStatic && (x.FieldType == typeof(GameObject) || x.FieldType == typeof(Transform))
				&& !x.Name.ToLowerInvariant().Contains("select") && (UnityEngine.Object)x.GetValue(km) == null))
			{
				GameObject go = Wiring.Child(kitchen, f.Name, typeof(SpriteRenderer));
				f.SetValue(km, f.FieldType == typeof(GameObject) ? (object)go : go.transform);
			}
			PartsDrinks(drink, 1700f, 330f);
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
			bm.colaSprites = Enumerable.Range(0, 4).Select(l => new ColaSprites { sprites = new Sprite[2], spriteName = new string[2] }).ToArray();
		}
	}
}
