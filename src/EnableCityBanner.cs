/*
 * Shows the banner, food image and name of the city chosen by the static index, and hides them
 * again; -1 means no city is chosen.
 */
using UnityEngine;


[System.Serializable]
public class CityBanner{
	public GameObject bannerObject , foodImage, nameObject;        
    
}

public class EnableCityBanner : MonoBehaviour {        	
    
	public CityBanner[] cityBanner;
	public static int index = -1;
    


    void Start()
    {
    }

    public void OnEnableCustom(){       
        // Indices above 6 are shifted down by one and the result is stored back, so 7 shows banner
        // 6.
        index = index > 6 ? index - 1 : index;
        if (index != -1) {
			cityBanner [index].bannerObject.SetActive (true);
			cityBanner [index].foodImage.SetActive (true);
			cityBanner [index].nameObject.SetActive (true);
			MainMenuState.instance.unlockScreenImage.gameObject.SetActive (true);
		}        
    }
     public void OnDisableCustom(){
        if (index != -1) {
            cityBanner [index].bannerObject.SetActive (false);
            cityBanner [index].foodImage.SetActive (false);
            cityBanner [index].nameObject.SetActive (false);
       }
       index = -1;
    }
}
