/*
 * Runs the shared navigation bar of the game, settings, scores and about scenes. Start reads the
 * active scene name, logs a load event, counts a session in game scenes, labels the buttons and
 * marks the current one as selected. Each button handler loads its target scene asynchronously.
 * When leaving settings or a game, the handlers first write the UISettings values to PlayerPrefs
 * through SavePrefs. The first quit request is intercepted so that the same save runs before the
 * application really exits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UINavigation : MonoBehaviour
{
    public static float timer;

    [Header("Componentes de la interfaz")]
    public GameObject buttonGame;
    public GameObject buttonSetting;
    public GameObject buttonScores;
    public GameObject buttonAbout;
    public GameObject scrollbarVertical;
    public GameObject scrollbarHorizontal;

    bool isMobile;
    int currentLanguage;
    string sceneName;
    bool changeLanguage;
    bool loadedScene;
    bool quitRequested;

    Color[] prevPixels = new Color[] { };
    float sizeScroll = 0.3f;

    void Start()
    {
        sceneName = SceneManager.GetActiveScene().name;
        StartCoroutine(Analytiks.LogEvent("Load Scene"));

        if(sceneName.Contains("Game"))
        {
            Analytiks.session++;
            Analytiks.totalsessions++;
        }

        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            isMobile = true;
        }
        
        SetLanguageButttons();
        InitializeInterfaz();

        // This is set last because assigning Toggle.isOn in InitializeInterfaz raises the toggles'
        // value-changed events. The Game and New Game handlers check this flag, so events arriving
        // during Start do not load a scene.
        loadedScene = true;
    }

    void Update()
    {
        //----- Actualiza los textos de los botones
        if (sceneName == "Settings")
        {
            SetLanguageButttons();
        }

        //--- Actualiza el fondo
        if (sceneName == "Settings" || sceneName == "Scores" || sceneName == "About")
        {
            Color co = Camera.main.backgroundColor;
            // Keeps the camera alpha at 1 - passthrough, so passthrough 0.3 gives alpha 0.7. It
            // only writes when the two differ.
            if (1 - co.a != UISettings.passthrough)
            {
                Camera.main.backgroundColor = new Color(co.r, co.g, co.b, 1 - UISettings.passthrough);
            }
        }
    }

    private void InitializeInterfaz()
    {
        // Toggles match the scene name exactly, while the Game label is highlighted for any scene
        // whose name contains Game, such as the numbered game scenes.
        buttonGame.GetComponent<Toggle>().isOn = (sceneName == "Game");
        buttonSetting.GetComponent<Toggle>().isOn = (sceneName == "Settings");
        buttonScores.GetComponent<Toggle>().isOn = (sceneName == "Scores");
        buttonAbout.GetComponent<Toggle>().isOn = (sceneName == "About");

        
        buttonGame.transform.GetChild(1).GetComponent<Text>().color = sceneName.Contains("Game") ? Color.black : Color.white;
        buttonSetting.transform.GetChild(1).GetComponent<Text>().color = (sceneName == "Settings") ? Color.black : Color.white;
        buttonScores.transform.GetChild(1).GetComponent<Text>().color = (sceneName == "Scores") ? Color.black : Color.white;
        buttonAbout.transform.GetChild(1).GetComponent<Text>().color = (sceneName == "About") ? Color.black : Color.white;
    }

    private void SetLanguageButttons()
    {
        // Outside Settings the labels are refreshed on every call; inside Settings they are
        // refreshed only after a language change has been seen. The check below records the change
        // and sets the flag, so the new labels appear on the next call, one frame later.
        if(changeLanguage || sceneName != "Settings")
        {
            buttonGame.GetComponentsInChildren<Text>()[0].text = sceneName.Contains("Game") ? LanguageManager.GetText("New Game") : LanguageManager.GetText("Game");
            buttonSetting.GetComponentsInChildren<Text>()[0].text = LanguageManager.GetText("Settings");
            buttonScores.GetComponentsInChildren<Text>()[0].text = LanguageManager.GetText("Scores");
            buttonAbout.GetComponentsInChildren<Text>()[0].text = LanguageManager.GetText("About");

            changeLanguage = false;
        }

        if(currentLanguage != LanguageManager.loadedLang)
        {
            currentLanguage = LanguageManager.loadedLang;
            changeLanguage = true;
        }
    }

    //------- Eventos de los botones de navegacion
    public void OnClickButtonGame(bool isOn)
    {
        if (loadedScene & isOn)
        {
            if (sceneName == "Settings")
            {
                SavePrefs(false);
            }

            // Game scenes are numbered from 1, so room 0 loads Game 1.
            SceneManager.LoadSceneAsync("Game " + (UISettings.selectionRoom + 1));
        }
    }

    public void OnClickButtonNewGame(bool isOn)
    {
        if (loadedScene & isOn)
        {
            SceneManager.LoadSceneAsync("Game " + (UISettings.selectionRoom + 1));
            // These statics are written in the same frame the asynchronous load starts, before the
            // new scene takes over.
            UISettings.startNewGame = true;
            timer = 0;
        }
    }

    public void OnClickButtonSettings(bool isOn)
    {
        // Ignoring the current scene lets the active scene's toggle turn on without reloading it;
        // leaving a game saves the settings first.
        if (!string.IsNullOrEmpty(sceneName) && sceneName != "Settings" && isOn)
        {
            if (sceneName.Contains("Game"))
            {
                SavePrefs(false);
            }

            SceneManager.LoadSceneAsync("Settings");
        }
    }

    public void OnClickButtonScores(bool isOn)
    {
        if (!string.IsNullOrEmpty(sceneName) && sceneName != "Scores" && isOn)
        {
            // Scores and About save when leaving Settings or a game, but not when coming from each
            // other.
            if (sceneName == "Settings" || sceneName.Contains("Game"))
            {
                SavePrefs(false);
            }

            SceneManager.LoadSceneAsync("Scores");
        }
    }

    public void OnClickButtonAbout(bool isOn)
    {
        if (!string.IsNullOrEmpty(sceneName) && sceneName != "About" && isOn)
        {
            if (sceneName == "Settings" || sceneName.Contains("Game"))
            {
                SavePrefs(false);
            }

            SceneManager.LoadSceneAsync("About");
        }
    }

    private void OnApplicationQuit()
    {
        // The first quit is cancelled so the event log and the save can start. SavePrefs(true)
        // then quits again, and this flag lets that second call through.
        if (quitRequested) return;
        quitRequested = true;
        Application.CancelQuit();
        StartCoroutine(Analytiks.LogEvent("Quit Game"));
        SavePrefs(true);
    }

    void SavePrefs(bool quitting)
    {
        // Writes each persisted UISettings value; PlayerPrefs.Save flushes them to storage before
        // the optional quit.
        PlayerPrefs.SetInt("TotalSessions", Analytiks.totalsessions);
        PlayerPrefs.SetFloat("VolumeFX", UISettings.volumeFX);
        PlayerPrefs.SetFloat("VolumeBG", UISettings.volumeBG);
        PlayerPrefs.SetInt("Level", UISettings.selectionLevel);
        PlayerPrefs.SetInt("Room", UISettings.selectionRoom);
        PlayerPrefs.SetInt("ShowInstructions", UISettings.showInstructions ? 1 : 0);
        PlayerPrefs.SetInt("RelaxMode", UISettings.relaxMode ? 1 : 0);
        PlayerPrefs.SetInt("FasterRender", UISettings.fasterRender ? 1 : 0);
        PlayerPrefs.SetInt("Language", UISettings.defaultLanguage);
        PlayerPrefs.SetString("LangVersions", UISettings.langsVersions);
        PlayerPrefs.SetString("Username", UISettings.username);
        PlayerPrefs.SetFloat("PassThrough", UISettings.passthrough);
        PlayerPrefs.Save();
        if (quitting) Application.Quit();
    }
}
