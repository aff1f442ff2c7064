/*
 * Switches the double-decker scene between departure and arrival through objects held by a shared
 * CoinToGemConverter, playing matching sounds. Departure hides the truck and shows the trip
 * object. Three seconds later it hides the NPC and may start onboarding. Arrival shows the NPC, a
 * localized callout and the claim button.
 */
using UnityEngine;

public class AnimationEventsDoubleDecker : MonoBehaviour {
    public CoinToGemConverter coinToGemConverter;
    
    void DisableTruckAndNPC()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BOARD_FALLS);
        SoundManager.instance.PlaySFX(SoundState.SFX_BUS_DRIVES_AWAY);
        SoundManager.instance.PlayBGSound(SoundState.PARTY_BUS_SEA_AMBIENCE);
        coinToGemConverter.doubleDeckerTruckObject.SetActive(false);
        coinToGemConverter.doubleDeckerTripObject.SetActive(true);
        coinToGemConverter.doubleDeckerTruckAnimator.enabled = false;

        // DisableNPC is called by its name as a string, so renaming that method silently breaks
        // this delayed call.
        Invoke("DisableNPC", 3f);
    }

    public void EnableTruckAndNPC()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUS_STOP);
        SoundManager.instance.PlayBGSound(SoundState.BG_PARTY_SOUND);
        
        // The field is static, so every CoinToGemConverter sees this flag.
        CoinToGemConverter.SeenAnimationOnClaim = true;
        
        coinToGemConverter.doubDeckerNPCCharacter.SetActive(true);
        coinToGemConverter.doubleDeckerTripObject.SetActive(false);
        coinToGemConverter.doubDeckerNPCCharacter.SetActive(true);
        if (Global.oldLanguageSelected == "Arabic")
        {
            coinToGemConverter.npcCalloutTextReference.text = ArabicSupport.ArabicFixer.Fix(Localization.Get(coinToGemConverter.npcCalloutTextAtClaim), false, false);
            // Arabic text is reshaped by ArabicFixer. Only a MiddleLeft anchor is flipped to
            // MiddleRight, and any other alignment is left as it is.
            if (coinToGemConverter.npcCalloutTextReference.alignment == TextAnchor.MiddleLeft)
            {
                coinToGemConverter.npcCalloutTextReference.alignment = TextAnchor.MiddleRight;
            }
        }
        else
        {
            coinToGemConverter.npcCalloutTextReference.text = Localization.Get(coinToGemConverter.npcCalloutTextAtClaim);
        }
        coinToGemConverter.claimButton.SetActive(true);
        coinToGemConverter.doubleDeckerTruckAnimator.enabled = false;
    }

    void DisableNPC()
    {
        Debug.LogError("Disable NPC Called");
        coinToGemConverter.doubDeckerNPCCharacter.SetActive(false);
        // The prompt shows only until party bus info onboarding is marked done, and
        // onBoardingPlaying is set right after it starts.
        if (!Global.IsPartyBusInfoOnBoardingDone)
        {
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapOnInfoButtonPartyBus);
            OnBoarding.instance.onBoardingPlaying = true;
        }
    }
}
