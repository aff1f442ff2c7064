// The kitchens of the cities after the first (Global.cityID 1..14): each lays out the objects its manager's code
// finds by name, path, child index or inspector field, as CityScene.Pasta does for the first city. One method a
// city, each in the file of the kitchens it belongs with (CityKitchens.*.cs).
using UnityEngine;

namespace Host
{
	public static partial class CityKitchens
	{
		public static void Layout(int city, GameObject kitchen, GameObject level, CustomerHandler ch)
		{
			switch (city)
			{
				case 1: Pizza(kitchen, level, ch); break;
				case 2: Maxicon(kitchen, level, ch); break;
				case 3: Bakery(kitchen, level, ch); break;
				case 4: Sandwich(kitchen, level, ch); break;
				case 5: Asian(kitchen, level, ch); break;
				case 6: BBQ(kitchen, level, ch); break;
				case 7: Breakfast(kitchen, level, ch); break;
				case 8: Waffle(kitchen, level, ch); break;
				case 9: Icecream(kitchen, level, ch); break;
				case 10: BubbleTea(kitchen, level, ch); break;
				case 11: FishAndChips(kitchen, level, ch); break;
				case 12: Alpine(kitchen, level, ch); break;
				case 13: Tapas(kitchen, level, ch); break;
				case 14: SpaceStreet(kitchen, level, ch); break;
			}
		}

		static partial void Pizza(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void Maxicon(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void Bakery(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void Sandwich(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void Asian(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void BBQ(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void Breakfast(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void Waffle(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void Icecream(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void BubbleTea(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void FishAndChips(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void Alpine(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void Tapas(GameObject kitchen, GameObject level, CustomerHandler ch);
		static partial void SpaceStreet(GameObject kitchen, GameObject level, CustomerHandler ch);
	}
}
