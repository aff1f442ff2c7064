/*
 * Swaps a bin between its open and closed objects when colliders enter or leave its trigger. This
 * happens only in the in-game state and, during onboarding, only after the burned-pasta step.
 * Entering opens the bin and schedules CloseDustBin after half a second, while leaving closes it
 * at once.
 */
using UnityEngine;

public class DustBinAnimation : MonoBehaviour
{
    public static DustBinAnimation instance;
    public GameObject openBin;
    public GameObject closeBin;
    // Start is called before the first frame update
    void Start()
    {
         // The first instance to start becomes the shared one. Later instances still run but are
         // not registered.
         if(instance==null)
            {
                instance=this;
            }
        openBin.SetActive(false);
        closeBin.SetActive(true);
    }

    void OnTriggerEnter(Collider obj)
    {

            if(MenuSystem.instance.CurrentStateID==StateID.InGameState)
            {
                if(!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.burnedPastaFirstTime))
                {    
                    if(!openBin.activeSelf)
                    {
                        
                        openBin.SetActive(true);
                        closeBin.SetActive(false);
                        // Invoke finds the method by its string name, so renaming CloseDustBin
                        // stops the timed close.
                        Invoke("CloseDustBin",0.5f);
                    }
                }
            }
    }

    void OnTriggerExit(Collider obj)
    {
            if(MenuSystem.instance.CurrentStateID==StateID.InGameState)
            {
                if(!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.burnedPastaFirstTime))
                {   
                    if(!closeBin.activeSelf)
                    {             
                            openBin.SetActive(false);
                            closeBin.SetActive(true);
                    }
                }
            }
    }

    void CloseDustBin()
    {
            // The check leaves a bin alone if a trigger exit has already closed it.
            if(openBin.activeSelf)
            {
                openBin.SetActive(false);
                closeBin.SetActive(true);
            }
    }
}
