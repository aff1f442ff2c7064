/*
 * Most public methods forward a gameplay event or a mission task to NewMissionManager, either to
 * its static methods or to its Instance. The timed-serve checks pass a fixed integer, a Mission
 * value and a Global counter by ref, so NewMissionManager reads and updates shared static state
 * that lives in Global rather than in this component. Several wrappers reuse the same Mission
 * value, and they are told apart only by the integer and the counter they pass. Access goes
 * through the lazy static instance property, which is filled by Awake or by a scene search.
 * ReportMissionCleared builds a label and sends an analytics event through AnalyticsManager after
 * checking the mission name.
 */
using System;
using UnityEngine;

public class MissionSystemManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for the instance property, assigned either by Awake or by the first getter
    /// call that finds a component in the scene.
    /// </summary>
    static MissionSystemManager _instance;
    /// <summary>
    /// Neither this transform nor xpTragetPos is read inside this class, so they are exposed here
    /// for other code to use.
    /// </summary>
    public Transform coinTargetPos;
    public Transform xpTragetPos;
    public bool missionRelatedToLevelsInPerInGameSession = false;

    //Mission 6
    [HideInInspector] public float targetTimeForMissionCoinPack=1f;
    //Mission 7
    [HideInInspector] public float targetTimeForMissionEmptyGrill=5f;
    /// <summary>
    /// Static, so its value is shared across scenes and component instances, and it is neither set
    /// nor read in this class.
    /// </summary>
    public static bool isMissionLoaded;
    /// <summary>
    /// Written only by ReportMissionCleared, which overwrites it on every call, including calls
    /// that then return early.
    /// </summary>
    string str;

    /// <summary>
    /// The getter returns the cached component. If none is cached, it searches the scene with
    /// FindObjectOfType, which gives null when no MissionSystemManager exists, so the search
    /// repeats on each access until one is found.
    /// </summary>
    public static MissionSystemManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MissionSystemManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The field is set only when it is empty, so a second MissionSystemManager in a scene keeps
    /// the first one registered and is not destroyed.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }


    /// <summary>
    /// Checks missions for the city currently stored in Global.cityID, through NewMissionManager's
    /// singleton instead of a static call.
    /// </summary>
    public void CheckMissions()
    {
        NewMissionManager.Instance.CheckMission(Global.cityID);
    }

    public void SaveMissions()
    {
    }

    /// <summary>
    /// Static, so menus can reset mission progress without a MissionSystemManager in the scene.
    /// </summary>
    public static void ResetMissions()
    {
        NewMissionManager.ResetMissions();

    }

    public static void ResetMissionsOfCity(int index)
    {
        NewMissionManager.ResetMissionsOfCity(index);
    }

    public void SaveMissions(int i)
    {
        Debug.LogError("save mission from mission manager");
    }


    /// <summary>
    /// The explicit-city overload lets callers load a city other than Global.cityID, while the
    /// parameterless overload below always uses the current city.
    /// </summary>
    public void LoadMission(int cityID)
    {
        NewMissionManager.LoadMission(cityID);
    }
    public void LoadMission()
    {
        NewMissionManager.LoadMission(Global.cityID);

    }
    /// <summary>
    /// Static, and unlike LoadMission it takes no city, leaving the choice of which cities to load
    /// to NewMissionManager.
    /// </summary>
    public static void LoadAllCityMissions()
    {
        NewMissionManager.LoadAllmission();
    }

    //Mission 5
    public void ChecknoOfQuesadillaServedIn4Seconds()
    {
        // The Global counter is passed by ref, so NewMissionManager can increment or reset the
        // shared static field directly. The same call shape repeats below with different
        // arguments, and each wrapper needs its own counter so that progress on one check does not
        // leak into another.
        NewMissionManager.CheckNumberofItemsServedInTime(2, Mission.Mission5, ref Global.noOfQuesadillaServedIn4Seconds);

    }

    //Mission 12
    public void ChecknoOfQuesadillaServedIn10Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(2, Mission.Mission12, ref Global.noOfQuesadillaServedIn10Seconds);

    }

    //Mission 5 for starsteak
    public void ChecknoOfStarSteakServedIn4Seconds()
    {
        // This call shares Mission.Mission5 with the quesadilla check above, but the integer (14
        // rather than 2) and the counter differ, so the two calls remain separate checks.
        NewMissionManager.CheckNumberofItemsServedInTime(14, Mission.Mission5, ref Global.noOfStartSteakServedIn4Seconds);

    }

    //Mission 12 for starsteak
    public void ChecknoOfStarSteakServedIn10Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(14, Mission.Mission12, ref Global.noOfStartSteakServedIn10Seconds);

    }
    //Mission 15 for Interstellar
    public void CheckNoOfAstroBurritoServedIn6Seconds()
    {
        // Mission.Mission15 is also used with integer 2 and with integer 1 elsewhere in this
        // class, each time with its own counter.
        NewMissionManager.CheckNumberofItemsServedInTime(14, Mission.Mission15, ref Global.noOfAstroBurritoServedIn6Seconds);

    }
    //Mission 15 for Mission Control Mex 
    public void CheckNoOfChimichangaServedIn6Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(2, Mission.Mission15, ref Global.noOfChimichangaServedIn6Seconds);

    }



    //mission 12
    public void ChecknoOfCoffeeServedIn3Seconds()
    {
        // Integer 0 with Mission12 differs from integer 2 with Mission12 above, so this coffee
        // counter is tracked separately from the quesadilla counter.
        NewMissionManager.CheckNumberofItemsServedInTime(0, Mission.Mission12, ref Global.noOfCoffeeServedIn3Seconds);


    }

    //mission 13
    public void ChecknoOfCoffeeServedIn5Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(0, Mission.Mission13, ref Global.noOfCoffeeServedIn5Seconds);


    }

    //mission 8
    public void CheckNoOfSmoothiesServedIn7Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(2, Mission.Mission8, ref Global.noOfSmoothiesServedIn7Seconds);


    }

    //mission 8
    public void CheckNoOfNeutronZingServedIn7Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(14, Mission.Mission8, ref Global.noOfNeutronZingServedIn7Seconds);


    }


    //Mission 3 
    public void CheckNoOfPizzaServedIn10Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(1, Mission.Mission3, ref Global.noOfPizzaServedIn10Seconds);

    }

    //Mission 19
    public void ChecknoOfPizzaServedIn5Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(1, Mission.Mission19, ref Global.noOfPizzaServedIn5Seconds);
    }

    //Mission 6
    public void ChecknoOfLemonIcedTeaServedIn7Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(1, Mission.Mission6, ref Global.noOfLemonIcedTeaServedIn7Seconds);

    }

    //Mission 15
    public void ChecknoOfChickenWingsServedIn8Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(1, Mission.Mission15, ref Global.noOfChickenWingsServedIn8Seconds);

    }

    //Mission 2
    public void Serve2CakesIn5Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(3, Mission.Mission2, ref Global.noOfCakeServedIn5Seconds);

    }

    public void Serve2GlassesOfHotChocolateIn5seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(3, Mission.Mission4, ref Global.noOfHotCholteServedIn5sec);
    }

    public void Serve4cakesin8seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(3, Mission.Mission13, ref Global.TotalNoOfCakesServedIn8Sec);
    }

    /// <summary>
    /// No counter or mission is passed here, so the state for this check is kept inside
    /// NewMissionManager's own method.
    /// </summary>
    public void Serve4SandwichIn3Seconds()
    {
        NewMissionManager.Serve4SandwichIn3Seconds();

    }

    public void Serve4CustomerIn8SecondsTapas()
    {
        NewMissionManager.Serve4CustomerIn8SecondsTapas();
    }

    public void Server4CroquetteWithBechamelSauceIn5Secs()
    {
        // The integer and Mission value are fixed here, while the method itself has a name of its
        // own on the NewMissionManager side.
        NewMissionManager.Server4CroquetteWithBechamelSauceIn5Secs(13, Mission.Mission12);
    }

    /// <summary>
    /// The start transforms come from the caller, while coinTargetPos and xpTragetPos on this
    /// component are not passed along.
    /// </summary>
    public void ClaimMissionReward(int missionSetID, Transform coinStartPos, Transform xpStartPos)
    {
        NewMissionManager.Instance.ClaimMissionReward(missionSetID, coinStartPos, xpStartPos);
    }


    public void CheckFreeCoinsEarnedFromStore()
    {
        NewMissionManager.CheckfreeCoinErnedFromStore();

    }

    public void CheckMissionForSadCustomer()
    {
        // CheckMissionForSadCustomer is shared by four wrappers in this class: 3 with Mission5, 4
        // with Mission11, 6 with Mission1 and 7 with Mission14.
        NewMissionManager.CheckMissionForSadCustomer(3, Mission.Mission5);
    }
    public void CheckMissionForSadCustomerForCity5()
    {
        NewMissionManager.CheckMissionForSadCustomer(4,Mission.Mission11);
    }

    public void CheckMissionForCustomerForAlpine()
    {
        NewMissionManager.CheckMissionForCustomerForAlpine(12, Mission.Mission7);

    }

    public void CheckMissionForSadCustomerForCity7()
    {
        NewMissionManager.CheckMissionForSadCustomer(6, Mission.Mission1);

    }

    public void CheckMissionForEmptyGrill()
    {
        NewMissionManager.CheckMissionForEmptyGrill(4, Mission.Mission2);

    }


    #region fastBooba

    public void Serve4ClientsIn7SecondsInAlpine()
    {
        NewMissionManager.Serve4ClientsIn7SecondsInAlpine();

    }
    /// <summary>
    /// This is the only timed-serve wrapper here that passes integer 4, and Mission19 is shared
    /// with the pizza and sausage checks, which pass 1 and 7 with their own counters.
    /// </summary>
    public void Serve4ClientsIn3SecondsInSandwich()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(4, Mission.Mission19, ref Global.totalNoOfClientsServedIn3SecondsInSandwich);


    }

    //mission2 for Mia Matcha
    public void CheckNoOfGreenTeaServedIn8Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(5, Mission.Mission2, ref Global.noOfGreenTeaServedIn8Seconds);
    }

    //mission6 for Mia Matcha
    public void CheckNoOfTofuServedIn7Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(5, Mission.Mission6, ref Global.noOfTofuServedIn7Seconds);


    }

    //mission9 for Mia Matcha
    public void CheckNoOfPuddingServedIn2Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(5, Mission.Mission9, ref Global.noOfPuddingServedIn2Seconds);


    }

    //mission7 for BBQ
    public void CheckNoOfBBQPork_N_ZucchiniServedIn10Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(6, Mission.Mission7, ref Global.noOfBBQPork_N_ZucchiniServedIn10Seconds);


    }
    //mission12 for BBQ
    public void CheckNoOfBBQRootBeersServe3In6Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(6, Mission.Mission12, ref Global.noOfBBQRootBeersServe3In6Seconds);


    }

    //mission17 for BBQ
    public void CheckNoOfBBQCornDogsServe3In6Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(6, Mission.Mission17, ref Global.noOfBBQCornDogsServe3In6Seconds);


    }


    //mission18 for BBQ
    public void CheckNoOfBBQMac_N_CheeseServe3In6Seconds()
    {

        NewMissionManager.CheckNumberofItemsServedInTime(6, Mission.Mission18, ref Global.noOfBBQMac_N_CheeseServe3In6Seconds);


    }


    #endregion fastBooba

    #region Waff

    // mission no 14
    public void CheckMissionForSadCustomerForCity8()
    {
        NewMissionManager.CheckMissionForSadCustomer(7, Mission.Mission14);

    }


    //Mission 3
    public void CheckMissionForServeAllCustomerForCity8()
    {
        NewMissionManager.CheckMissionForServeAllCustomerForCity(7, Mission.Mission3);

    }


    //Mission 2
    public void CheckNoOfBreakfastCustomerServeIn1Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(7, Mission.Mission2, ref Global.noOfBreakfastCustomerServeIn1Seconds);


    }

    //Mission 7
    public void CheckNoOfBreakfastServe2EggIn3Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(7, Mission.Mission7, ref Global.noOfBreakfast2EggsServeIn3Seconds);


    }

    //Mission No 9
    public void CheckNoOfBreakfastServe2PancakeIn7Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(7, Mission.Mission9, ref Global.noOfBreakfast2PancakeServeIn7Seconds);


    }

    //Mission No 10
    public void CheckNoOfBreakfastServe2JuiceIn2Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(7, Mission.Mission10, ref Global.noOfBreakfast2JuiceServeIn2Seconds);


    }

    //Mission No 19
    public void CheckNoOfBreakfastServe4SausageIn6Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(7, Mission.Mission19, ref Global.noOfBreakfast4SausageServeIn6Seconds);


    }


    //Mission No 23
    public void CheckNoOfBreakfastCoinsCollectFrom5CustomerIn5Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(7, Mission.Mission23, ref Global.noOfBreakfastCoinsCollectFrom5CustomerIn5Seconds);


    }


    /// <summary>
    /// Unlike the other wrappers, the caller chooses the mission, while the integer stays fixed at
    /// 7.
    /// </summary>
    public void CheckMissionForEmptyEggPan(Mission eMission)
    {
        NewMissionManager.CheckMissionForEmptyEggPan(7, eMission);
    }

    //6
    public void Serve3WafflesIn3Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(8, Mission.Mission6, ref Global.noOfWaffleStreetWaffleServe3In3Seconds);
    }
    //12
    public void Serve3PotSIn5Seconds()
    {
        // The third argument tells the two uses of ServeCodsandPotsIn5Seconds apart: 0 here and 1
        // for the cod call below, each with its own integer and mission.
        NewMissionManager.ServeCodsandPotsIn5Seconds(12, Mission.Mission11, 0);

    }
    //11
    public void Serve3CodIn5Seconds()
    {
        NewMissionManager.ServeCodsandPotsIn5Seconds(11, Mission.Mission12, 1);


    }
    //10
    public void Serve3RedVelvetHotChocolateIn3Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(8, Mission.Mission10, ref Global.noOfRedVelvetHotChocolateServe3In3Seconds);
    }
    //11
    public void Make3WafflesIn7Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(8, Mission.Mission11, ref Global.noOfWaffleMade3In7Seconds);

    }
    //9
    public void ServeAllYourFlavoursOfIceCreamIn10Seconds(int no)
    {
        // The caller's value goes in as the third argument, unlike the fixed 0 and 1 of the two
        // calls above.
        NewMissionManager.ServeCodsandPotsIn5Seconds(9, Mission.Mission8, no);


    }

    #endregion


    public void Serve3SmoothiesIn15Sec()
    {
        NewMissionManager.Serve3SmoothiesIn15Sec();
    }

    public void Serve3BubbleTeasOfAnyFlavourIn5Seconds()
    {
        NewMissionManager.CheckNumberofItemsServedInTime(10, Mission.Mission5, ref  Global.noOfServe3BubbleTeasIn5Seconds);

    }

    public void BobaWithoutTakingFinger()
    {
        NewMissionManager.BobaWithoutTakingFinger();

    }

    /// <summary>
    /// The JSON text is handed over unchanged, so parsing and any failures on bad input are handled
    /// by NewMissionManager.
    /// </summary>
    public static void ParseMissionData(string jsonString)
    {
        NewMissionManager.ParsingJsonMissionData(jsonString);

    }

    void ReportMissionCleared(int index, string name)
    {

        // The {0:000} format pads index to at least three digits, so index 7 with name "Taco"
        // gives "L1_M007_Taco", and 1234 stays "1234". The label is built before the name is
        // checked.
        str = String.Format("L1_M{0:000}_{1}", index, name);
        // An empty or null name and the literal text "null" both return early, so Global.missionID
        // and Global.missionName keep their old values and no event is sent.
        if (String.IsNullOrEmpty(name))
        {
            return;
        }

        if (name == "null")
        {
            return;
        }
        // The mission details are written to Global before the event is sent, because
        // SendAnalyticsEvent receives only the event name.
        Global.missionID = index;
        Global.missionName = name;
        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.mission_cleared);
    }

    /// <summary>
    /// Static forwarding, so it works even when no MissionSystemManager component is present in the
    /// scene.
    /// </summary>
    public static void SetDataForMissionsOnSelectingDeviceData()
    {
        NewMissionManager.SetDataForMissionsOnSelectingDeviceData();
    }
}
