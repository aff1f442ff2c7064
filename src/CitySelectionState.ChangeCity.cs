/*
 * Handles the player picking a city on the city-selection menu. ChangeCity blocks the input during
 * a level-up or while MenuSystem.isBackDisabled is set, then sets that flag itself, hides the stat
 * screen, loads the level selection screen, starts a white cloud transition and plays a tap sound.
 * SetStatScreen records the chosen city in Global, starts image and seasonal asset loading, and
 * then shows the stat screen. Because ChangeCity sets isBackDisabled, SetStatScreen returns early
 * for as long as that flag stays set.
 */
using UnityEngine;

public partial class CitySelectionState : MenuState
{
    #region city change

    private void ChangeCity(CityStateID cityState)
    {
        // During a player level-up the tap is refused with the disabled sound, before any flag or
        // screen is touched.
        if (Global.isPlayerLevelUp)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }
        // Setting the flag here makes a second tap return early, so the transition below cannot be
        // started twice in a row.
        if (MenuSystem.isBackDisabled) return;
        MenuSystem.isBackDisabled = true;
        HideStatScreen();

        // The level selection screen is loaded before the transition starts, and both happen
        // before the city value is checked, so they run even for NOWHERE.
        LoadLevelSelectionScreen();

        MenuSystem.instance.CloudStateTransition(STATE_SWTICH_TRANSTION.WHITE_IN);

        // Every CITY0 to CITY14 value plays the normal tap sound, NOWHERE plays the disabled
        // sound, and any other value plays nothing.
        switch (cityState)
        {
            case CityStateID.CITY0:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY1:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY2:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY3:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY4:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY5:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY6:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY7:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY8:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY9:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY10:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY11:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY12:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY13:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.CITY14:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case CityStateID.NOWHERE:
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                break;
        }
    }
    #endregion

    #region stat screen
    public void SetStatScreen(int cityID)
    {
        // The heading is hidden while the challenge stat screen is active and shown otherwise, and
        // this happens before the guards, so even a refused selection changes it.
        if (stats.challangestatScreen.activeSelf)
        {
            stats.statsScreenHeading.gameObject.SetActive(false);
        }
        else
        {
            stats.statsScreenHeading.gameObject.SetActive(true);
        }
        
        if(MenuSystem.isBackDisabled) return;
        // A locked city is refused with the disabled sound, leaving Global.cityID unchanged.
        if (!Global.citiesUnlocked[cityID])
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return ;
        }

        Global.cityID = cityID;
        // TempCityID gets the same value, so both hold the selected city from here on.
        Global.TempCityID = Global.cityID;
        
        // The analytics number counts from one, so cityID 0 is reported as 1 and cityID 4 as 5.
        Global.locationNoForAnalytics = cityID + 1;

        // City images are loaded only for IDs 2 to 5 and 7 to 14; IDs 0, 1 and 6 start no loading
        // coroutine.
        if (Global.cityID > 1)
        {
            if (Global.cityID == 2)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }

            if (Global.cityID == 3)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }
            if (Global.cityID == 4)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }
            if (Global.cityID == 5)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }

            
            if (Global.cityID == 7)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }
            if (Global.cityID == 8)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }
            if (Global.cityID == 9)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }
            if (Global.cityID == 10)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }
            if (Global.cityID == 11)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }
            if (Global.cityID == 12)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }
            if (Global.cityID == 13)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }
            if (Global.cityID == 14)
            {
                StartCoroutine(Game.instance.LoadCityImages(Global.cityID));
            }
        }

        // The seasonal asset download is started before the stat screen coroutine, and neither
        // call waits for the image loading started above.
        BundleScript.instance.SeasonalAssetsDownload();
        StartCoroutine(DisplayStatScreen(cityID));
    }
    #endregion
}
