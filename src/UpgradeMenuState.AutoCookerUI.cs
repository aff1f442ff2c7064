/*
 * Keeps the upgrade menu's automatic-cooker controls and the appliance row in step with the
 * current city and with the unlock, purchase and on/off flags held in Global. ToggleAutoCooker is
 * the click path. It sets isToggleClicked and flips the current city's enabled flag when that
 * city's cooker is purchased. It then switches appliancesGrid off, calls SetUIForAutoCooker with
 * the new value, switches the grid back on and ends with UpdateApplianceUI. SetUIForAutoCooker
 * shows the city's cooker panel and its unlock, toggle and on/off buttons, hides the city's pan
 * panels while the cooker is on, and sizes appliancesGrid at 210 units per active child. The
 * shared isToggleClicked field lets only a click-driven call move the grid sideways, and that call
 * clears it again.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UpgradeMenuState : MenuState {

    /// <summary>
    /// Redraws the automatic-cooker controls for whichever city Global.cityID selects, using
    /// isAutoCookerEnabled as that city's on/off state. The purchase flag is re-read from Global,
    /// but the enabled value comes only from the caller. Only cities 0, 2, 5, 6, 7, 9, 10, 12, 13
    /// and 14 have a branch. For any other ID nothing is touched and isToggleClicked keeps its
    /// value. Each branch runs the same four steps in order: panel and button visibility, then pan
    /// visibility, then counting the grid's active children, then resizing and optionally shifting
    /// appliancesGrid.
    /// </summary>
    public void SetUIForAutoCooker(bool isAutoCookerEnabled)
    {


        // City 0 uses the panel and button fields declared directly on this class. Every other
        // city reaches its controls through a per-city holder object such as autoCookerTexMex.
        if (Global.cityID == 0)
        {
            // The unlock flag alone decides whether the panel shows. When it is false, the nested
            // button logic below is skipped and the buttons keep whatever active state they had
            // before.
            autoCookerPanel.SetActive(Global.isAutoCookerUnlockedForPasta);
            // activeSelf returns the flag just set on the line above, even if a parent is
            // inactive. This matters because ToggleAutoCooker calls this method while
            // appliancesGrid is switched off.
            if (autoCookerPanel.activeSelf)
            {
                // Purchase picks between the two button sets. A purchased cooker gets the toggle
                // button, and an unpurchased one gets the unlock button. Exactly one of the pair
                // is active afterwards.
                if (Global.isAutoCookerPurchased)
                {
                    autoCookerUnlockButton.SetActive(false);
                    autoCookerToggleButton.SetActive(true);

                    // The On and Off buttons are kept mutually exclusive. With isAutoCookerEnabled
                    // true, only On shows; with false, only Off shows.
                    if (isAutoCookerEnabled)
                    {
                        autoCookerOffButton.SetActive(false);
                        autoCookerOnButton.SetActive(true);
                    }
                    else
                    {
                        autoCookerOffButton.SetActive(true);
                        autoCookerOnButton.SetActive(false);
                    }
                }
                else
                {
                    // On this path the on/off buttons are not touched. They stay hidden only
                    // because their parent toggle button is now inactive.
                    autoCookerUnlockButton.SetActive(true);
                    autoCookerToggleButton.SetActive(false);
                }
            }
            // Pan visibility depends only on the parameter, not on the unlock or purchase flags.
            // Passing true hides both sauce pans even when the cooker panel itself is hidden.
            if (isAutoCookerEnabled)
            {
                redSaucePanPanel.SetActive(false);
                whiteSaucePanPanel.SetActive(false);
            }
            else
            {
                redSaucePanPanel.SetActive(true);
                whiteSaucePanPanel.SetActive(true);
            }
            // Counting happens after the SetActive calls above, so pans that were just hidden or
            // shown already count toward the new total.
            int activeApplianceCount = 0;
            // Slot width for one appliance. It sets the grid width, and half of it (105) is the
            // sideways shift per inactive child.
            int applianceWidth = 210;
            // childCount covers only direct children of appliancesGrid; nested objects are not
            // counted.
            int totalApplianceCount = appliancesGrid.transform.childCount;
            for(int i = 0; i < totalApplianceCount; i++)
            {
                // A child counts as active by its own activeSelf flag. The result is therefore the
                // same whether or not appliancesGrid itself is currently enabled.
                if (appliancesGrid.transform.GetChild(i).gameObject.activeSelf)
                    activeApplianceCount++;
            }

            // Moves the cooker panel to the end of its parent's child order. When ToggleAutoCooker
            // made this call and the panel is active, it moves the panel back to first right
            // afterwards, so the last-sibling position only lasts for calls from elsewhere.
            autoCookerPanel.transform.SetAsLastSibling();
            // Example: with 6 children of which 4 are active, inactiveAppliances is 2.
            int inactiveAppliances = totalApplianceCount - activeApplianceCount;
            // The shift is computed from the stored appliancesGridPos, not from the current
            // localPosition, so repeated toggles do not drift. 210 / 2 is integer division giving
            // exactly 105. With 2 inactive children and appliancesGridPos.x of 0, startingX is
            // -210.
            float startingX = appliancesGridPos.x - (inactiveAppliances * (applianceWidth / 2));
            // With 4 active children the width is 4 × 210 = 840. With none active it is 0.
            float gridWidth = activeApplianceCount * applianceWidth;
            // Height is fixed at 300 whatever the city or count; only the width follows the number
            // of active appliances.
            appliancesGrid.sizeDelta = new Vector2(gridWidth, 300);

            // Only a call that follows a click moves the grid. Other callers resize it but leave
            // its position alone.
            if (isToggleClicked)
            {
                // Only x changes; the current y and z are kept.
                appliancesGrid.localPosition = new Vector3(startingX, appliancesGrid.localPosition.y, appliancesGrid.localPosition.z);
                // Clearing the flag here means the next call not caused by a click will not
                // reposition the grid.
                isToggleClicked = false;
            }

        }
        else if (Global.cityID == 2) { 
                // City 2 reads the unlock and purchase flags with the Maxicon suffix, while its
                // controls live on autoCookerTexMex.
                autoCookerTexMex.autoCookerPanelTexMex.SetActive(Global.isAutoCookerUnlockedForMaxicon);
                // As in city 0, a locked cooker hides the whole panel and leaves the unlock and
                // toggle buttons as they were.
                if (autoCookerTexMex.autoCookerPanelTexMex.activeSelf)
                {
                    if (Global.isAutoCookerPurchasedForMaxicon)
                    {
                        autoCookerTexMex.autoCookerUnlockButtonTexMex.SetActive(false);
                        autoCookerTexMex.autoCookerToggleButtonTexMex.SetActive(true);

                        // The parameter here is Global.isAutoCookerEnabledForMaxicon when the call
                        // comes from ToggleAutoCooker.
                        if (isAutoCookerEnabled)
                        {
                            autoCookerTexMex.autoCookerOffButtonTexMex.SetActive(false);
                            autoCookerTexMex.autoCookerOnButtonTexMex.SetActive(true);
                        }
                        else
                        {
                            autoCookerTexMex.autoCookerOffButtonTexMex.SetActive(true);
                            autoCookerTexMex.autoCookerOnButtonTexMex.SetActive(false);
                        }
                    }
                    else
                    {
                        // Unpurchased: the unlock button shows and the toggle button hides.
                        autoCookerTexMex.autoCookerUnlockButtonTexMex.SetActive(true);
                        autoCookerTexMex.autoCookerToggleButtonTexMex.SetActive(false);
                    }
                }
                // This city has three pan panels, and all three follow the enabled flag together.
                if (isAutoCookerEnabled)
                {
                    autoCookerTexMex.quesadillaPanPanel.SetActive(false);
                    autoCookerTexMex.chickenSteakPanPanel.SetActive(false);
                    autoCookerTexMex.chimichangaPanPanel.SetActive(false);
                }
                else
                {
                    autoCookerTexMex.quesadillaPanPanel.SetActive(true);
                    autoCookerTexMex.chickenSteakPanPanel.SetActive(true);
                    autoCookerTexMex.chimichangaPanPanel.SetActive(true);
            }
                // The layout steps are repeated word for word in every branch. Changing the slot
                // width, the height or the shift rule means editing each branch.
                int activeApplianceCount = 0;
                int applianceWidth = 210;
                int totalApplianceCount = appliancesGrid.transform.childCount;
                for (int i = 0; i < totalApplianceCount; i++)
                {
                    if (appliancesGrid.transform.GetChild(i).gameObject.activeSelf)
                        activeApplianceCount++;
                }

                // Two statements share this line: the panel moves to last sibling, then the
                // inactive count is taken from the totals gathered above.
                autoCookerTexMex.autoCookerPanelTexMex.transform.SetAsLastSibling(); int inactiveAppliances = totalApplianceCount - activeApplianceCount;
                float startingX = appliancesGridPos.x - (inactiveAppliances * (applianceWidth / 2));
                float gridWidth = activeApplianceCount * applianceWidth;
            // The same fixed 300 height applies here.
            appliancesGrid.sizeDelta = new Vector2(gridWidth, 300);

            // The flag is consumed only inside a city branch, so it stays set for a city without a
            // branch.
            if (isToggleClicked)
            {
                appliancesGrid.localPosition = new Vector3(startingX, appliancesGrid.localPosition.y, appliancesGrid.localPosition.z);
                isToggleClicked = false;
            }

        }

        else if (Global.cityID == 5) { 
                // City 5 uses the Asian-suffixed flags and its controls on autoCookerAsian.
                autoCookerAsian.autoCookerPanelAsian.SetActive(Global.isAutoCookerUnlockedForAsian);
                if (autoCookerAsian.autoCookerPanelAsian.activeSelf)
                {
                    // The purchase flag is read from Global, not from the caller, so the toggle
                    // button cannot show before purchase even if true is passed.
                    if (Global.isAutoCookerPurchasedForAsian)
                    {
                        autoCookerAsian.autoCookerUnlockButtonAsian.SetActive(false);
                        autoCookerAsian.autoCookerToggleButtonAsian.SetActive(true);

                        if (isAutoCookerEnabled)
                        {
                            autoCookerAsian.autoCookerOffButtonAsian.SetActive(false);
                            autoCookerAsian.autoCookerOnButtonAsian.SetActive(true);
                        }
                        else
                        {
                            autoCookerAsian.autoCookerOffButtonAsian.SetActive(true);
                            autoCookerAsian.autoCookerOnButtonAsian.SetActive(false);
                        }
                    }
                    else
                    {
                        autoCookerAsian.autoCookerUnlockButtonAsian.SetActive(true);
                        autoCookerAsian.autoCookerToggleButtonAsian.SetActive(false);
                    }
                }
                // The tofu, fish and steak pan panels are hidden together while the cooker is on.
                if (isAutoCookerEnabled)
                {
                    autoCookerAsian.tofuPanPanel.SetActive(false);
                    autoCookerAsian.fishPanPanel.SetActive(false);
                    autoCookerAsian.steakPanPanel.SetActive(false);
                }
                else
                {
                    autoCookerAsian.tofuPanPanel.SetActive(true);
                    autoCookerAsian.fishPanPanel.SetActive(true);
                    autoCookerAsian.steakPanPanel.SetActive(true);
                }
                // Counting again sees the pan changes just made above.
                int activeApplianceCount = 0;
                int applianceWidth = 210;
                int totalApplianceCount = appliancesGrid.transform.childCount;
                for (int i = 0; i < totalApplianceCount; i++)
                {
                    if (appliancesGrid.transform.GetChild(i).gameObject.activeSelf)
                        activeApplianceCount++;
                }

                // As in the other branches, ToggleAutoCooker moves this panel to first sibling
                // after the call returns when it is active.
                autoCookerAsian.autoCookerPanelAsian.transform.SetAsLastSibling(); int inactiveAppliances = totalApplianceCount - activeApplianceCount;
                float startingX = appliancesGridPos.x - (inactiveAppliances * (applianceWidth / 2));
                float gridWidth = activeApplianceCount * applianceWidth;
            appliancesGrid.sizeDelta = new Vector2(gridWidth, 300);

            if (isToggleClicked)
            {
                // This uses startingX from this branch's own count. Example: 5 children with 5
                // active gives startingX equal to appliancesGridPos.x.
                appliancesGrid.localPosition = new Vector3(startingX, appliancesGrid.localPosition.y, appliancesGrid.localPosition.z);
                isToggleClicked = false;
            }

        }
        else if (Global.cityID == 6) { 
                // City 6 is driven by oven flags (isAutoOvenUnlockedForBBQ and
                // isAutoOvenPurchasedForBBQ) rather than cooker flags. The parameter still arrives
                // as isAutoCookerEnabled.
                autoOvenBBQ.autoOvenPanel.SetActive(Global.isAutoOvenUnlockedForBBQ);
                if (autoOvenBBQ.autoOvenPanel.activeSelf)
                {
                    // The button objects here carry the BBQ suffix, but the panel field is plain
                    // autoOvenPanel.
                    if (Global.isAutoOvenPurchasedForBBQ)
                    {
                        autoOvenBBQ.autoOvenUnlockButtonBBQ.SetActive(false);
                        autoOvenBBQ.autoOvenToggleButtonBBQ.SetActive(true);

                        // ToggleAutoCooker passes Global.isAutoOvenEnabledForBBQ as the value
                        // tested here.
                        if (isAutoCookerEnabled)
                        {
                            autoOvenBBQ.autoOvenOffButtonBBQ.SetActive(false);
                            autoOvenBBQ.autoOvenOnButtonBBQ.SetActive(true);
                        }
                        else
                        {
                            autoOvenBBQ.autoOvenOffButtonBBQ.SetActive(true);
                            autoOvenBBQ.autoOvenOnButtonBBQ.SetActive(false);
                        }
                    }
                    else
                    {
                        autoOvenBBQ.autoOvenUnlockButtonBBQ.SetActive(true);
                        autoOvenBBQ.autoOvenToggleButtonBBQ.SetActive(false);
                    }
                }
                // Only one appliance panel, macNCheeseOvenPanel, depends on the oven state in this
                // city.
                if (isAutoCookerEnabled)
                {
                    autoOvenBBQ.macNCheeseOvenPanel.SetActive(false);
                }
                else
                {
                    autoOvenBBQ.macNCheeseOvenPanel.SetActive(true);
                }
                // Width example: 3 active of 4 children gives a 630-wide grid shifted 105 left of
                // appliancesGridPos.x.
                int activeApplianceCount = 0;
                int applianceWidth = 210;
                int totalApplianceCount = appliancesGrid.transform.childCount;
                for (int i = 0; i < totalApplianceCount; i++)
                {
                    if (appliancesGrid.transform.GetChild(i).gameObject.activeSelf)
                        activeApplianceCount++;
                }

                // The sibling move acts on autoOvenPanel within its own parent.
                autoOvenBBQ.autoOvenPanel.transform.SetAsLastSibling(); int inactiveAppliances = totalApplianceCount - activeApplianceCount;
                float startingX = appliancesGridPos.x - (inactiveAppliances * (applianceWidth / 2));
                float gridWidth = activeApplianceCount * applianceWidth;
            appliancesGrid.sizeDelta = new Vector2(gridWidth, 300);

            if (isToggleClicked)
            {
                // Repositioning happens only after a click, as in every branch.
                appliancesGrid.localPosition = new Vector3(startingX, appliancesGrid.localPosition.y, appliancesGrid.localPosition.z);
                isToggleClicked = false;
            }

        }
        else if (Global.cityID == 7) { 
                // City 7 reads the BreakFast-suffixed unlock and purchase flags.
                // ToggleAutoCooker's enabled flag for this city is spelled
                // isAutoCookerEnabledForBreakfast.
                autoCookerBreakFast.autoCookerPanelBreakFast.SetActive(Global.isAutoCookerUnlockedForBreakFast);
                if (autoCookerBreakFast.autoCookerPanelBreakFast.activeSelf)
                {
                    // Without a purchase, the unlock button is the only cooker control shown on an
                    // unlocked panel.
                    if (Global.isAutoCookerPurchasedForBreakFast)
                    {
                        autoCookerBreakFast.autoCookerUnlockButtonBreakFast.SetActive(false);
                        autoCookerBreakFast.autoCookerToggleButtonBreakFast.SetActive(true);

                        if (isAutoCookerEnabled)
                        {
                            autoCookerBreakFast.autoCookerOffButtonBreakFast.SetActive(false);
                            autoCookerBreakFast.autoCookerOnButtonBreakFast.SetActive(true);
                        }
                        else
                        {
                            autoCookerBreakFast.autoCookerOffButtonBreakFast.SetActive(true);
                            autoCookerBreakFast.autoCookerOnButtonBreakFast.SetActive(false);
                        }
                    }
                    else
                    {
                        autoCookerBreakFast.autoCookerUnlockButtonBreakFast.SetActive(true);
                        autoCookerBreakFast.autoCookerToggleButtonBreakFast.SetActive(false);
                    }
                }
                // The egg, bacon and sausage pan panels hide together while the cooker is on.
                if (isAutoCookerEnabled)
                {
                    autoCookerBreakFast.eggPanPanel.SetActive(false);
                    autoCookerBreakFast.baconPanPanel.SetActive(false);
                    autoCookerBreakFast.sausagePanPanel.SetActive(false);
                }
                else
                {
                    autoCookerBreakFast.eggPanPanel.SetActive(true);
                    autoCookerBreakFast.baconPanPanel.SetActive(true);
                    autoCookerBreakFast.sausagePanPanel.SetActive(true);
                }
                // The count runs over appliancesGrid's children, not over autoCookerBreakFast's
                // objects.
                int activeApplianceCount = 0;
                int applianceWidth = 210;
                int totalApplianceCount = appliancesGrid.transform.childCount;
                for (int i = 0; i < totalApplianceCount; i++)
                {
                    if (appliancesGrid.transform.GetChild(i).gameObject.activeSelf)
                        activeApplianceCount++;
                }

                // Sibling reorder, then the inactive count, in that order on one line.
                autoCookerBreakFast.autoCookerPanelBreakFast.transform.SetAsLastSibling(); int inactiveAppliances = totalApplianceCount - activeApplianceCount;
                float startingX = appliancesGridPos.x - (inactiveAppliances * (applianceWidth / 2));
                float gridWidth = activeApplianceCount * applianceWidth;
            appliancesGrid.sizeDelta = new Vector2(gridWidth, 300);

            if (isToggleClicked)
            {
                appliancesGrid.localPosition = new Vector3(startingX, appliancesGrid.localPosition.y, appliancesGrid.localPosition.z);
                isToggleClicked = false;
            }

        }
        else if (Global.cityID == 9) { 
                // City 9 uses the IceCream-suffixed flags and the autoCookerIceCream holder.
                autoCookerIceCream.autoCookerPanelIceCream.SetActive(Global.isAutoCookerUnlockedForIceCream);
                if (autoCookerIceCream.autoCookerPanelIceCream.activeSelf)
                {
                    if (Global.isAutoCookerPurchasedForIceCream)
                    {
                        autoCookerIceCream.autoCookerUnlockButtonIceCream.SetActive(false);
                        autoCookerIceCream.autoCookerToggleButtonIceCream.SetActive(true);

                        // On and Off stay mutually exclusive, so exactly one shows once the cooker
                        // is purchased.
                        if (isAutoCookerEnabled)
                        {
                            autoCookerIceCream.autoCookerOffButtonIceCream.SetActive(false);
                            autoCookerIceCream.autoCookerOnButtonIceCream.SetActive(true);
                        }
                        else
                        {
                            autoCookerIceCream.autoCookerOffButtonIceCream.SetActive(true);
                            autoCookerIceCream.autoCookerOnButtonIceCream.SetActive(false);
                        }
                    }
                    else
                    {
                        autoCookerIceCream.autoCookerUnlockButtonIceCream.SetActive(true);
                        autoCookerIceCream.autoCookerToggleButtonIceCream.SetActive(false);
                    }
                }
                // A single panel, iceCreamPanel, follows the enabled flag here.
                if (isAutoCookerEnabled)
                {
                    autoCookerIceCream.iceCreamPanel.SetActive(false);
                }
                else
                {
                    autoCookerIceCream.iceCreamPanel.SetActive(true);
                }
                // With everything active, the inactive count is 0 and startingX equals
                // appliancesGridPos.x.
                int activeApplianceCount = 0;
                int applianceWidth = 210;
                int totalApplianceCount = appliancesGrid.transform.childCount;
                for (int i = 0; i < totalApplianceCount; i++)
                {
                    if (appliancesGrid.transform.GetChild(i).gameObject.activeSelf)
                        activeApplianceCount++;
                }

                // The panel is moved to last sibling before the width is worked out; the order
                // does not change the count.
                autoCookerIceCream.autoCookerPanelIceCream.transform.SetAsLastSibling(); int inactiveAppliances = totalApplianceCount - activeApplianceCount;
                float startingX = appliancesGridPos.x - (inactiveAppliances * (applianceWidth / 2));
                float gridWidth = activeApplianceCount * applianceWidth;
            appliancesGrid.sizeDelta = new Vector2(gridWidth, 300);

            if (isToggleClicked)
            {
                appliancesGrid.localPosition = new Vector3(startingX, appliancesGrid.localPosition.y, appliancesGrid.localPosition.z);
                isToggleClicked = false;
            }

        }
        else if (Global.cityID == 10) { 
                // City 10 uses the BubbleTea-suffixed flags and the autoCookerBubbleTea holder.
                autoCookerBubbleTea.autoCookerPanelBubbleTea.SetActive(Global.isAutoCookerUnlockedForBubbleTea);
                if (autoCookerBubbleTea.autoCookerPanelBubbleTea.activeSelf)
                {
                    // The purchase check gates the toggle button, as in the other cities.
                    if (Global.isAutoCookerPurchasedForBubbleTea)
                    {
                        autoCookerBubbleTea.autoCookerUnlockButtonBubbleTea.SetActive(false);
                        autoCookerBubbleTea.autoCookerToggleButtonBubbleTea.SetActive(true);

                        if (isAutoCookerEnabled)
                        {
                            autoCookerBubbleTea.autoCookerOffButtonBubbleTea.SetActive(false);
                            autoCookerBubbleTea.autoCookerOnButtonBubbleTea.SetActive(true);
                        }
                        else
                        {
                            autoCookerBubbleTea.autoCookerOffButtonBubbleTea.SetActive(true);
                            autoCookerBubbleTea.autoCookerOnButtonBubbleTea.SetActive(false);
                        }
                    }
                    else
                    {
                        autoCookerBubbleTea.autoCookerUnlockButtonBubbleTea.SetActive(true);
                        autoCookerBubbleTea.autoCookerToggleButtonBubbleTea.SetActive(false);
                    }
                }
                // bobaSteamerPanel is the only panel this city hides while the cooker is on.
                if (isAutoCookerEnabled)
                {
                    autoCookerBubbleTea.bobaSteamerPanel.SetActive(false);
                }
                else 
                {
                    autoCookerBubbleTea.bobaSteamerPanel.SetActive(true);
                }
                // This is the same per-slot layout as the other branches, so every city's grid
                // shares the 210-unit slot width.
                int activeApplianceCount = 0;
                int applianceWidth = 210;
                int totalApplianceCount = appliancesGrid.transform.childCount;
                for (int i = 0; i < totalApplianceCount; i++)
                {
                    if (appliancesGrid.transform.GetChild(i).gameObject.activeSelf)
                        activeApplianceCount++;
                }

                // The panel moves to the end of its parent's children before the width and shift
                // are computed.
                autoCookerBubbleTea.autoCookerPanelBubbleTea.transform.SetAsLastSibling(); int inactiveAppliances = totalApplianceCount - activeApplianceCount;
                float startingX = appliancesGridPos.x - (inactiveAppliances * (applianceWidth / 2));
                float gridWidth = activeApplianceCount * applianceWidth;
            appliancesGrid.sizeDelta = new Vector2(gridWidth, 300);

            if (isToggleClicked)
            {
                appliancesGrid.localPosition = new Vector3(startingX, appliancesGrid.localPosition.y, appliancesGrid.localPosition.z);
                isToggleClicked = false;
            }

        }
        else if (Global.cityID == 12) { 
                    // City 12 uses the Alpine-suffixed flags and the autoCookerAlpine holder.
                    autoCookerAlpine.autoCookerPanelAlpine.SetActive(Global.isAutoCookerUnlockedForAlpine);
                if (autoCookerAlpine.autoCookerPanelAlpine.activeSelf)
                {
                    // Purchase decides unlock-versus-toggle here too; the panel's visibility was
                    // already set from the unlock flag.
                    if (Global.isAutoCookerPurchasedForAlpine)
                    {
                        autoCookerAlpine.autoCookerUnlockButtonAlpine.SetActive(false);
                        autoCookerAlpine.autoCookerToggleButtonAlpine.SetActive(true);

                        if (isAutoCookerEnabled)
                        {
                            autoCookerAlpine.autoCookerOffButtonAlpine.SetActive(false);
                            autoCookerAlpine.autoCookerOnButtonAlpine.SetActive(true);
                        }
                        else
                        {
                            autoCookerAlpine.autoCookerOffButtonAlpine.SetActive(true);
                            autoCookerAlpine.autoCookerOnButtonAlpine.SetActive(false);
                        }
                    }
                    else
                    {
                        autoCookerAlpine.autoCookerUnlockButtonAlpine.SetActive(true);
                        autoCookerAlpine.autoCookerToggleButtonAlpine.SetActive(false);
                    }
                }
                // sausageMakerPanel alone follows the cooker state in this city.
                if (isAutoCookerEnabled)
                {
                    autoCookerAlpine.sausageMakerPanel.SetActive(false);
                }
                else
                {
                    autoCookerAlpine.sausageMakerPanel.SetActive(true);
                }
                // Example: 7 children with 3 inactive gives startingX = appliancesGridPos.x - 315
                // and width 840.
                int activeApplianceCount = 0;
                int applianceWidth = 210;
                int totalApplianceCount = appliancesGrid.transform.childCount;
                for (int i = 0; i < totalApplianceCount; i++)
                {
                    if (appliancesGrid.transform.GetChild(i).gameObject.activeSelf)
                        activeApplianceCount++;
                }

                // The last-sibling move is followed by the inactive count on the same line.
                autoCookerAlpine.autoCookerPanelAlpine.transform.SetAsLastSibling(); int inactiveAppliances = totalApplianceCount - activeApplianceCount;
                float startingX = appliancesGridPos.x - (inactiveAppliances * (applianceWidth / 2));
                float gridWidth = activeApplianceCount * applianceWidth;
            appliancesGrid.sizeDelta = new Vector2(gridWidth, 300);

            if (isToggleClicked)
            {
                appliancesGrid.localPosition = new Vector3(startingX, appliancesGrid.localPosition.y, appliancesGrid.localPosition.z);
                isToggleClicked = false;
            }

        }
        else if (Global.cityID == 13) { 
                // City 13 uses the Tapas-suffixed flags and the autoCookerTapas holder.
                autoCookerTapas.autoCookerPanelTapas.SetActive(Global.isAutoCookerUnlockedForTapas);
                if (autoCookerTapas.autoCookerPanelTapas.activeSelf)
                {
                    // An unpurchased cooker shows its unlock button whatever value the caller
                    // passed.
                    if (Global.isAutoCookerPurchasedForTapas)
                    {
                        autoCookerTapas.autoCookerUnlockButtonTapas.SetActive(false);
                        autoCookerTapas.autoCookerToggleButtonTapas.SetActive(true);

                        if (isAutoCookerEnabled)
                        {
                            autoCookerTapas.autoCookerOffButtonTapas.SetActive(false);
                            autoCookerTapas.autoCookerOnButtonTapas.SetActive(true);
                        }
                        else
                        {
                            autoCookerTapas.autoCookerOffButtonTapas.SetActive(true);
                            autoCookerTapas.autoCookerOnButtonTapas.SetActive(false);
                        }
                    }
                    else
                    {
                        autoCookerTapas.autoCookerUnlockButtonTapas.SetActive(true);
                        autoCookerTapas.autoCookerToggleButtonTapas.SetActive(false);
                    }
                }
                // croquetteMakerPanel is the single panel driven by the enabled value here.
                if (isAutoCookerEnabled)
                {
                    autoCookerTapas.croquetteMakerPanel.SetActive(false);
                }
                else
                {
                    autoCookerTapas.croquetteMakerPanel.SetActive(true);
                }
                // Children hidden by the step above count as inactive from here on.
                int activeApplianceCount = 0;
                int applianceWidth = 210;
                int totalApplianceCount = appliancesGrid.transform.childCount;
                for (int i = 0; i < totalApplianceCount; i++)
                {
                    if (appliancesGrid.transform.GetChild(i).gameObject.activeSelf)
                        activeApplianceCount++;
                }

                // As elsewhere, the panel is moved last, then the inactive total is taken.
                autoCookerTapas.autoCookerPanelTapas.transform.SetAsLastSibling(); int inactiveAppliances = totalApplianceCount - activeApplianceCount;
                float startingX = appliancesGridPos.x - (inactiveAppliances * (applianceWidth / 2));
                float gridWidth = activeApplianceCount * applianceWidth;
                appliancesGrid.sizeDelta = new Vector2(gridWidth, 300);

            if (isToggleClicked)
            {
                appliancesGrid.localPosition = new Vector3(startingX, appliancesGrid.localPosition.y, appliancesGrid.localPosition.z);
                isToggleClicked = false;
            }

        }
        else if (Global.cityID == 14)
        {
            // City 14 uses the SpaceStreet-suffixed flags and the autoCookerSpaceStreet holder.
            autoCookerSpaceStreet.autoCookerPanelSpaceStreet.SetActive(Global.isAutoCookerUnlockedForSpaceStreet);
            if (autoCookerSpaceStreet.autoCookerPanelSpaceStreet.activeSelf)
            {
                // The purchase flag comes from Global; the enabled state comes from the parameter.
                if (Global.isAutoCookerPurchasedForSpaceStreet)
                {
                    autoCookerSpaceStreet.autoCookerUnlockButtonSpaceStreet.SetActive(false);
                    autoCookerSpaceStreet.autoCookerToggleButtonSpaceStreet.SetActive(true);

                    if (isAutoCookerEnabled)
                    {
                        autoCookerSpaceStreet.autoCookerOffButtonSpaceStreet.SetActive(false);
                        autoCookerSpaceStreet.autoCookerOnButtonSpaceStreet.SetActive(true);
                    }
                    else
                    {
                        autoCookerSpaceStreet.autoCookerOffButtonSpaceStreet.SetActive(true);
                        autoCookerSpaceStreet.autoCookerOnButtonSpaceStreet.SetActive(false);
                    }
                }
                else
                {
                    autoCookerSpaceStreet.autoCookerUnlockButtonSpaceStreet.SetActive(true);
                    autoCookerSpaceStreet.autoCookerToggleButtonSpaceStreet.SetActive(false);
                }
            }
            // Three pan panels (star steak, grilled space crab, astro burrito) are hidden together
            // while the cooker is on.
            if (isAutoCookerEnabled)
            {
                autoCookerSpaceStreet.starSteakPanPanel.SetActive(false);
                autoCookerSpaceStreet.grilledSpaceCrabPanPanel.SetActive(false);
                autoCookerSpaceStreet.astroBurritoPanPanel.SetActive(false);
            }
            else
            {
                autoCookerSpaceStreet.starSteakPanPanel.SetActive(true);
                autoCookerSpaceStreet.grilledSpaceCrabPanPanel.SetActive(true);
                autoCookerSpaceStreet.astroBurritoPanPanel.SetActive(true);
            }
            // The count is taken after the three pans change, so turning the cooker on lowers the
            // active count by up to three.
            int activeApplianceCount = 0;
            int applianceWidth = 210;
            int totalApplianceCount = appliancesGrid.transform.childCount;
            for (int i = 0; i < totalApplianceCount; i++)
            {
                if (appliancesGrid.transform.GetChild(i).gameObject.activeSelf)
                    activeApplianceCount++;
            }

            // The sibling move, then the inactive count; ToggleAutoCooker may move the panel to
            // first afterwards.
            autoCookerSpaceStreet.autoCookerPanelSpaceStreet.transform.SetAsLastSibling(); int inactiveAppliances = totalApplianceCount - activeApplianceCount;
            float startingX = appliancesGridPos.x - (inactiveAppliances * (applianceWidth / 2));
            float gridWidth = activeApplianceCount * applianceWidth;
            appliancesGrid.sizeDelta = new Vector2(gridWidth, 300);

            // This branch also consumes isToggleClicked, so a click-driven redraw for city 14
            // shifts the grid once.
            if (isToggleClicked)
            {
                appliancesGrid.localPosition = new Vector3(startingX, appliancesGrid.localPosition.y, appliancesGrid.localPosition.z);
                isToggleClicked = false;
            }

        }

    }

    /// <summary>
    /// Click handler for a city's cooker on/off button. For a purchased cooker it flips that city's
    /// enabled flag in Global and redraws through SetUIForAutoCooker. It then fixes the panel's
    /// sibling order and ends with UpdateApplianceUI. The sound and the final UpdateApplianceUI run
    /// on every click, even when the current city has no case or its cooker is not purchased.
    /// </summary>
    public void ToggleAutoCooker()
    {
        // Set before the switch so that the SetUIForAutoCooker call below moves the grid. If no
        // call is made, because the city has no case or the cooker is not purchased, the flag
        // stays true and the next SetUIForAutoCooker for a listed city will shift the grid
        // instead.
        isToggleClicked = true;
        // Reset on every click, before any city check and before UpdateApplianceUI runs. No code
        // in this file reads it in between.
        availableKitchenItems = 0;
        // The tap sound plays whether or not anything is toggled.
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        // The case list matches the city branches in SetUIForAutoCooker. A city ID outside it only
        // gets the sound, the resets and UpdateApplianceUI.
        switch(Global.cityID)
        {
            case 0:
                // An unpurchased cooker ignores the click; no flag flips and the grid is not
                // redrawn.
                if (Global.isAutoCookerPurchased){
                    // This flips the stored on/off state in Global, so the new state applies
                    // wherever that flag is read, not only in this menu.
                    Global.isAutoCookerEnabledForPasta = !Global.isAutoCookerEnabledForPasta;
                    // The grid is switched off while its children are changed. Switching it back
                    // on below runs OnEnable for the grid and its active children.
                    appliancesGrid.gameObject.SetActive(false);
                    // The flag is passed after it has been flipped, so the redraw shows the new
                    // state.
                    SetUIForAutoCooker(Global.isAutoCookerEnabledForPasta);

                    // The panel is inactive when the cooker is locked, and then its sibling order
                    // is left alone.
                    if (autoCookerPanel.activeSelf)
                    {
                        // This overrides the last-sibling move made inside SetUIForAutoCooker, so
                        // after a click the active panel ends first among its siblings.
                        autoCookerPanel.transform.SetAsFirstSibling();
                    }
                        // The grid is re-enabled only after the sibling reorder.
                        appliancesGrid.gameObject.SetActive(true);
                }
                break;

            case 2:

                // City 2 checks the Maxicon purchase flag before touching its enabled flag.
                if (Global.isAutoCookerPurchasedForMaxicon)
                {
                    // The flipped value is passed straight into the redraw on the next lines.
                    Global.isAutoCookerEnabledForMaxicon = !Global.isAutoCookerEnabledForMaxicon;
                    appliancesGrid.gameObject.SetActive(false);
                    SetUIForAutoCooker(Global.isAutoCookerEnabledForMaxicon);

                    if (autoCookerTexMex.autoCookerPanelTexMex.activeSelf)
                    {
                        // The TexMex panel moves to first, undoing the last-sibling move just made
                        // in SetUIForAutoCooker.
                        autoCookerTexMex.autoCookerPanelTexMex.transform.SetAsFirstSibling();
                    }
                        appliancesGrid.gameObject.SetActive(true);
            }
                break;
            case 5:

                // City 5 is guarded by the Asian purchase flag.
                if (Global.isAutoCookerPurchasedForAsian)
                {
                    Global.isAutoCookerEnabledForAsian = !Global.isAutoCookerEnabledForAsian;
                    appliancesGrid.gameObject.SetActive(false);
                    SetUIForAutoCooker(Global.isAutoCookerEnabledForAsian);

                    if (autoCookerAsian.autoCookerPanelAsian.activeSelf)
                    {
                        // This reorder applies only when the Asian panel is active, that is, when
                        // it is unlocked.
                        autoCookerAsian.autoCookerPanelAsian.transform.SetAsFirstSibling();
                    }
                        appliancesGrid.gameObject.SetActive(true);
            }
                break;
            case 6:

                // City 6 toggles the BBQ oven flags rather than cooker flags, and the oven value
                // is what SetUIForAutoCooker receives.
                if (Global.isAutoOvenPurchasedForBBQ)
                {
                    Global.isAutoOvenEnabledForBBQ = !Global.isAutoOvenEnabledForBBQ;
                    appliancesGrid.gameObject.SetActive(false);
                    SetUIForAutoCooker(Global.isAutoOvenEnabledForBBQ);

                    if (autoOvenBBQ.autoOvenPanel.activeSelf)
                    {
                        // autoOvenPanel goes first among its siblings after the redraw.
                        autoOvenBBQ.autoOvenPanel.transform.SetAsFirstSibling();
                    }
                    appliancesGrid.gameObject.SetActive(true);
                }
                break;
            case 7:
                // The purchase flag is spelled BreakFast, while the enabled flag flipped below is
                // spelled Breakfast.
                if (Global.isAutoCookerPurchasedForBreakFast)
                {
                    Global.isAutoCookerEnabledForBreakfast = !Global.isAutoCookerEnabledForBreakfast;
                    appliancesGrid.gameObject.SetActive(false);
                    SetUIForAutoCooker(Global.isAutoCookerEnabledForBreakfast);

                    if (autoCookerBreakFast.autoCookerPanelBreakFast.activeSelf)
                    {
                        // The breakfast panel moves to first only when active.
                        autoCookerBreakFast.autoCookerPanelBreakFast.transform.SetAsFirstSibling();
                    }
                        appliancesGrid.gameObject.SetActive(true);
                }
                break;
            case 9:
                // City 9 is guarded by the IceCream purchase flag.
                if (Global.isAutoCookerPurchasedForIceCream)
                {
                    Global.isAutoCookerEnabledForIceCream = !Global.isAutoCookerEnabledForIceCream;
                    appliancesGrid.gameObject.SetActive(false);
                    SetUIForAutoCooker(Global.isAutoCookerEnabledForIceCream);

                    if (autoCookerIceCream.autoCookerPanelIceCream.activeSelf)
                    {
                        // This reorder runs after SetUIForAutoCooker has already resized the grid.
                        autoCookerIceCream.autoCookerPanelIceCream.transform.SetAsFirstSibling();
                    }
                        appliancesGrid.gameObject.SetActive(true);
                }
                break;
            case 10:

                // City 10 is guarded by the BubbleTea purchase flag.
                if (Global.isAutoCookerPurchasedForBubbleTea)
                {
                    Global.isAutoCookerEnabledForBubbleTea = !Global.isAutoCookerEnabledForBubbleTea;
                    appliancesGrid.gameObject.SetActive(false);
                    SetUIForAutoCooker(Global.isAutoCookerEnabledForBubbleTea);

                    if (autoCookerBubbleTea.autoCookerPanelBubbleTea.activeSelf)
                    {
                        // The sibling move happens while the grid is still switched off.
                        autoCookerBubbleTea.autoCookerPanelBubbleTea.transform.SetAsFirstSibling();
                    }
                        appliancesGrid.gameObject.SetActive(true);
                }
                break;
            case 12:

                // City 12 is guarded by the Alpine purchase flag.
                if (Global.isAutoCookerPurchasedForAlpine)
                {
                    Global.isAutoCookerEnabledForAlpine = !Global.isAutoCookerEnabledForAlpine;
                    appliancesGrid.gameObject.SetActive(false);
                    SetUIForAutoCooker(Global.isAutoCookerEnabledForAlpine);

                    if (autoCookerAlpine.autoCookerPanelAlpine.activeSelf)
                    {
                        // The Alpine panel goes to first after the redraw.
                        autoCookerAlpine.autoCookerPanelAlpine.transform.SetAsFirstSibling();
                    }
                        appliancesGrid.gameObject.SetActive(true);
                }
                break;
            case 13:

                // City 13 is guarded by the Tapas purchase flag.
                if (Global.isAutoCookerPurchasedForTapas)
                {
                    Global.isAutoCookerEnabledForTapas = !Global.isAutoCookerEnabledForTapas;
                    appliancesGrid.gameObject.SetActive(false);
                    SetUIForAutoCooker(Global.isAutoCookerEnabledForTapas);

                    if (autoCookerTapas.autoCookerPanelTapas.activeSelf)
                    {
                        // The Tapas panel goes first only if it is active after the redraw.
                        autoCookerTapas.autoCookerPanelTapas.transform.SetAsFirstSibling();
                    }
                        appliancesGrid.gameObject.SetActive(true);
                }

                break;

            case 14:

                // City 14 is guarded by the SpaceStreet purchase flag.
                if (Global.isAutoCookerPurchasedForSpaceStreet)
                {
                    Global.isAutoCookerEnabledForSpaceStreet = !Global.isAutoCookerEnabledForSpaceStreet;
                    appliancesGrid.gameObject.SetActive(false);
                    SetUIForAutoCooker(Global.isAutoCookerEnabledForSpaceStreet);

                    if (autoCookerSpaceStreet.autoCookerPanelSpaceStreet.activeSelf)
                    {
                        // The SpaceStreet panel moves to first before the grid is switched back
                        // on.
                        autoCookerSpaceStreet.autoCookerPanelSpaceStreet.transform.SetAsFirstSibling();
                    }
                        appliancesGrid.gameObject.SetActive(true);
            }
                break;

        }
        // Runs after every click, with availableKitchenItems already reset to 0 and, for a
        // purchased cooker, the grid already redrawn and re-enabled.
        UpdateApplianceUI();
    }

}
