using System.Collections.Generic;
using UnityEngine;

public class CustomerSpawnHandler : MonoBehaviour
{
    //Class for CustomerSpawnDetail
    public List<CustomerSpawnDetail> placeDetails;

    private static CustomerSpawnHandler _instance;

    public static CustomerSpawnHandler instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CustomerSpawnHandler>();
            }

            return _instance;
        }
    }

    public Transform[] place;
    public GameObject[] coinObj;
    public GameObject[] tipObj;
    /// <summary>
    /// The fixed size of 4 limits place IDs to 0 to 3; more places would make CheckEmpty throw.
    /// </summary>
    bool[] busy = new bool[4];

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        // Rebuilt on each Awake, so all places start free, with index and place ID both equal to
        // the array position.
        placeDetails = new List<CustomerSpawnDetail>();
        for (var i = 0; i < place.Length; i++)
        {
            //Create new class object with values such as its own number, the same number as place ID, the transform of the place, and the booleon of emptyness and add it to the list 
            placeDetails.Add(new CustomerSpawnDetail(i, i, place[i], false));
        }
    }

    //Subscription for CheckEmpty
    void OnEnable()
    {
        // Unsubscribed in OnDisable so a disabled handler is not called on the menu update.
        MenuSystem.OnUpdate += CheckEmpty;
    }

    //Unsubscription for CheckEmpty
    void OnDisable()
    {
        MenuSystem.OnUpdate -= CheckEmpty;
    }

    //Check to see if the place is empty
    void CheckEmpty()
    {
        for (var i = 0; i < placeDetails.Count; i++)
        {
            if (placeDetails[i].IsBusy)
            {
                busy[placeDetails[i].PlaceID] = true;
            }
            else
            {
                busy[placeDetails[i].PlaceID] = false;
            }
        }
    }


    //Return an empty spawn place
    public int GetEmptySpawnPlace()
    {
        //Default return
        int emptyPlaceID = -1;

        int id = 0;
        int last = 0;
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            id = Random.Range(0, placeDetails.Count);
            //If the place in the queue is empty return the place immediately
            if (!placeDetails[id].IsBusy)
            {
                emptyPlaceID = placeDetails[id].PlaceID;
            }
            else
            {
                //Loop through the queue until you find the first empty place and return it
                if (id == 3)
                {
                    id = 0;
                }

                for (var n = 0; n < placeDetails.Count; n++)
                {
                    var i = (id + n) % placeDetails.Count;
                    if (!placeDetails[i].IsBusy)
                    {
                        emptyPlaceID = placeDetails[i].PlaceID;
                        break;
                    }
                }
            }
        }
        else
        {
            //In case of the onBoarding play the first customer will come on a fixed place: ID=1 in some cities, otherwise ID=0
            if (Global.cityID == 8 || Global.cityID == 1 || Global.cityID == 9 || Global.cityID == 11 ||
                Global.cityID == 14 || Global.cityID == 3)
            {
                id = 1;
            }
            else
            {
                id = 0;
            }

            if (!placeDetails[id].IsBusy)
            {
                emptyPlaceID = placeDetails[id].PlaceID;
            }
        }

        return emptyPlaceID;
    }
}
