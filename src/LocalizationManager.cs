/*
 * Holds one string table per language, picks the game's language on start and pushes the matching
 * strings into the registered UI text components. Start takes the saved PlayerPrefs "Language"
 * value or, on first launch, the system language. It then calls Localization.LoadAllLocalization
 * and ActivateLanguage, which fills every element of textList and textMeshList from the active
 * table and sets GameManager's language icon. The two SelectLanguage overloads switch language, by
 * index or by cycling, save the choice and reapply it, and ShowRateBox builds the rating dialog's
 * texts in the current language. Language codes map to indices as tr 0, en 1, de 2, fr 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using TMPro;
using Galnedor;

public class LocalizationManager : MonoBehaviour
{


    /// <summary>
    /// Assigned in Awake so other scripts can reach this component; if several instances wake, the
    /// last one assigned wins.
    /// </summary>
    public static LocalizationManager instance;

    /// <summary>
    /// Per-language tables: ActivateLanguage reads keys of the form "textList_N" from them, and
    /// GetLocalizedText reads any key.
    /// </summary>
    public Dictionary<string, string> trText;
    public Dictionary<string, string> enText;
    public Dictionary<string, string> deText;
    public Dictionary<string, string> esText;
    public Dictionary<string, string> frText;
    public Dictionary<string, string> itText;
    public Dictionary<string, string> ptText;

    /// <summary>
    /// Element i of textList reads key "textList_i" and element i of textMeshList reads
    /// "textList_(i+9)", so textMeshList[0] reads "textList_9"; the two key ranges stay apart while
    /// textList holds at most nine items.
    /// </summary>
    public List<TextMeshProUGUI> textMeshList;
    public List<Text> textList;

    /// <summary>
    /// Rating-dialog texts, filled by RateBoxDefaults just before ShowRateBox copies them into the
    /// dialog.
    /// </summary>
    string RB_Title;
    string RB_Message;
    string RB_Rate;
    string RB_Post;
    string RB_Reject;

    /// <summary>
    /// Index of the active language, also used as the langIcons index; SelectLanguage() steps it to
    /// cycle through the languages.
    /// </summary>
    int activeLanguageIndex;
    /// <summary>
    /// Table of the language that was active before the last switch, set by Start and by both
    /// SelectLanguage overloads.
    /// </summary>
    Dictionary<string, string> lastActiveLanguageText = new Dictionary<string, string>();
    private void Awake()
    {
        instance = this;
    }
    // Use this for initialization
    void Start ()
    {

        // First launch with no saved choice: the system language decides, and a supported match is
        // saved so later launches take the else branch.
        if (!PlayerPrefs.HasKey("Language"))
        {



            switch (Application.systemLanguage)
            {
                case SystemLanguage.Turkish:
                    Localization.Language = "tr";
                    lastActiveLanguageText = trText;
                    PlayerPrefs.SetString("Language", "tr");
                    GameManager.instance.langIcon.sprite = GameManager.instance.langIcons[0];
                    break;
                
                case SystemLanguage.German:
                    Localization.Language = "de";
                    lastActiveLanguageText = deText;
                    PlayerPrefs.SetString("Language", "de");
                    GameManager.instance.langIcon.sprite = GameManager.instance.langIcons[2];
                    break;

                case SystemLanguage.French:
                    Localization.Language = "fr";
                    lastActiveLanguageText = frText;
                    PlayerPrefs.SetString("Language", "fr");
                    GameManager.instance.langIcon.sprite = GameManager.instance.langIcons[3];
                    break;

                // Any other system language falls back to English; this branch leaves the Language
                // key unset, so the next launch checks the system language again.
                default:
                    lastActiveLanguageText = enText;
                    Localization.Language = "en";
                    GameManager.instance.langIcon.sprite = GameManager.instance.langIcons[1];
                    break;
            }
            


            
        }
        else
        {
            // A saved code other than tr, fr or de, "en" included, lands in the default English
            // branch.
            Localization.Language = PlayerPrefs.GetString("Language");

            switch (Localization.Language)
            {
                case "tr":
                    lastActiveLanguageText = trText;
                    GameManager.instance.langIcon.sprite = GameManager.instance.langIcons[0];
                    break;

                


                case "fr":
                    lastActiveLanguageText = frText;
                    GameManager.instance.langIcon.sprite = GameManager.instance.langIcons[3];
                    break;
                    
                case "de":
                    lastActiveLanguageText = deText;
                    GameManager.instance.langIcon.sprite = GameManager.instance.langIcons[2];
                    break;

                default:

                    lastActiveLanguageText = enText;
                    GameManager.instance.langIcon.sprite = GameManager.instance.langIcons[1];
                    break;
            }

        }
        // Loading is called before ActivateLanguage reads the tables, and ActivateLanguage then
        // sets the icon again from its own index.
        Localization.LoadAllLocalization();
        ActivateLanguage(Localization.Language);

        // Start relies on GameManager.instance already being assigned, since every branch above
        // and this call go through it.
        GameManager.instance.ChangeLangETC();
    }

    /// <summary>
    /// Returns the entry for key from the tr, fr, de or es table when that is the active code, and
    /// from English otherwise; a key missing from the table throws inside the try, and "?" is
    /// returned instead.
    /// </summary>
    public string GetLocalizedText(string key)
    {

        try
        {
            if (Localization.Language == "tr")
            {
                return trText[key];
            }
            else if (Localization.Language == "fr")
            {
                return frText[key];
            }

            else if (Localization.Language == "de")
            {

                return deText[key];
            }

            else if (Localization.Language == "es")
            {

                return esText[key];
            }

            else
            {
                return enText [key];
            }
        }
        catch(System.Exception)
        {
            return "?";
        }
        
    }

    /// <summary>
    /// Stores the code, rewrites each registered text from that language's table, then sets the
    /// icon; codes other than fr, de and tr, "es" included, use English.
    /// </summary>
    public void ActivateLanguage(string language)
    {

        // Any exception, such as a missing "textList_N" key, is swallowed: texts already written
        // stay changed, later ones keep their old text, and the icon is not updated, while
        // Localization.Language already holds the new code.
        try
        {
            Localization.Language = language;

            if (Localization.Language == "fr")
            {
                for (int i = 0; i < textList.Count; i++)
                {
                    textList[i].text = frText["textList_" + i];
                }

                for (int i = 0; i < textMeshList.Count; i++)
                {
                    textMeshList[i].text = frText["textList_" + (i + 9)];
                }
                activeLanguageIndex = 3;

            }

            else if (Localization.Language == "de")
            {
                for (int i = 0; i < textList.Count; i++)
                {
                    textList[i].text = deText["textList_" + i];
                }

                for (int i = 0; i < textMeshList.Count; i++)
                {
                    textMeshList[i].text = deText["textList_" + (i + 9)];
                }
                activeLanguageIndex = 2;
            }

            else if (Localization.Language == "tr")
            {
                for (int i = 0; i < textList.Count; i++)
                {
                    textList[i].text = trText["textList_" + i];
                }

                for (int i = 0; i < textMeshList.Count; i++)
                {
                    textMeshList[i].text = trText["textList_" + (i + 9)];
                }
                activeLanguageIndex = 0;
            }

            else 
            {
                for (int i = 0; i < textList.Count; i++)
                {
                    textList[i].text = enText["textList_" + i];
                }

                for (int i = 0; i < textMeshList.Count; i++)
                {
                    textMeshList[i].text = enText["textList_" + (i + 9)];
                }
                activeLanguageIndex = 1;
            }

            if (activeLanguageIndex > 3)
            {
                activeLanguageIndex = 0;
            }
            // The icon follows the index just set, e.g. "de" gives index 2 and langIcons[2].
            GameManager.instance.langIcon.sprite = GameManager.instance.langIcons[activeLanguageIndex];
        }
        catch(System.Exception)
        {

        }
        
    }

    /// <summary>
    /// Switches to the language with index i, saves it under "Language" and reapplies all texts;
    /// any other i leaves the language unchanged but still calls ChangeLangETC.
    /// </summary>
    public void SelectLanguage(int i)
    {
        // Records the table of the language that was active before the switch.
        switch (Localization.Language)
            {
                case "tr":
                    lastActiveLanguageText = trText;
                    break;

                


                case "en":
                    lastActiveLanguageText = enText;

                    break;
                    
                case "de":
                    lastActiveLanguageText = deText;

                    break;

                case "fr":
                    lastActiveLanguageText = frText;
                    break;

                default:

                    lastActiveLanguageText = enText;

                    break;
            }
        switch (i)
        {
            case 0:



                Localization.Language = "tr";
                PlayerPrefs.SetString("Language", "tr");

                ActivateLanguage(Localization.Language);
                break;
            case 1:

                Localization.Language = "en";
                PlayerPrefs.SetString("Language", "en");

                ActivateLanguage(Localization.Language);

                break;
            case 2:
                Localization.Language = "de";
                PlayerPrefs.SetString("Language", "de");
                ActivateLanguage(Localization.Language);

                break;
            case 3:
              
                Localization.Language = "fr";
                PlayerPrefs.SetString("Language", "fr");
                ActivateLanguage(Localization.Language);
                break;

            default:
                break;
        }

        GameManager.instance.ChangeLangETC();
    }

    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine: after a 0.3 s wait it fills the RB_
    /// texts for the language active at that moment and copies them into the RateBox default text
    /// settings before showing the dialog.
    /// </summary>
    public IEnumerator ShowRateBox()
    {
        yield return new WaitForSeconds(0.3f);

        // Must run before the assignments below, which read the RB_ fields it fills.
        RateBoxDefaults();
        //Set the title you want to show 
        PaperPlaneTools.RateBox.Instance.DefaultTextSettings.Title = RB_Title;
        //Set the message you want to show
        PaperPlaneTools.RateBox.Instance.DefaultTextSettings.Message = RB_Message;
        //Set the rate button title you want to show
        PaperPlaneTools.RateBox.Instance.DefaultTextSettings.RateButtonTitle = RB_Rate;
        //Set the postpone button title you want to show
        PaperPlaneTools.RateBox.Instance.DefaultTextSettings.PostponeButtonTitle = RB_Post;
        //Set the reject button title you want to show
        PaperPlaneTools.RateBox.Instance.DefaultTextSettings.RejectButtonTitle = RB_Reject;

        PaperPlaneTools.RateBox.Instance.Show();
    }

    /// <summary>
    /// Fills the five RB_ fields for Localization.Language; unknown codes get the same texts as
    /// "en".
    /// </summary>
    void RateBoxDefaults()
    {
        switch (Localization.Language)
        {
            case "tr":
                RB_Title = "Oyunumuzu beğendiniz mi?";
                RB_Message = "Lütfen oy vererek bizi destekleyiniz.";
                RB_Rate = "Evet";
                RB_Post = "Daha Sonra";
                RB_Reject = "Hayır";
                break;


                
            case "de":
                RB_Title = "Magst du unser Spiel?";
                RB_Message = "Bitte unterstützen Sie uns bei der Abstimmung.";
                RB_Rate = "Ja";
                RB_Post = "Später";
                RB_Reject = "Keine";
                break;

            case "es":
                RB_Title = "¿Te gusta nuestro juego?";
                RB_Message = "Por favor apoyenos votando.";
                RB_Rate = "Sí";
                RB_Post = "Más tarde";
                RB_Reject = "No";

                break;


            case "en":
                RB_Title = "Do you like our game?";
                RB_Message = "Please support us by voting.";
                RB_Rate = "Yes";
                RB_Post = "Later";
                RB_Reject = "No";
                break;

            case "fr":
                RB_Title = "Aimez-vous notre jeu?";
                RB_Message = "S'il vous plaît, soutenez-nous en votant.";
                RB_Rate = "Oui";
                RB_Post = "Plus tard";
                RB_Reject = "Non";
                break;
            default:
                RB_Title = "Do you like our game?";
                RB_Message = "Please support us by voting.";
                RB_Rate = "Yes";
                RB_Post = "Later";
                RB_Reject = "No";
                break;
        }
    }

    /// <summary>
    /// Cycles tr, en, de, fr and back to tr: from fr the index goes 3 to 4, wraps to 0, and Turkish
    /// is saved and applied.
    /// </summary>
    public void SelectLanguage()
    {

        // Steps from the index set by the last ActivateLanguage call, so the cycle follows the
        // language currently shown.
        activeLanguageIndex++;

        if (activeLanguageIndex > 3)
        {
            activeLanguageIndex = 0;
        }
        switch (Localization.Language)
        {
            case "tr":
                lastActiveLanguageText = trText;
                break;
            case "en":
                lastActiveLanguageText = enText;
                break;

            case "de":
                lastActiveLanguageText = deText;
                break;

            case "fr":
                lastActiveLanguageText = frText;
                break;
           
            default:
                lastActiveLanguageText = enText;
                break;
        }
        // The index is 0 to 3 here, so one of the four cases always runs, and ActivateLanguage
        // sets the index to the same value again.
        switch (activeLanguageIndex)
        {
            case 0:
                Localization.Language = "tr";
                PlayerPrefs.SetString("Language", "tr");
                ActivateLanguage(Localization.Language);
                break;
            case 1:

                Localization.Language = "en";
                PlayerPrefs.SetString("Language", "en");

                ActivateLanguage(Localization.Language);

                break;
            case 2:
                Localization.Language = "de";
                PlayerPrefs.SetString("Language", "de");
                ActivateLanguage(Localization.Language);

                break;

            case 3:
                Localization.Language = "fr";
                PlayerPrefs.SetString("Language", "fr");
                ActivateLanguage(Localization.Language);
                break;


            default:
                break;
        }

        GameManager.instance.ChangeLangETC();
    }
}
