using UnityEngine;
using UnityEngine.UI;

public partial class UpgradeMenuState : MenuState {

	#region Locks
	/// <summary>
	/// Every City method below sets every slot it handles on each call, whether true or false,
	/// rather than only unlocking. This means a slot that was locked earlier gets re-locked
	/// correctly if the matching Global flag is 0. The Global flags count as unlocked when they are
	/// any value other than 0.
	/// </summary>
	void CheckLockedItemsForBakersStreet(){
		//kitchen appliances
		SetKitchenApplianceAvailabilty(0,true);	//Oven
		SetKitchenApplianceAvailabilty(4,true);	//Icing table
		SetKitchenApplianceAvailabilty(3,true);	//Paint table
		SetKitchenApplianceAvailabilty(2,true);	//Freezer table
		// The mixer and butter both depend on the same round cake base flag, so the appliance and
		// its ingredient always lock and unlock together.
		if(Global.BakeryRoundCakeBaseUnlocked != 0){
			SetKitchenApplianceAvailabilty(1,true);	//Mixer
		}else{
			SetKitchenApplianceAvailabilty(1,false);	//Mixer
		}
		
		
		//igredients
		SetIngredientsAvailabilty(0,true);//cake mix
		SetIngredientsAvailabilty(2,true);//gummies
		
		if(Global.BakeryRoundCakeBaseUnlocked != 0){
			SetIngredientsAvailabilty(1,true);//butter
		}else{
			SetIngredientsAvailabilty(1,false);//butter
		}
		
		if(Global.BakeryGlazeUnlocked != 0){
			SetIngredientsAvailabilty(3,true);
		}else{
			SetIngredientsAvailabilty(3,false);
		}
		
		if(Global.BakeryStrawberryUnlocked != 0){
			SetIngredientsAvailabilty(4,true);
		}else{
			SetIngredientsAvailabilty(4,false);
		}
		
		if(Global.BakeryPineappleUnlocked != 0){
			SetIngredientsAvailabilty(5,true);
		}else{
			SetIngredientsAvailabilty(5,false);
		}
		if(Global.BakeryCherryUnlocked != 0){
			SetIngredientsAvailabilty(6,true);
		}else{
			SetIngredientsAvailabilty(6,false);
		}
		
		//products
		SetProductAvailabilty(0,true);//cake roll
		SetProductAvailabilty(1,true);//round cake base
		
		if(Global.DonutUnlocked != 0){
			SetProductAvailabilty(2,true);
		}else{
			SetProductAvailabilty(2,false);
		}
		
		
		
		// Kiwi is ingredient 7 even though it is set after the products; the order of these calls
		// does not matter because each call only touches its own slot.
		if(Global.BakeryKiwiUnlocked != 0){
			SetIngredientsAvailabilty(7,true);
		}else{
			SetIngredientsAvailabilty(7,false);
		}
		
	}

	void CheckLockedItemsForSandwichStreet(){
		//kitchen appliances
		SetKitchenApplianceAvailabilty(0,true);	//Toaster
		// The soup flag drives both the soup appliance at index 3 and the soup product at index 1.
		if(Global.SoupUnlocked != 0){
			SetKitchenApplianceAvailabilty(3,true);	//Soup
		}else{
			SetKitchenApplianceAvailabilty(3,false);	//Soup
		}
		SetKitchenApplianceAvailabilty(1,true);	//Blender
		SetKitchenApplianceAvailabilty(2,true);	//Coffee
		
		//Ingredients
		SetIngredientsAvailabilty(2,true);	//bun
		SetIngredientsAvailabilty(0,true);	//brown bread
		SetIngredientsAvailabilty(1,true);	//brioche


		if(Global.SandwichTomatoUnlocked != 0){
			SetIngredientsAvailabilty(3,true);  //tomato
		}else{
			SetIngredientsAvailabilty(3,false);  //tomato
		}
		

		if(Global.SandwichLettuceUnlocked != 0){
			SetIngredientsAvailabilty(4,true);	//lettuce
		}else{
			SetIngredientsAvailabilty(4,false); 	//lettuce
		}

		if(Global.SandwichHamUnlocked != 0){
			SetIngredientsAvailabilty(5,true);	//ham
		}else{
			SetIngredientsAvailabilty(5,false);	//ham
		}

		if(Global.SandwichOnionUnlocked != 0){
			SetIngredientsAvailabilty(6,true);	//onion slice
		}else{
			SetIngredientsAvailabilty(6,false);	//onion slice
		}
		
		//Products
		SetProductAvailabilty(0,true); //Sandwichs


		if(Global.CookiesUnlocked != 0){
			SetProductAvailabilty(2,true);   //cookies
		}else{
			SetProductAvailabilty(2,false);   //cookies
		}

		if(Global.SoupUnlocked != 0){
			SetProductAvailabilty(1,true);	//soups
		}else{
			SetProductAvailabilty(1,false);	//soups
		}





	}

	/// <summary>
	/// Fish, steak and dumpling each gate both an appliance and the matching ingredient or product,
	/// so those pairs always share one locked or unlocked state.
	/// </summary>
	void CheckLockedItemsForAsianCafe(){
		//kitchen appliances
		SetKitchenApplianceAvailabilty(0,true);//electric kettle
		SetKitchenApplianceAvailabilty(1,true);//Wok
		SetKitchenApplianceAvailabilty(3,true);//Oven


		if(Global.FishUnlocked != 0){
			SetKitchenApplianceAvailabilty(4,true);//fish table
		}else{
			SetKitchenApplianceAvailabilty(4,false);//fish table	
		}


		if(Global.SteakUnlocked != 0){
			SetKitchenApplianceAvailabilty(6,true);//steak table
		}else{
			SetKitchenApplianceAvailabilty(6,false);//steak table
		}

		if(Global.DumplingUnlocked != 0){
			SetKitchenApplianceAvailabilty(5,true);//dumpling dish 
		}else{
			SetKitchenApplianceAvailabilty(5,false);//dumpling dish	
		}
		SetKitchenApplianceAvailabilty(2,true);//steamer

		//ingredients
		SetIngredientsAvailabilty(0,true);   //asian cake base
		SetIngredientsAvailabilty(3,true);	//beans paste
		SetIngredientsAvailabilty(5,true);	//green tea

		if(Global.SoyGravy != 0){
			SetIngredientsAvailabilty(4,true);  //soy gravy
		}else{
		SetIngredientsAvailabilty(4,false);  //soy gravy
		}


		if(Global.FishUnlocked != 0){
			SetIngredientsAvailabilty(1,true);  //fish
		}else{
			SetIngredientsAvailabilty(1,false);  //fish
		}

		if(Global.SteakUnlocked != 0){
			SetIngredientsAvailabilty(2,true); //steak
		}else{
			SetIngredientsAvailabilty(2,false); //steak
		}


		//products



		if(Global.AsianPuddingUnlocked != 0){
			SetProductAvailabilty(2,true);// asian pudding
		}else{
			SetProductAvailabilty(2,false);// asian pudding
		}

		if(Global.DumplingUnlocked != 0){
			SetProductAvailabilty(1,true); //Dumpling
		}else{
			SetProductAvailabilty(1,false); //Dumpling
		}
		SetProductAvailabilty(0,true);//Asian cake


	}

	void CheckLockedItemsForBBQStreet(){
		//kitchen appliances
		SetKitchenApplianceAvailabilty(0,true);	//Grill
		SetKitchenApplianceAvailabilty(1,true);	//Mixing table
		SetKitchenApplianceAvailabilty(2,true);	//husk removal dish
		SetKitchenApplianceAvailabilty(3,true);	//decorative table

		// Each flag here unlocks one ingredient together with the appliance that uses it, so
		// neither can be shown without the other.
		if(Global.BBQRootBeerUnlock != 0){
			SetIngredientsAvailabilty(4,true);  //root beer
			SetKitchenApplianceAvailabilty(4,true);  //fire wheel
		}else{
			SetIngredientsAvailabilty(4,false);  //root beer
			SetKitchenApplianceAvailabilty(4,false);  //fire wheel
		}

		if(Global.BBQMacCheeseUnlock != 0){
			SetIngredientsAvailabilty(6,true);  //mac cheese
			SetKitchenApplianceAvailabilty(5,true);  //cheese executer
		}else{
			SetIngredientsAvailabilty(6,false);  //mac cheese
			SetKitchenApplianceAvailabilty(5,false);  //cheese executer
		}

		if(Global.BBQCornDogUnlock != 0){
			SetIngredientsAvailabilty(9,true);  //corn dog
			SetKitchenApplianceAvailabilty(6,true);  //corn dog dish
		}else{
			SetIngredientsAvailabilty(9,false);  //corn dog

			SetKitchenApplianceAvailabilty(6,false);  //corn dog dish
		}




		SetIngredientsAvailabilty(0,true); //bbq cake mix
		SetIngredientsAvailabilty(1,true); //beef brisket
		SetIngredientsAvailabilty(2,true); //smoked bacon

		if(Global.BBQBreadUnlock != 0){
			SetIngredientsAvailabilty(7,true); //bread
		}else{
			SetIngredientsAvailabilty(7,false); //bread
		}

		if(Global.BBQBakedBeansUnlock != 0){
			SetIngredientsAvailabilty(8,true); //bake beans
		}else{
			SetIngredientsAvailabilty(8,false); //bake beans
		}

		if(Global.BBQGrilledCornUnlock != 0){
			SetIngredientsAvailabilty(3,true);  //grill corn
		}else{
			SetIngredientsAvailabilty(3,false);  //grill corn
		}

		if(Global.BBQGrilledZucchiniUnlock != 0){
			SetIngredientsAvailabilty(5,true); //ggrill zucchini
		}else{
			SetIngredientsAvailabilty(5,false); //ggrill zucchini
		}



		SetProductAvailabilty(3,true); //Bacon pancake







		if(Global.BBQKeyLimePieUnlock != 0){
			SetProductAvailabilty(0,true);  //key lime pie
		}else{
			SetProductAvailabilty(0,false);  //key lime pie
		}


		if(Global.BBQLollipopUnlock != 0){
			SetProductAvailabilty(1,true);  //BBQ lollipop
		}else{
			SetProductAvailabilty(1,false);	//bbq lollipop
		}




		if( Global.BBQMugsUnlock != 0){
			SetProductAvailabilty(2,true);//bbq cupcake
		}else{
			SetProductAvailabilty(2,false);//bbq cupcake
		}


		if(Global.BBQCapsUnlock != 0){
			SetProductAvailabilty(4,true);  //bbq pizza
		}else{
			SetProductAvailabilty(4,false); //bbq pizza
		}



	}

	void CheckLockedItemsForBreakFast(){

		//Kitchen appliances
		SetKitchenApplianceAvailabilty(3,true);	//Toaster
		SetKitchenApplianceAvailabilty(2,true);	//Frying Pan
		SetKitchenApplianceAvailabilty(1,true);	//Griddle
		SetKitchenApplianceAvailabilty(0,true);	//Stove
		SetKitchenApplianceAvailabilty(4,true);	//table ingradient

		if(Global.BaconUnlocked != 0){
			SetKitchenApplianceAvailabilty(5,true);	//bacon table
		}else{
			SetKitchenApplianceAvailabilty(5,false);	//bacon table
		}


		if(Global.SausageUnlocked != 0){
			SetKitchenApplianceAvailabilty(7,true);	//sausage table
		}else{
			SetKitchenApplianceAvailabilty(7,false);	//sausage table
		}

		if(Global.PancakeUnlocked != 0){
			SetKitchenApplianceAvailabilty(6,true);	//Large cake base table
		}else{
			SetKitchenApplianceAvailabilty(6,false);	//Large cake base table
		}

		//igredients
		SetIngredientsAvailabilty(0,true);  //cake mix
		SetIngredientsAvailabilty(1,true); //br0wn
		SetIngredientsAvailabilty(2,true); //white


		if(Global.BaconUnlocked != 0){
			SetIngredientsAvailabilty(3,true);  //bacon
		}else{
			SetIngredientsAvailabilty(3,false);  //bacon
		}

		if(Global.SausageUnlocked != 0){
			SetIngredientsAvailabilty(4,true);  //sausage
		}else{
			SetIngredientsAvailabilty(4,false);  //sausage
		}

		if(Global.BakedBeanUnlocked != 0){
			SetIngredientsAvailabilty(5,true);  //beans
		}else{
			SetIngredientsAvailabilty(5,false);  //beans
		}



		if(Global.PancakeUnlocked != 0){
			SetProductAvailabilty(1,true); //pancake
		}else{
			SetProductAvailabilty(1,false); //pancake
		}

		SetProductAvailabilty(2,true); //full breakfast
		if(Global.BreakfastDanishPastryUnlock != 0){
			SetProductAvailabilty(0,true);//cinnamon roll
		}else{
			SetProductAvailabilty(0,false);	//cinnamon roll
		}

	}

	void CheckLockedItemsForWaffleStreet(){

		//kitchen appliances 
		SetKitchenApplianceAvailabilty(0,true);//waffle machine
		SetKitchenApplianceAvailabilty(1,true);//Blender
		SetKitchenApplianceAvailabilty(2,true);//Coffyy
		SetKitchenApplianceAvailabilty(3,true);//Refridgerator

		if(Global.WaffleDomePlateUnlocked != 0){
			SetKitchenApplianceAvailabilty(4,true);//plate executor
		}else{
			SetKitchenApplianceAvailabilty(4,false);//plate executor
		}





		//Igredients		 			 
		SetIngredientsAvailabilty(0,true);//all purpose flour syrup
		SetIngredientsAvailabilty(1,true);//whipped cream
		SetIngredientsAvailabilty(2,true);//milk


		if(Global.StrawberryUnlock != 0){
			SetIngredientsAvailabilty(3,true);  //basberry
		}else{
			SetIngredientsAvailabilty(3,false);  //basberry
		}


		if(Global.BlackberryUnlock != 0){
			SetIngredientsAvailabilty(4,true);  //black Berry
		}else{
			 SetIngredientsAvailabilty(4,false);  //black Berry
		}


		if(Global.WaffleStrawberrySyrupUnlock != 0){
			SetIngredientsAvailabilty(5,true);  //strawberry syrup
		}else{
			SetIngredientsAvailabilty(5,false);  //strawberry syrup
		}



		if(Global.WaffleMapleSyrupUnlock != 0){
			SetIngredientsAvailabilty(6,true);  //maple syrup
		}else{
			SetIngredientsAvailabilty(6,false); //maple syrup
		}



		if(Global.IceCreanUnlock != 0){
			SetIngredientsAvailabilty(7,true);  //ice cream
		}else{
			SetIngredientsAvailabilty(7,false);   //ice cream
		}


		if(Global.WaffleBlueBerrySyrupUnlock != 0){
			SetIngredientsAvailabilty(8,true);   //black berry syrup
		}else{
			SetIngredientsAvailabilty(8,false); //black berry syrup
		}

		SetProductAvailabilty(0,true); //waffle
		if(Global.VanilaMilkShakeUnlock != 0){
			SetProductAvailabilty(1,true);  //vanila milkshake
		}else{
			SetProductAvailabilty(1,false);  //vanila milkshake
		}


		if(Global.ChocolateMilkShakeUnlock != 0){
			SetProductAvailabilty(2,true);   //chocolate milkshake
		}else{
			SetProductAvailabilty(2,false);	 //chocolate milkshake
		}


		if(Global.CupCakeUnlocked != 0){
			SetProductAvailabilty(3,true);   //cupcake
		}else{
			SetProductAvailabilty(3,false);	 //cupcake
		}




	}

	void CheckLockedItemsForIceCream(){

		//kitchen appliances
		SetKitchenApplianceAvailabilty(0,true);//smoothie 1
		SetKitchenApplianceAvailabilty(1,true);//smoothie 2


		if(Global.fridgeUnlockedForIceCream != 0){
			SetKitchenApplianceAvailabilty(2,true);//refridgerator
		}else{
			SetKitchenApplianceAvailabilty(2,false);//refridgerator
		}

		if(Global.SpearmintSmoothieUnlock != 0){
			SetKitchenApplianceAvailabilty(3,true);//cake pop wheel
		}else{
			SetKitchenApplianceAvailabilty(3,false);//cake pop wheel
		}


		//ingredients
		SetIngredientsAvailabilty(0,true); //ice cream cone
		SetIngredientsAvailabilty(1,true); //vanilla ice cream
		SetIngredientsAvailabilty(2,true); //rainbow sprinkles
		SetIngredientsAvailabilty(3,true); //chocolate ice cream

		if(Global.ToffeePopcornUnlock != 0){
			SetIngredientsAvailabilty(4,true);  //toffe popcorn
		}else{
			SetIngredientsAvailabilty(4,false);  //toffe popcorn
		}

		if(Global.CaramalIcecreamUnlock != 0){
			SetIngredientsAvailabilty(5,true);  //caramel icecream
		}else{
			SetIngredientsAvailabilty(5,false);  //caramel icecream
		}

		if(Global.WaferCigarUnlock != 0){
			SetIngredientsAvailabilty(6,true);   //chocolate wafer cigar
		}else{
			SetIngredientsAvailabilty(6,false);  //chocolate wafer cigar
		}


		if(Global.MatchaIcecreamUnlock != 0){
			SetIngredientsAvailabilty(7,true);   //matcha ice cream
		}else{
			SetIngredientsAvailabilty(7,false);  //matcha ice cream
		}


		if(Global.ChocolateCandyUnlock != 0){
			SetIngredientsAvailabilty(8,true);  //chocolate candy pieces
		}else{
			SetIngredientsAvailabilty(8,false);  //chocolate candy pieces
		}

		if(Global.CrystalizedFlowerUnlock != 0){
			SetIngredientsAvailabilty(9,true);  //crotstallized flower
		}else{
			SetIngredientsAvailabilty(9,false);  //crotstallized flower
		}



		//products

		if(Global.SpearmintSmoothieUnlock != 0){
			SetProductAvailabilty(0,true); //smoothie 1
		}else{
			SetProductAvailabilty(0,false);//smoothie 1
		}


		if(Global.RoseSmoothieUnlock != 0){
			SetProductAvailabilty(1,true);//smoothie 2
		}else{
			SetProductAvailabilty(1,false);//smoothie 2
		}

		if(Global.ForestBerrySmoothieUnlock != 0){
			SetProductAvailabilty(2,true);//smoothie 3
		}else{
			SetProductAvailabilty(2,false);//smoothie 3
		}

		if(Global.CakePopUnlock != 0){
			SetProductAvailabilty(3,true);//cake pop
		}else{
			SetProductAvailabilty(3,false);//cake pop
		}
	}


	void CheckLockedItemsForBubbleTea(){
		//kitchen appliances
		SetKitchenApplianceAvailabilty(0,true);//soaking tablet
		SetKitchenApplianceAvailabilty(1,true);//shaking tablet
		SetKitchenApplianceAvailabilty(2,true);//freezing tablet
		SetKitchenApplianceAvailabilty(3,true);//pancake stove

		// The pretzel flag drives both the stove and product 3 in one branch.
		if(Global.BubbleTeaPretzelUnlock != 0){
			SetKitchenApplianceAvailabilty(4,true);//pretzel stove
			SetProductAvailabilty(3,true);//pretzel popcorn bar		
		}else{
			SetKitchenApplianceAvailabilty(4,false);//pretzel stove
			SetProductAvailabilty(3,false);//pretzel popcorn bar
		}

		//ingredients
		SetIngredientsAvailabilty(0,true); //bubble milk tea
		SetIngredientsAvailabilty(1,true); //pudding
		SetIngredientsAvailabilty(2,true); //popping boba

		if(Global.BubbleTeaCoconutAndVanillaUnlock != 0){
			SetIngredientsAvailabilty(3,true);  //coconut and vanila
		}else{
			SetIngredientsAvailabilty(3,false);  //coconut and vanila
		}

		if(Global.BubbleTeaMangoAndPassionFruitUnlock != 0){
			SetIngredientsAvailabilty(4,true);  //mango and passion
		}else{
			SetIngredientsAvailabilty(4,false);  //mango and passion
		}


		if(Global.BubbleTeaFruitGarnishUnlock != 0){
			SetIngredientsAvailabilty(5,true);  //fruit garnish
		}else{
			SetIngredientsAvailabilty(5,false);  //fruit garnish
		}


		if(Global.BubbleTeaBlackberryAndBlueberryUnlock != 0){
			SetIngredientsAvailabilty(6,true);  //black and blueberry
		}else{
			SetIngredientsAvailabilty(6,false);  //black and blueberry
		}

		if(Global.BubbleTeaStrawberryAndRaspberryUnlock != 0){
			SetIngredientsAvailabilty(7,true);  //strawbery and raspberry
		}else{
			SetIngredientsAvailabilty(7,false);  //strawbery and raspberry
		}

		// Product 0 is set from the balloon flag here, before the products section begins.
		if(Global.BubbleTeaBalloonUnlock != 0){
			SetProductAvailabilty(0,true);  //flavored beans
		}else{
			SetProductAvailabilty(0,false);  //flavored beans
		}

		//products


		if(Global.BubbleTeaCupsUnlock != 0){
			SetProductAvailabilty(1,true);  //vaninlla cup cake
		}else{
			SetProductAvailabilty(1,false);  //vaninlla cup cake
		}


		if(Global.BubbleTeaLollipopUnlock != 0){
			SetProductAvailabilty(2,true);   //lolliopop
		}else{
			SetProductAvailabilty(2,false);  //lolliopop
		}



		if(Global.BubbleTeaPopcornUnlock != 0){
			SetProductAvailabilty(4,true);   //black sugar pop corn
		}else{
			SetProductAvailabilty(4,false);  //black sugar pop corn
		}

		if(Global.BubbleTeaFortuneCookiesUnlock != 0){
			SetProductAvailabilty(5,true);   //flavored cookies
		}else{
			SetProductAvailabilty(5,false);   //flavored cookies
		}


	}


	void CheckLockedItemsForFishAndChipsStreet(){
		//kitchen appliances
		SetKitchenApplianceAvailabilty(0,true);  //fish frying table
		SetKitchenApplianceAvailabilty(1,true);  //crumpet 
		SetKitchenApplianceAvailabilty(2,true);  	//cake bowl
		SetKitchenApplianceAvailabilty(4,true);     //sauce container
		SetKitchenApplianceAvailabilty(3,true);      //warming plate
		// The food warmer flag controls appliance 6. The hand-cut chips flag controls appliance 5,
		// and the crumpet flag controls appliance 7.
		if(Global.FishAndChipsFoodWarmerUnlock != 0){
			SetKitchenApplianceAvailabilty(6,true);     //drying plate
		}else{
			SetKitchenApplianceAvailabilty(6,false);     //drying plate
		}

		//igradient
		SetIngredientsAvailabilty(1,true);           //fish
		SetIngredientsAvailabilty(0,true);     		//chip mix

		if(Global.FishAndChipsHandCutChipsUnlock != 0){
			SetIngredientsAvailabilty(2,true);   //hand cut chips
			SetKitchenApplianceAvailabilty(5,true);   //fish dish
		}else{
			SetIngredientsAvailabilty(2,false);   //hand cut chips
			SetKitchenApplianceAvailabilty(5,false);   //fish dish
		}

		if(Global.FishAndChipsMustardUnlock != 0){
			SetIngredientsAvailabilty(3,true);      //mustard sauce
		}else{
			SetIngredientsAvailabilty(3,false);      //mustard sauce
		}

		if(Global.FishAndChipsMushyBeansUnlock != 0){
			SetIngredientsAvailabilty(4,true);       //mushy beans
		}else{
			SetIngredientsAvailabilty(4,false);       //mushy beans
		}


		//product
		SetProductAvailabilty(0,true);      //striped cake 
		if(Global.FishAndChipsCrumpetUnlock != 0){
			SetProductAvailabilty(1,true);     //scoop cake
			SetKitchenApplianceAvailabilty(7,true);     //scoop cake
		}else{
			SetProductAvailabilty(1,false);     //scoop cake
			SetKitchenApplianceAvailabilty(7,false);     //scoop cake
		}


		if(Global.FishAndChipsCherryTratUnlock != 0){
			SetProductAvailabilty(2,true);     //cherry tart
		}else{
			SetProductAvailabilty(2,false);     //cherry tart
		}



	}


	void CheckLockedItemsForAlpine(){
		//kitchen appliances
		SetKitchenApplianceAvailabilty(0,true);  //fondu
		SetKitchenApplianceAvailabilty(1,true);  //hot plate
		SetKitchenApplianceAvailabilty(2,true);  	//tart handler
		SetKitchenApplianceAvailabilty(4,true);     //plat container
		SetKitchenApplianceAvailabilty(3,true);      //sauce jar

		// The rosti flag gates both appliance 5 and ingredient 6.
		if(Global.AlpineRostiUnlock != 0){
			SetKitchenApplianceAvailabilty(5,true);     //slot jar
		}else{
			SetKitchenApplianceAvailabilty(5,false);     //slot jar
		}

		//igradient
		SetIngredientsAvailabilty(0,true);      //cake mix
		SetIngredientsAvailabilty(1,true);			//sausage
		SetIngredientsAvailabilty(2,true);			//potato
		SetIngredientsAvailabilty(3,true);			//tomato

		if(Global.AlpineMustardSauceUnlock != 0){
			SetIngredientsAvailabilty(4,true);    //mustard sauce
		}else{
			SetIngredientsAvailabilty(4,false);    //mustard sauce
		}

		if(Global.AlpineSauerkrautUnlock != 0){
			SetIngredientsAvailabilty(5,true);     //sauerkraut
		}else{
			SetIngredientsAvailabilty(5,false);     //sauerkraut
		}

		if(Global.AlpineRostiUnlock != 0){
			SetIngredientsAvailabilty(6,true);        //onion
		}else{
			SetIngredientsAvailabilty(6,false);        //onion
		}

		if(Global.AlpineCheeseUnlock != 0){
			SetIngredientsAvailabilty(7,true);  //cheese
		}else{
			SetIngredientsAvailabilty(7,false);  //cheese
		}

		if(Global.AlpineCurrySauceUnlock != 0){
			SetIngredientsAvailabilty(8,true);        //curry
		}else{
			SetIngredientsAvailabilty(8,false);        //curry
		}


		//product
		if(Global.AlpineShorleUnlock != 0){
			SetProductAvailabilty(0,true);      //wedding cake
		}else{
			SetProductAvailabilty(0,false);      //wedding cake
		}


		if(Global.AlpineFondueUnlock != 0){
			SetProductAvailabilty(1,true);     //celebration cake 
		}else{
			SetProductAvailabilty(1,false);     //celebration cake 
		}


		if(Global.AlpineBlackForestCakeUnlocked != 0){
			SetProductAvailabilty(2,true);     //cake shorle
		}else{
			SetProductAvailabilty(2,false);     //cake shorle
		}



	}

	void CheckLockedItemsForTapas(){
		//kitchen appliances
		SetKitchenApplianceAvailabilty(0,true);  //carmelinzer
		SetKitchenApplianceAvailabilty(1,true);  //blender
		SetKitchenApplianceAvailabilty(2,true);  	//dipping
		SetKitchenApplianceAvailabilty(3,true);     //deep frier
		SetKitchenApplianceAvailabilty(4,true);        //croquete frier

		if(Global.IsTapasPineappleFrescaUnlock != 0){
			SetKitchenApplianceAvailabilty(5,true);      //pineapple grinding
		}else{
			SetKitchenApplianceAvailabilty(5,false);       //pineapple grinding
		}


		// Unlike the other checks, this flag is tested as a bool, not compared with 0.
		if(Global.isTapasFoodWormerUnlocked ){
			SetKitchenApplianceAvailabilty(6,true);    // warmer 
		}else{
			SetKitchenApplianceAvailabilty(6,false);       //warmer 
		}


		if(Global.IsTapasChorizoUnlock != 0){
			SetKitchenApplianceAvailabilty(7,true);     //sausauge frier 
		}else{
			SetKitchenApplianceAvailabilty(7,false);       //sausauge frier 
		}

		if(Global.IsTapasTamarindFrescaUnlock != 0){
			SetKitchenApplianceAvailabilty(8,true);     //tambarine
		}else{
			SetKitchenApplianceAvailabilty(8,false);       //tambarine
		}

		if(Global.IsTapasWatermelonFrescaUnlock != 0){     
			SetKitchenApplianceAvailabilty(9,true);   //watermelon
		}else{
			SetKitchenApplianceAvailabilty(9,false);       //watermelon
		}

		if(Global.IsTapasPadronPepperUnlock != 0){
			SetKitchenApplianceAvailabilty(10,true);     //pepper dish
		}else{
			SetKitchenApplianceAvailabilty(10,false);       //pepper dish
		}

		if(Global.IsTapasCroquetteUnlock != 0){
			SetKitchenApplianceAvailabilty(11,true);     //croquetee dish
		}else{
			SetKitchenApplianceAvailabilty(11,false);       //croquetee dish
		}


		//igradient
		SetIngredientsAvailabilty(0,true);       //cake mix
		SetIngredientsAvailabilty(1,true);		//pineapple juice
		SetIngredientsAvailabilty(2,true);		//apple juice

		if(Global.IsTapasLemonSliceUnlock != 0){
			SetIngredientsAvailabilty(3,true);      //lemon slices
		}else{
			SetIngredientsAvailabilty(3,false);      //lemon slices
		}

		if(Global.IsTapasChorizoUnlock != 0){
			SetIngredientsAvailabilty(4,true);        //chorizo
		}else{
			SetIngredientsAvailabilty(4,false);        //chorizo
		}

		if(Global.IsTapasPadronPepperUnlock != 0){
			SetIngredientsAvailabilty(5,true);        //pepper
		}else{
			SetIngredientsAvailabilty(5,false);        //pepper
		}

		if(Global.IsTapasChilliAioliUnlock != 0){
			SetIngredientsAvailabilty(6,true);        //chilli aoli
		}else{
			SetIngredientsAvailabilty(6,false);        //chilli aoli
		}

		if(Global.IsTapasBechamelSauceUnlock != 0){
			SetIngredientsAvailabilty(7,true);        //bacheml sauce
		}else{
			SetIngredientsAvailabilty(7,false);        //bacheml sauce
		}

		if(Global.IsTapasCroquetteUnlock != 0){
			SetIngredientsAvailabilty(8,true);        //croquetee
		}else{
			SetIngredientsAvailabilty(8,false);        //croquetee
		}


		//product
		SetProductAvailabilty(0,true);         //horchata
		if(Global.IsTapasPineappleFrescaUnlock != 0){
			SetProductAvailabilty(1,true);        //fresca
		}else{
			SetProductAvailabilty(1,false);        //fresca
		}


		if(Global.IsTapasTamarindFrescaUnlock != 0){
			SetProductAvailabilty(2,true);        //fresca
		}else{
			SetProductAvailabilty(2,false);        //fresca
		}

		if(Global.IsTapasWatermelonFrescaUnlock != 0){
			SetProductAvailabilty(3,true);        //fresca
		}else{
			SetProductAvailabilty(3,false);        //fresca
		}


		if(Global.IsTapasTresLechesCakeUnlock != 0){     
			SetProductAvailabilty(4,true);    	//torta
		}else{
			SetProductAvailabilty(4,false);       //torta
		}


	}

	/// <summary>
	/// Appliances 0, 3 and 4 and several ingredient and product slots are never set here. They keep
	/// whatever state they last had, including any state left from another city that used the same
	/// slot indexes.
	/// </summary>
	void CheckLockedItemsForSpaceStreet(){ 

		//Kitchen System
		SetKitchenApplianceAvailabilty(1,true);
		SetKitchenApplianceAvailabilty(2,true);

		//LEVEL5 : GRILLED SPACE CRAB
		if(Global.GrilledSpaceCrabUnlocked != 0){
			SetIngredientsAvailabilty(1,true);
			SetKitchenApplianceAvailabilty(5,true);	
		}else{
			SetIngredientsAvailabilty(1,false);
			SetKitchenApplianceAvailabilty(5,false);
		}

		//LEVEL6 : ASTRO BURRITO
		if(Global.AstroBurritoUnlocked != 0){
			SetIngredientsAvailabilty(2,true);
			SetKitchenApplianceAvailabilty(6,true);	
		}else{
			SetIngredientsAvailabilty(2,false);
			SetKitchenApplianceAvailabilty(6,false);
		}

		//LEVEL7 : WHITE RICE WITH CHOP STICK
		if(Global.WhiteRiceWithChopStickUnlocked != 0){
			SetIngredientsAvailabilty(5,true);	
		}else{
			SetIngredientsAvailabilty(5,false);
		}

		//LEVEL8 : SPACE KABAB
		if(Global.SpaceKababUnlocked != 0){
			SetProductAvailabilty(1,true);
			SetKitchenApplianceAvailabilty(7,true);
		}else{
			SetProductAvailabilty(1,false);
			SetKitchenApplianceAvailabilty(7,false);
		}

		//LEVEL9 : TESSARACT CHURROS
		if(Global.TessaractChurrosUnlocked != 0){
			SetProductAvailabilty(2,true);	
		}else{
			SetProductAvailabilty(2,false);
		}
	}

	/// <summary>
	/// Shows or locks one ingredient slot for the current city (Global.cityID). A locked slot hides
	/// the item and its image and shows the lock icon with an "unlocks at level" label. An unlocked
	/// slot reverses that and clears the label.
	/// </summary>
	void SetIngredientsAvailabilty(int ingredientID, bool availability){

		// Only index 0 of ingredientUpgradeDetails is read here, and ingredientID indexes straight
		// into its array; an ID past that array's length throws before anything else is toggled.
		ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].itemInfo.SetActive(availability);
		if(Global.cityID == 6){
			// For city 6, ingredients 1, 2 and 8 hide the image's parent object rather than the
			// image itself, so any siblings under that parent are hidden or shown with it.
			if(ingredientID == 1 || ingredientID == 8 || ingredientID == 2){
				ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].itemImage.transform.parent.gameObject.SetActive(availability);
			}
			else{
				ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].itemImage.gameObject.SetActive(availability);
			}

		}
		else{
			ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].itemImage.gameObject.SetActive(availability);
		}

		// Runs for every city after the branch above and overwrites the item image's visibility
		// with the same value, so for city 6 the parent object and the image both end up matching
		// availability.
		ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].itemImage.gameObject.SetActive(availability);
		ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].lockImgObj.SetActive(!availability);
		ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].unlockLevelText.gameObject.SetActive(!availability);
		if(!availability){
			if(Global.oldLanguageSelected == "Arabic"){
				// The label is the localized "itemUnlockLvl" text, a space, then the unlock level
				// from this city's upgrade table; for level 5 the label reads that prefix followed
				// by " 5". The Arabic path passes the whole string through ArabicFixer so it
				// renders in the right order.
				ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].unlockLevelText.text = ArabicSupport.ArabicFixer.Fix(Localization.Get("itemUnlockLvl") + " " + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[ingredientID].unlockLevel,false,false);
				// Flips left-aligned labels to the right for Arabic. The alignment is never set
				// back to the left in this method, so a label stays right-aligned after the
				// language changes until something else resets it.
				if (ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].unlockLevelText.alignment == TextAnchor.MiddleLeft) {
					ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].unlockLevelText.alignment = TextAnchor.MiddleRight;
				}
			}
			else{
				ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].unlockLevelText.text = Localization.Get("itemUnlockLvl") + " " + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[ingredientID].unlockLevel;

			}
		}
		else{
			// Unlocked items clear the label, so a stale "unlocks at level" text from an earlier
			// locked state is not left behind.
			ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].unlockLevelText.text =string.Empty;
			switch(Global.cityID){
			case 0:
				// Only city 0 reaches this; ingredients 0 and 1 are skipped. For ingredient 2 and
				// above, the last child of itemInfo is shown while the upgrade level is still 0
				// and hidden once it has been upgraded. This relies on that marker always being
				// the final child in the hierarchy.
				if(ingredientID>=2){
					if(UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[ingredientID].upgradeLevel == 0){
						// childCount - 1 picks the last child; an itemInfo with no children would
						// make this index -1 and throw.
						ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].itemInfo.transform.childCount-1).gameObject.SetActive(true);		
					}
					else{
						ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[ingredientID].itemInfo.transform.childCount-1).gameObject.SetActive(false);		
					}
				}

				break;
			}

		}
	}
	#endregion
}
