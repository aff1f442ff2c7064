/*
 * Maps the device language onto a localization language, then after one second shows the agreement
 * popup, or loads the Splash scene straight away if it was already accepted. Accepting records
 * that and loads Splash. While the popup is open, Escape shows a localized toast, and a second
 * press within three seconds ends the process after a one-second delay.
 */
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AgreementChecker : MonoBehaviour
{
    public GameObject agreementPopUp;

    /// <summary>
    /// Names match Application.systemLanguage strings, so a match is used unchanged.
    /// </summary>
    private static readonly string[] totalLanguages = new string[]{"English" ,"Chinese" ,"German" ,"Spanish" ,"French" ,"Indonesian" ,"Italian" ,"Japanese" ,"Korean" ,"Portuguese" ,"Russian","Arabic"};

    private void EnableAgreementPopup()
    {
        if(!Global.IsAgreementPopUpShown)
        {
            agreementPopUp.SetActive(true);
        }
        else
        {
            UnityEngine.Debug.LogError("SCENE CHANge");
            SceneManager.LoadScene("Splash");
        }        
    }
    
    public void DisableAgreementPopup()
    {
        
            UnityEngine.Debug.LogError("SCENE CHANge--");
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
            Global.IsAgreementPopUpShown = true;
            agreementPopUp.SetActive(false);
            SceneManager.LoadScene("Splash");
    }

    private void Start() 
    {
        string SelectedDeviceLanguage = Application.systemLanguage.ToString();

        // English is skipped, leaving Localization.language as it already is.
        if(SelectedDeviceLanguage !="English")
        {
            
            if(totalLanguages.Contains(SelectedDeviceLanguage))
            {
                
                 Localization.language = SelectedDeviceLanguage;
                Global.oldLanguageSelected = SelectedDeviceLanguage;
            }
            
            else if(SelectedDeviceLanguage== "ChineseTraditional" || SelectedDeviceLanguage == "ChineseSimplified"  )
            {
                
                 // Both Chinese system variants collapse to the single "Chinese" localization.
                 Localization.language = "Chinese";
                Global.oldLanguageSelected = "Chinese";
            }
            else if(SelectedDeviceLanguage == "Arabic" || SelectedDeviceLanguage == "cibarA" || SelectedDeviceLanguage.Contains("عربى")|| SelectedDeviceLanguage.Contains("اللغة العربية") || SelectedDeviceLanguage.Contains("العربية") )
            {
                
                Localization.language = "Arabic";
                Global.oldLanguageSelected = "Arabic";
            }
        }

        // Invoke calls by method name, so renaming EnableAgreementPopup silently breaks the call.
        Invoke("EnableAgreementPopup" ,1f);
    }

    int exitValue;
    private void Update() 
    {
        if(Input.GetKeyDown(KeyCode.Escape) && agreementPopUp.activeSelf)
        {
            // exitValue counts presses: 0 means first press, 1 means a press already happened
            // within the window.
            if(exitValue<1)
            {
                exitValue=1;
                // The reset after three seconds closes the double-press window.
                Invoke("ResetExitValue" ,3f);

                string TempholderText;

                // Arabic text is passed through ArabicFixer before it is displayed.
                if(Global.oldLanguageSelected =="Arabic")
                    TempholderText = ArabicSupport.ArabicFixer.Fix(Localization.Get("pressAgainToExit"),false,false);
                else
                    TempholderText = Localization.Get("pressAgainToExit");

                showToast(TempholderText);
            }
            else 
            {
                // The pending reset is cancelled so the exit cannot be undone during the
                // one-second delay.
                CancelInvoke("ResetExitValue");
                AndroidNative.instance.CancelToast();
                Invoke("ExitGame",1f);              
            }
        }
    }

    private void ExitGame()
    {
        // Ends the process outright rather than through Application.Quit.
        Process.GetCurrentProcess().Kill();
    }

    private void ResetExitValue()
    {
        exitValue=0;
    }

    public void showToast(string msg)
    {
        AndroidNative.instance.ShowToast(msg,true);
    }

    public void  GoToPrivacyPolicy()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        Application.OpenURL("https://publisher.example/privacy-policy/");

    }

    public void GoToTermsOfUse()
    {
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
        Application.OpenURL("http://www.publisher.example/terms-of-service/");
    }
}
