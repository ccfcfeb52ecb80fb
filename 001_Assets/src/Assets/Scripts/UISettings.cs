/*
 * Keeps game settings in static fields, which other scripts read and which outlive this menu
 * object, and runs the settings menu that edits them. Start copies the stored values into the prev
 * trackers and the sliders, then UpdateInterface fills every label from LanguageManager and turns
 * on the toggle matching each stored choice. Toggle and slider callbacks write straight into the
 * static fields, and Update compares them with the prev copies each frame. A new language starts
 * LanguageManager.LoadLanguage and refreshes the labels on the following frame, while any change
 * of level, room or relax mode sets startNewGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettings : MonoBehaviour
{
    // before instanciate in scene
    public static int score = 0;
    /// <summary>
    /// Room index: 0 Barn, 1 Temple, 2 Lab, as set by the room toggles; UpdateInterface shows any
    /// other value as Barn.
    /// </summary>
    public static int selectionRoom = 0;
    public static float volumeFX = 1f;
    public static float volumeBG = 0.5f;
    /// <summary>
    /// Level index: 0 Beginner, 1 Intermediate, 2 Advanced; UpdateInterface shows any other value
    /// as Beginner.
    /// </summary>
    public static int selectionLevel = 0;
    public static float passthrough = 0.5f;
    public static bool showInstructions = true;
    public static bool relaxMode = false;
    /// <summary>
    /// Relax mode as of the last Update; a mismatch with relaxMode sets startNewGame.
    /// </summary>
    public static bool prevRelaxMode = false;
    public static string username = "";

    // ToggleMenuDifficulty
    [Header("Toggle Menu Difficulty")]
    public Text textDifficulty;
    public GameObject buttonBeginner;
    public GameObject buttonIntermediate;
    public GameObject buttonAdvanced;

    //ToggleMenuRoom
    [Header("Toggle Menu Room")]
    public Text textRoom;
    public GameObject buttonBarn;
    public GameObject buttonTemple;
    public GameObject buttonLab;

    // Controls Volume
    [Header("Controls Volume")]
    public Text textSoundsVolume;
    public GameObject slideSoundsVolume;
    public Text textMusicVolume;
    public GameObject slideMusicVolume;
    public Text textPassthrough;
    public GameObject slidePassthrough;

    // Toggle button Options
    [Header("Toggle Menu Options")]
    public GameObject optionRelaxMode;
    public GameObject optionShowInstructions;
    public GameObject optionFasterRender;

    // ToggleMenuLanguage
    [Header("Toggle Menu Language")]
    public GameObject buttonEnglish;
    public GameObject buttonFrench;
    public GameObject buttonGerman;
    public GameObject buttonItalian;
    public GameObject buttonPortuguese;
    public GameObject buttonSpanish;
    public GameObject buttonRussian;
    public GameObject buttonJapanese;
    public GameObject buttonChinese;
    public GameObject buttonKorean;
    public GameObject buttonArabic;
    public GameObject buttonHindi;

    public static bool gamePad;
    /// <summary>
    /// Language index from 0 to 11, in the order of the language buttons; UpdateInterface shows any
    /// other value with the English toggle.
    /// </summary>
    public static int defaultLanguage = 0;
    public static string langsVersions;
    public static bool fasterRender = false;
    /// <summary>
    /// Only ever set to true in this class, when level, room or relax mode changes; it is never
    /// cleared here.
    /// </summary>
    public static bool startNewGame = false;
    /// <summary>
    /// Language last passed to LoadLanguage; UpdateInterface picks the language toggle from this,
    /// not from defaultLanguage.
    /// </summary>
    private int prevLang = 0;
    public static int prevlevel = 0;
    public static int prevroom = 0;
    /// <summary>
    /// One-frame delay flag: it is set when a load starts and consumed by the next Update to
    /// refresh the labels.
    /// </summary>
    private bool changeLanguage = false;

    void Start ()
    {
        // Taking these snapshots before the first Update keeps the act of opening the menu from
        // counting as a change and setting startNewGame.
        prevLang = UISettings.defaultLanguage;
        UISettings.prevlevel = UISettings.selectionLevel;
        UISettings.prevRelaxMode = UISettings.relaxMode;
        UISettings.prevroom = UISettings.selectionRoom;

        // init interface
        slideSoundsVolume.GetComponent<Slider> ().value = UISettings.volumeFX;
        slideMusicVolume.GetComponent<Slider> ().value = UISettings.volumeBG;
        slidePassthrough.GetComponent<Slider> ().value = UISettings.passthrough;
        UpdateInterface ();
    }

    void Update ()
    {
        // change language
        if (changeLanguage) {
            UpdateInterface ();
            // Cleared right after the refresh so the labels are rebuilt once per language change.
            changeLanguage = false;
        }

        // change language
        if (UISettings.defaultLanguage != prevLang) {
            // Runs only when a language toggle has changed defaultLanguage; prevLang is updated at
            // once, so each change starts exactly one load.
            StartCoroutine (LanguageManager.LoadLanguage (UISettings.defaultLanguage));
            prevLang = UISettings.defaultLanguage;
            changeLanguage = true;
        }

        // Example: choosing Advanced moves selectionLevel from 0 to 2; this frame sees 0 != 2 and
        // sets startNewGame, then prevlevel becomes 2, so later frames see no change. Room and
        // relax mode follow the same pattern.
        if (UISettings.prevlevel != UISettings.selectionLevel) {
            UISettings.startNewGame = true;
        }
        UISettings.prevlevel = UISettings.selectionLevel;

        if (UISettings.prevroom != UISettings.selectionRoom) {
            UISettings.startNewGame = true;
        }
        UISettings.prevroom = UISettings.selectionRoom;

        if (UISettings.prevRelaxMode != UISettings.relaxMode) {
            UISettings.startNewGame = true;
        }
        UISettings.prevRelaxMode = UISettings.relaxMode;
    }

    // refresh user interface text
    public void UpdateInterface ()
    {
        // menu difficulty
        textDifficulty.text = LanguageManager.GetText ("Difficulty");
        // Every label is looked up by a key phrase through LanguageManager.GetText, so this method
        // must run again after a language loads.
        buttonBeginner.GetComponentInChildren<Text> ().text = LanguageManager.GetText ("Beginner");
        buttonIntermediate.GetComponentInChildren<Text> ().text = LanguageManager.GetText ("Intermediate");
        buttonAdvanced.GetComponentInChildren<Text> ().text = LanguageManager.GetText ("Advanced");

        // menu room
        textRoom.text = LanguageManager.GetText ("Room");
        buttonBarn.GetComponentInChildren<Text> ().text = LanguageManager.GetText ("Barn");
        buttonTemple.GetComponentInChildren<Text> ().text = LanguageManager.GetText ("Temple");
        buttonLab.GetComponentInChildren<Text> ().text = LanguageManager.GetText ("Lab");

        // toggle options
        optionShowInstructions.GetComponentInChildren<Text> ().text = LanguageManager.GetText ("Show Instructions");
        optionRelaxMode.GetComponentInChildren<Text> ().text = LanguageManager.GetText ("Relax Mode");
        optionFasterRender.GetComponentInChildren<Text> ().text = LanguageManager.GetText ("Faster Render");

        textSoundsVolume.text = LanguageManager.GetText ("Sounds Volume");
        textMusicVolume.text = LanguageManager.GetText ("Music Volume");
        textPassthrough.text = LanguageManager.GetText ("Video Passthrough");

        // Only the matching toggle is switched on; if its change event is wired to its
        // OnClickButton method, that also reapplies the selection and darkens the label.
        switch (UISettings.selectionLevel) {
            case 0:
            buttonBeginner.GetComponent<Toggle> ().isOn = true;
            break;
            case 1:
            buttonIntermediate.GetComponent<Toggle> ().isOn = true;
            break;
            case 2:
            buttonAdvanced.GetComponent<Toggle> ().isOn = true;
            break;
            default:
            buttonBeginner.GetComponent<Toggle> ().isOn = true;
            break;
        }
        switch (UISettings.selectionRoom) {
            case 0:
            buttonBarn.GetComponent<Toggle> ().isOn = true;
            break;
            case 1:
            buttonTemple.GetComponent<Toggle> ().isOn = true;
            break;
            case 2:
            buttonLab.GetComponent<Toggle> ().isOn = true;
            break;
            default:
            buttonBarn.GetComponent<Toggle> ().isOn = true;
            break;
        }
        // Uses prevLang, which Start and Update keep equal to defaultLanguage once a load has been
        // requested.
        switch (prevLang) {
            case 0:
            buttonEnglish.GetComponent<Toggle> ().isOn = true;
            break;
            case 1:
            buttonFrench.GetComponent<Toggle> ().isOn = true;
            break;
            case 2:
            buttonGerman.GetComponent<Toggle> ().isOn = true;
            break;
            case 3:
            buttonItalian.GetComponent<Toggle> ().isOn = true;
            break;
            case 4:
            buttonPortuguese.GetComponent<Toggle> ().isOn = true;
            break;
            case 5:
            buttonSpanish.GetComponent<Toggle> ().isOn = true;
            break;
            case 6:
            buttonRussian.GetComponent<Toggle> ().isOn = true;
            break;
            case 7:
            buttonJapanese.GetComponent<Toggle> ().isOn = true;
            break;
            case 8:
            buttonChinese.GetComponent<Toggle> ().isOn = true;
            break;
            case 9:
            buttonKorean.GetComponent<Toggle> ().isOn = true;
            break;
            case 10:
            buttonArabic.GetComponent<Toggle> ().isOn = true;
            break;
            case 11:
            buttonHindi.GetComponent<Toggle> ().isOn = true;
            break;
            default:
            buttonEnglish.GetComponent<Toggle> ().isOn = true;
            break;
        }

        // Options are only switched on here; a false setting leaves the toggle as it already is.
        if (UISettings.showInstructions) {
            optionShowInstructions.GetComponent<Toggle> ().isOn = true;
        }
        if (UISettings.relaxMode) {
            optionRelaxMode.GetComponent<Toggle> ().isOn = true;
        }
        if (UISettings.fasterRender) {
            optionFasterRender.GetComponent<Toggle> ().isOn = true;
        }
    }

    /// <summary>
    /// Opens a download link chosen by the running player (macOS, Windows, Linux or Android); on
    /// any other platform, including the editor, it only logs.
    /// </summary>
    public void OnClickButtonDownload ()
    {
        Debug.Log ("Donwload...");
        if (Application.platform == RuntimePlatform.OSXPlayer) {
            Application.OpenURL ("https://www.gamevendor.example/Spotter/downloads/MacOSX/Spotter.zip");
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer) {
            Application.OpenURL ("https://www.gamevendor.example/Spotter/downloads/Windows/Spotter.zip");
        }
        if (Application.platform == RuntimePlatform.LinuxPlayer) {
            Application.OpenURL ("https://www.gamevendor.example/Spotter/downloads/Linux/Spotter.zip");
        }
        if (Application.platform == RuntimePlatform.Android) {
            Application.OpenURL ("https://www.gamevendor.example/Spotter/downloads/Android/Spotter.apk");
        }
    }

    /// <summary>
    /// Slider callbacks store the raw slider value; its range comes from the slider itself, not
    /// from this code.
    /// </summary>
    public void OnChangeValueSlideSoundsVolume (float value)
    {
        UISettings.volumeFX = value;
    }

    public void OnChangeValueSlideMusicVolume (float value)
    {
        UISettings.volumeBG = value;
    }

    public void OnChangeValueSlidePassthrough (float value)
    {
        UISettings.passthrough = value;
    }

    /// <summary>
    /// Option toggle callbacks copy the toggle state; a relaxMode change is then picked up by
    /// Update.
    /// </summary>
    public void OnClickOptionShowInstructions (bool isOn)
    {
        UISettings.showInstructions = isOn;
    }

    public void OnClickOptionRelaxMode (bool isOn)
    {
        UISettings.relaxMode = isOn;
    }

    public void OnClickOptionFasterRender (bool isOn)
    {
        UISettings.fasterRender = isOn;
    }

    /// <summary>
    /// Level toggles: turning one on selects its level and makes the label black; turning it off
    /// only makes the label white and leaves selectionLevel alone, so the toggle that turned on
    /// decides the level.
    /// </summary>
    public void OnClickButtonAdvanced (bool isOn)
    {
        if (isOn) {
            UISettings.selectionLevel = 2;
            buttonAdvanced.GetComponentInChildren<Text> ().color = Color.black;
        }
        else {
            buttonAdvanced.GetComponentInChildren<Text> ().color = Color.white;
        }
    }

    public void OnClickButtonIntermediate (bool isOn)
    {
        if (isOn) {
            UISettings.selectionLevel = 1;
            buttonIntermediate.GetComponentInChildren<Text> ().color = Color.black;
        }
        else {
            buttonIntermediate.GetComponentInChildren<Text> ().color = Color.white;
        }
    }

    public void OnClickButtonBeginner (bool isOn)
    {
        if (isOn) {
            UISettings.selectionLevel = 0;
            buttonBeginner.GetComponentInChildren<Text> ().color = Color.black;
        }
        else {
            buttonBeginner.GetComponentInChildren<Text> ().color = Color.white;
        }
    }

    /// <summary>
    /// Room toggles follow the level pattern, writing indices 2, 1 and 0 to selectionRoom.
    /// </summary>
    public void OnClickButtonLab (bool isOn)
    {
        if (isOn) {
            UISettings.selectionRoom = 2;
            buttonLab.GetComponentInChildren<Text> ().color = Color.black;
        }
        else {
            buttonLab.GetComponentInChildren<Text> ().color = Color.white;
        }
    }

    public void OnClickButtonTemple (bool isOn)
    {
        if (isOn) {
            UISettings.selectionRoom = 1;
            buttonTemple.GetComponentInChildren<Text> ().color = Color.black;
        }
        else {
            buttonTemple.GetComponentInChildren<Text> ().color = Color.white;
        }
    }

    public void OnClickButtonBarn (bool isOn)
    {
        if (isOn) {
            UISettings.selectionRoom = 0;
            buttonBarn.GetComponentInChildren<Text> ().color = Color.black;
        }
        else {
            buttonBarn.GetComponentInChildren<Text> ().color = Color.white;
        }
    }

    /// <summary>
    /// Language toggles act only when turned on, writing an index that matches the UpdateInterface
    /// switch; Update then notices the new value and loads the language.
    /// </summary>
    public void OnClickButtonEnglish (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 0;
        }
    }

    public void OnClickButtonFrench (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 1;
        }
    }

    public void OnClickButtonGerman (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 2;
        }
    }

    public void OnClickButtonItalian (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 3;
        }
    }

    public void OnClickButtonPortuguese (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 4;
        }
    }

    public void OnClickButtonSpanish (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 5;
        }
    }

    public void OnClickButtonRussian (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 6;
        }
    }

    public void OnClickButtonJapanese (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 7;
        }
    }

    public void OnClickButtonChinese (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 8;
        }
    }

    public void OnClickButtonKorean (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 9;
        }
    }

    public void OnClickButtonArabic (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 10;
        }
    }

    public void OnClickButtonHindi (bool isOn)
    {
        if (isOn) {
            UISettings.defaultLanguage = 11;
        }
    }
};
