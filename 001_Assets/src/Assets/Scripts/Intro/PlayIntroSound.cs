/*
 * Runs the intro screen. It plays the intro sound, preloads the chosen game scene without showing
 * it, loads saved settings into UISettings and Analytiks, and decides whether the game is unlocked
 * for the configured store. Awake passes the store choice to UIAbout before Start begins the scene
 * load and the InitializeGame coroutine. That coroutine checks a saved email and key code against
 * one of three servers and, on builds with no store, fetches the published version numbers. Update
 * shows the preloaded scene once the sound, the checks and the language loading are done, or
 * anyway after a time limit, and it refreshes the message text and download button every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using Oculus.Platform;
using Oculus.Platform.Models;
using Steamworks;
using System.Net.NetworkInformation;
using UnityEngine.Android;

public class PlayIntroSound : MonoBehaviour
{
    [Header("Controls interface")]
    public UnityEngine.UI.Text textMessage;
    /// <summary>
    /// Shown only on builds with no store whose published major version differs from the built-in
    /// one.
    /// </summary>
    public GameObject buttonDownload;
    [Header("Parameters")]
    public AppSStore appStore;
    /// <summary>
    /// publishedversion starts as gameversion and publmayorversion starts as mayorversion; each is
    /// replaced by server text only when its fetch succeeds.
    /// </summary>
    public static string publishedversion;
    public static string mayorversion;
    public static string publmayorversion;
    /// <summary>
    /// Set once the unlock checks finish. Update waits for it before showing the scene early, and
    /// the Oculus entitlement callback also sets it.
    /// </summary>
    public static bool allchecks;
    string theresult;
    /// <summary>
    /// Set at the end of InitializeGame so that UpdatetInterface decides the download button
    /// exactly once, then clears it.
    /// </summary>
    bool checkDownload = false;
    public IAPManager iapManager;
    /// <summary>
    /// Holds the preloaded scene load; Update decides when allowSceneActivation is switched on.
    /// </summary>
    AsyncOperation asyncOperation;
    /// <summary>
    /// theemail and thecode are cleared at the start of InitializeGame, then reloaded from the
    /// Email and KeyCode preferences before validation.
    /// </summary>
    public static string theemail = "";
    public static string thecode = "";
    public static string gameversion = "3.0.0.0";
    public static bool mobile = false;
    /// <summary>
    /// Passed as the second argument to UIAbout.generatePassword for the per-game key check, and
    /// sent as the Game field to the key server.
    /// </summary>
    public static string gameNameKEY = "Spotter";
    public static string gameNameURL = "Spotter"; // Game name used for URL and download
    public static string gameNameZIP = "Spotter"; // Game name used for ZIP (Application that will be downloaded)
    /// <summary>
    /// Stores other than NONE, Oculus, Steam and Unlocked set UIAbout.unibill. Because Awake runs
    /// before Start, the coroutine and UI already see this flag.
    /// </summary>
    private void Awake()
    {
        if (appStore != AppSStore.NONE && appStore != AppSStore.Oculus && appStore != AppSStore.Steam && appStore != AppSStore.Unlocked)
        {
            UIAbout.unibill = true;
        }
        else
        {
            UIAbout.unibill = false;
        }
        UIAbout.appStore = appStore;
        // Only these four stores enable IAPManager initialization; every other store leaves the
        // flag untouched.
        if (appStore == AppSStore.MacAppStore || appStore == AppSStore.iOSAppStore || appStore == AppSStore.Amazon || appStore == AppSStore.WindowsStore)
        {
            IAPManager.enableInitialization = true;
        }
    }

    void Start()
    {
        UISettings.selectionRoom = PlayerPrefs.GetInt("Room", 0);
        // Room numbers start at zero but scene names start at one: a saved Room 0 loads "Game 1"
        // and Room 2 loads "Game 3".
        asyncOperation = SceneManager.LoadSceneAsync("Game " + (UISettings.selectionRoom + 1).ToString());//Tell our AsyncOperation that it should not be allowed to activate directly
        // While activation is not allowed, Unity stops an async load at progress 0.9, so the scene
        // is ready but not shown until Update allows it.
        asyncOperation.allowSceneActivation = false;

        // On mobile the machine check uses only the device identifier instead of MAC addresses.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            mobile = true;
        }
        // The built-in version strings are reset on every start; server versions are compared
        // against these values.
        gameversion = "3.0.0.0";
        mayorversion = "4";
        allchecks = false;
        StartCoroutine(InitializeGame());
        InitInterface();
    }

    /// <summary>
    /// The last status message written by InitializeGame. Later assignments overwrite earlier ones,
    /// so the last matching check decides the text.
    /// </summary>
    private string messageString = "";
    IEnumerator InitializeGame()
    {
        if (!GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Play();
            publishedversion = gameversion;
        publmayorversion = mayorversion;
        UIAbout.coincharged = false;
        theemail = "";
        thecode = "";

        // Missing preferences use these defaults: effects 1.0, music 0.5, level 0, instructions
        // on, relax off, faster render on, passthrough 0.5.
        UISettings.volumeFX = PlayerPrefs.GetFloat("VolumeFX", 1.0f);
        UISettings.volumeBG = PlayerPrefs.GetFloat("VolumeBG", 0.5f);
        UISettings.selectionLevel = PlayerPrefs.GetInt("Level", 0);
        UISettings.showInstructions = PlayerPrefs.GetInt("ShowInstructions", 1) == 1 ? true : false;
        UISettings.relaxMode = PlayerPrefs.GetInt("RelaxMode", 0) == 1 ? true : false;
        UISettings.username = PlayerPrefs.GetString("Username", "Username");
        UISettings.fasterRender = PlayerPrefs.GetInt("FasterRender", 1) == 1 ? true : false;
        UISettings.passthrough = PlayerPrefs.GetFloat("PassThrough", 0.5f);

        // The camera background alpha is kept at 1 minus passthrough, so passthrough 0.2 gives
        // alpha 0.8. The color is rewritten only when the two values disagree.
        Color c = Camera.main.backgroundColor;
        if (1.0f - c.a != UISettings.passthrough)
        {
            Camera.main.backgroundColor = new Color(c.r, c.g, c.b, 1.0f - UISettings.passthrough);
        }
        // Every launch is counted, including this one, so the first launch stores 1.
        Analytiks.runs = PlayerPrefs.GetInt("Runs", 0);
        Analytiks.runs++;

        PlayerPrefs.SetInt("Runs", Analytiks.runs);

        Analytiks.totalsessions = PlayerPrefs.GetInt("TotalSessions", 0);

        //Verify to see if default language exist, if not is English
        int defaultLang = 0;
        string langname = Application.systemLanguage.ToString();
        for (int i = 0; i < 12; i++)
        {
            if (LanguageManager.langNames[i] == langname)
            {
                defaultLang = i;
            }
        }
        UISettings.defaultLanguage = PlayerPrefs.GetInt("Language", defaultLang);

        // The default list has one language name per line, each paired with version 1.
        string lVs = "Arabic,1\nChinese,1\nEnglish,1\nFrench,1\nGerman,1\nHindi,1\nItalian,1\nJapanese,1\nKorean,1\nPortuguese,1\nRussian,1\nSpanish,1";
        UISettings.langsVersions = PlayerPrefs.GetString("LangVersions", lVs);
        // A saved list shorter than 50 characters is treated as unusable and replaced with the
        // default.
        if (UISettings.langsVersions.Length < 50)
        {
            UISettings.langsVersions = lVs;
        }
        if (UISettings.langsVersions == null)
        {
            UISettings.langsVersions = lVs;
        }

        // Unlocked builds are unlocked with no server check, but the coroutine still goes on to
        // the saved key checks and the version check below.
        if (appStore == AppSStore.Unlocked)
        {
            UIAbout.unlocked = true;
            allchecks = true;
            yield return null;
        }

        if (appStore == AppSStore.Steam)
        {
            bool bSteam;//False if Steam is not running or the game wasn’t started through Steam or Steam Init fails.
            bSteam = SteamAPI.Init();
            // Two frames pass between initialization and the subscription query.
            yield return null;
            yield return null;
            if (bSteam)
            {
                Debug.Log("Steam API Initialized");
                uint appId = System.Convert.ToUInt32(0); // Steam app id
                // Whether the game is unlocked comes from SteamApps.BIsSubscribedApp for the app
                // id built above.
                UIAbout.unlocked = SteamApps.BIsSubscribedApp(new AppId_t(appId));
            }
            else
            {
                Debug.Log("Steam API not Initialized");
                UIAbout.unlocked = false;
            }
            allchecks = true;
            yield return null;
        }
        if (appStore == AppSStore.Oculus)
        {
            // The Oculus result arrives later through InitializeCallback; the coroutine does not
            // wait for it and carries on.
            Core.AsyncInitialize(null).OnComplete(InitializeCallback);
            yield return null;
        }

        theemail = PlayerPrefs.GetString("Email", "");
        thecode = PlayerPrefs.GetString("KeyCode", "");

        // WaitForSeconds counts scaled time, so multiplying by timeScale keeps this pause at about
        // one real second for any nonzero scale.
        yield return new WaitForSeconds(1 * Time.timeScale);

        WWWForm theForm;

        {
            // Only emails longer than 6 characters are validated. Shorter or empty ones go
            // straight to the version check, leaving unlocked as the store path set it.
            if (theemail.Length > 6)
            {
                // The saved code is compared with three derived codes in order (subscription,
                // pay-per-play, then the per-game key), and the first match picks the server that
                // validates it.
                string coding = UIAbout.generatePassword(theemail, "Subscription");
                string expdate = "";
                string status = "";
                string[] theList;
                // theList holds the machine identifiers a server answer may match. On mobile it
                // has one empty slot, so only SystemInfo.deviceUniqueIdentifier can match.
                if (mobile)
                {
                    theList = new string[1];
                }
                else
                {
                    // On desktop, two characters of the operating system string are parsed as a
                    // number, starting at offset 8 on Windows players and 9 elsewhere. If the
                    // number is above 11, the list is a single empty slot instead of MAC
                    // addresses.
                    int vv = 9;
                    if (Application.platform == RuntimePlatform.WindowsPlayer)
                    {
                        vv = 8;
                    }

                    if (int.Parse(SystemInfo.operatingSystem.Substring(vv, 2)) > 11)
                    {
                        theList = new string[1];
                    }
                    else
                    {
                        theList = MacFinder.GetMacAddress();
                    }
                }

                if (coding == thecode)
                {
                    theForm = new WWWForm();
                    theForm.AddField("id", "null");
                    theForm.AddField("Key", thecode);
                    // The form sends a placeholder id together with the key, and the answer names
                    // the machine the key is registered to.
                    UnityWebRequest www = UnityWebRequest.Post(UIAbout.thesaddress, theForm);
                    yield return www.SendWebRequest();

                    if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
                    {
                        theresult = "Error";
                    }
                    else
                    {
                        theresult = www.downloadHandler.text;

                        Debug.Log("Susbscription: " + theresult);

                        if (theresult != null && theresult != "")
                        {

                            // Fields in the answer are separated by "<br>" tags. Removing "<br"
                            // leaves ">" separators, so "A<br>B<br>C<br>VALID" becomes
                            // "A>B>C>VALID" and yields machine B, expiry C and status VALID.
                            theresult = theresult.Replace("<br", "");
                            string[] split = theresult.Split(">"[0]);
                            theresult = split[1];
                            expdate = split[2];
                            status = split[3];
                        }
                    }
                    www.Dispose();

                    // A second attempt, after about two seconds, is made only if theresult is
                    // still null after the first one.
                    if (theresult == null)
                    {
                        www = UnityWebRequest.Post(UIAbout.thesaddress, theForm);
                        yield return new WaitForSeconds(2 * Time.timeScale);
                        yield return www.SendWebRequest();
                        if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
                        {
                            theresult = "Error";
                        }
                        else
                        {
                            theresult = www.downloadHandler.text;

                            if (theresult != null && theresult != "")
                            {

                                theresult = theresult.Replace("<br", "");
                                string[] split = theresult.Split(">"[0]);
                                theresult = split[1];
                                expdate = split[2];
                                status = split[3];
                            }
                        }
                        www.Dispose();
                    }

                    // Messages are chosen by text key: an empty answer gives IntroNotRegistered
                    // and a failed request gives IntroValidate.
                    if (theresult == "")
                    {
                        messageString = LanguageManager.GetText("IntroNotRegistered");
                    }
                    if (theresult == "Error")
                    {
                        messageString = LanguageManager.GetText("IntroValidate");
                    }
                    // The registered machine counts as this one when its uppercase form is in
                    // theList or it equals the device identifier. Only then do the EXPIRED and
                    // VALID statuses take effect.
                    if (Containss(theList, theresult.ToUpper()) || theresult == SystemInfo.deviceUniqueIdentifier)
                    {
                        if (status == "EXPIRED")
                        {
                            messageString = LanguageManager.GetText("IntroExpired");
                        }
                    }

                    if (Containss(theList, theresult.ToUpper()) || theresult == SystemInfo.deviceUniqueIdentifier)
                    {
                        if (status == "VALID")
                        {
                            // A VALID subscription for this machine unlocks the game and stores
                            // its expiry in UIAbout.expiration.
                            UIAbout.unlocked = true;
                            UIAbout.expiration = expdate;
                        }
                    }
                    // A non-empty answer that names a different machine, other than "Error" or
                    // "Unassigned", shows IntroComputer.
                    if (theresult != null && theresult != "Error" && !Containss(theList, theresult.ToUpper()) && theresult != SystemInfo.deviceUniqueIdentifier && theresult != "" && theresult != "Unassigned")
                    {
                        messageString = LanguageManager.GetText("IntroComputer");
                    }

                    Debug.Log("Subscription Unlocked: " + UIAbout.unlocked);

                    theForm = null;
                    www = null;
                }
                else
                {
                    // Koins are reset to 0 before the pay-per-play check, so any failed path
                    // leaves no credit.
                    UIAbout.koins = 0;
                    string coding2 = UIAbout.generatePassword(theemail, "PayPerPlay");
                    int koinpass = 0;
                    if (coding2 == thecode)
                    {
                        theForm = new WWWForm();
                        theForm.AddField("id", "null");
                        theForm.AddField("Key", thecode);
                        UnityWebRequest www = UnityWebRequest.Post(UIAbout.thepaddress, theForm);
                        yield return www.SendWebRequest();

                        if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
                        {
                            theresult = "Error";
                        }
                        else
                        {
                            theresult = www.downloadHandler.text;

                            Debug.Log("Koins: " + theresult);

                            if (theresult != null && theresult != "")
                            {

                                theresult = theresult.Replace("<br", "");
                                // Pay-per-play answers carry the machine at index 1 and the
                                // remaining count at index 2, so "A>B>5" gives 5 coins for machine
                                // B.
                                string[] split = theresult.Split(">"[0]);
                                theresult = split[1];
                                koinpass = int.Parse(split[2]);
                            }
                        }
                        www.Dispose();

                        if (theresult == null)
                        {
                            www = UnityWebRequest.Post(UIAbout.thepaddress, theForm);
                            yield return new WaitForSeconds(2 * Time.timeScale);
                            yield return www.SendWebRequest();
                            if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
                            {
                                theresult = "Error";
                            }
                            else
                            {
                                theresult = www.downloadHandler.text;

                                if (theresult != null && theresult != "")
                                {
                                    theresult = theresult.Replace("<br", "");
                                    string[] split = theresult.Split(">"[0]);
                                    theresult = split[1];
                                    koinpass = int.Parse(split[2]);
                                }
                            }
                            www.Dispose();
                        }

                        if (theresult == "")
                        {
                            messageString = LanguageManager.GetText("IntroNotRegistered");
                        }
                        if (theresult == "Error")
                        {
                            messageString = LanguageManager.GetText("IntroValidate");
                        }
                        if (Containss(theList, theresult.ToUpper()) || theresult == SystemInfo.deviceUniqueIdentifier)
                        {
                            UIAbout.koins = koinpass;

                            // A matched machine with a count of zero or below keeps koins at 0 and
                            // shows IntroCoinsFinished.
                            if (koinpass < 1)
                            {
                                messageString = LanguageManager.GetText("IntroCoinsFinished");
                                UIAbout.koins = 0;
                            }
                        }
                        if (theresult != null && theresult != "Error" && !Containss(theList, theresult.ToUpper()) && theresult != SystemInfo.deviceUniqueIdentifier && theresult != "" && theresult != "Unassigned")
                        {
                            messageString = LanguageManager.GetText("IntroComputer");
                        }

                        Debug.Log("Koins Unlocked: " + UIAbout.koins);

                        theForm = null;
                        www = null;
                    }
                    else
                    {
                        // Neither subscription nor pay-per-play matched. If the code also fails
                        // the per-game key, the game stays locked, and IntroEmailKeyCode is shown
                        // only when UIAbout.unibill is off.
                        if (UIAbout.generatePassword(theemail, gameNameKEY) != thecode)
                        {
                            UIAbout.unlocked = false;
                            if (!UIAbout.unibill)
                            {
                                messageString = LanguageManager.GetText("IntroEmailKeyCode");
                            }
                        }
                        else
                        {
                            theForm = new WWWForm();
                            theForm.AddField("id", "null");
                            theForm.AddField("Game", gameNameKEY);
                            theForm.AddField("Key", thecode);
                            UnityWebRequest www = UnityWebRequest.Post(UIAbout.themaddress, theForm);
                            yield return www.SendWebRequest();

                            if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
                            {
                                theresult = "Error";
                            }
                            else
                            {
                                // This server's answer is used whole, without splitting it into
                                // fields.
                                theresult = www.downloadHandler.text;

                                Debug.Log("Susbscription: " + theresult);
                            }
                            www.Dispose();

                            if (theresult == null)
                            {
                                www = UnityWebRequest.Post(UIAbout.themaddress, theForm);
                                yield return www.SendWebRequest();
                                if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
                                {
                                    theresult = "Error";
                                }
                                else
                                {
                                    theresult = www.downloadHandler.text;
                                }
                                www.Dispose();
                            }

                            if (theresult == "")
                            {
                                messageString = LanguageManager.GetText("IntroNotRegistered");
                                UIAbout.unlocked = false;
                            }
                            // A connection or protocol failure unlocks a code that already passed
                            // the local key check. An empty answer, or one naming another machine,
                            // locks it.
                            if (theresult == "Error")
                            {
                                UIAbout.unlocked = true;
                            }
                            if (Containss(theList, theresult.ToUpper()) || theresult == SystemInfo.deviceUniqueIdentifier)
                            {
                                UIAbout.unlocked = true;
                            }
                            if (theresult != null && theresult != "Error" && !Containss(theList, theresult.ToUpper()) && theresult != SystemInfo.deviceUniqueIdentifier && theresult != "" && theresult != "Unassigned")
                            {
                                messageString = LanguageManager.GetText("IntroComputer");
                                UIAbout.unlocked = false;
                            }
                            theForm = null;
                            www = null;
                        }
                    }
                }
                expdate = null;
                status = null;
                theList = null;
            }

            {
                // Only builds with no store fetch the version files. A failed request keeps the
                // built-in values, and then the download button stays hidden.
                if (appStore == AppSStore.NONE)
                {
                    UnityWebRequest www = UnityWebRequest.Get("https://www.quabetix.com/" + gameNameURL + "/downloads/version.txt");

                    yield return www.SendWebRequest();
                    if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
                    {
                    }
                    else
                    {
                        publishedversion = www.downloadHandler.text;
                    }
                    www.Dispose();

                    www = UnityWebRequest.Get("https://www.quabetix.com/" + gameNameURL + "/downloads/mayorversion.txt");

                    yield return www.SendWebRequest();
                    if (www.result == UnityWebRequest.Result.ConnectionError || www.result == UnityWebRequest.Result.ProtocolError)
                    {
                    }
                    else
                    {
                        publmayorversion = www.downloadHandler.text;
                    }
                    www.Dispose();

                    www = null;
                }
            }
        }
        // allchecks is set here on every path, including Oculus, possibly before its entitlement
        // callback arrives.
        allchecks = true;
        checkDownload = true;
    }

    void Update()
    {
        // Early activation needs the intro sound finished, the checks done, the languages loaded
        // and scaled time past 7 × timeScale; progress 0.9 means loading is finished.
        if (!GetComponent<AudioSource>().isPlaying && allchecks && LanguageManager.allDone && Time.time > 7.0f * Time.timeScale)
        {
            if (asyncOperation.progress >= 0.9f)
            {
                asyncOperation.allowSceneActivation = true;
            }
        }
        // After 15 × timeScale the scene is shown regardless. Before that, a locked player whose
        // saved code passes the local per-game key check is unlocked without a server answer.
        if (Time.time > 15.0f * Time.timeScale)
        {
            if (asyncOperation.progress >= 0.9f)
            {
                if (!UIAbout.unlocked && theemail.Length > 6)
                {
                    if (UIAbout.generatePassword(theemail, gameNameKEY) == thecode)
                    {
                        UIAbout.unlocked = true;
                    }
                }
                asyncOperation.allowSceneActivation = true;
            }
        }
        UpdatetInterface();
    }

    // Interface ------------------------------------
    public void InitInterface()
    {
        textMessage.gameObject.SetActive(false);
        buttonDownload.gameObject.SetActive(false);
    }
    /// <summary>
    /// Called every frame from Update. Message visibility follows messageString, while the download
    /// button is decided once each time checkDownload is raised.
    /// </summary>
    public void UpdatetInterface()
    {
        if (!string.IsNullOrEmpty(messageString))
        {
            textMessage.text = messageString;
            textMessage.gameObject.SetActive(true);
        }
        else
        {
            textMessage.gameObject.SetActive(false);
        }
        if (checkDownload){
            // The strings are compared exactly, so any server text that differs from the built-in
            // major version shows the button.
            if (appStore == AppSStore.NONE && publmayorversion != mayorversion)
            {
                buttonDownload.GetComponentInChildren<UnityEngine.UI.Text>().text = LanguageManager.GetText("Download New Version");
                buttonDownload.gameObject.SetActive(true);
            }
            else
            {
                buttonDownload.gameObject.SetActive(false);
            }
            checkDownload = false;
        }
    }

    /// <summary>
    /// Opens the platform's download of the new build on macOS, Windows, Linux and Android players;
    /// on any other platform nothing happens.
    /// </summary>
    public void OnClickButtonDownload()
    {
        Debug.Log("Donwload...");
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            Application.OpenURL("https://www.quabetix.com/Spotter/downloads/MacOSX/Spotter.zip");
        }
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            Application.OpenURL("https://www.quabetix.com/Spotter/downloads/Windows/Spotter.zip");
        }
        if (Application.platform == RuntimePlatform.LinuxPlayer)
        {
            Application.OpenURL("https://www.quabetix.com/Spotter/downloads/Linux/Spotter.zip");
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://www.quabetix.com/Spotter/downloads/Android/Spotter.apk");
        }
    }

    /// <summary>
    /// Checks every entry, with no early exit, and returns true if any equals palabra. It returns
    /// false for an empty array, and null slots never match a non-null string.
    /// </summary>
    bool Containss(string[] arreglo, string palabra)
    {
        bool retorno = false;
        for (int i = 0; i < arreglo.Length; i++)
        {
            if (arreglo[i] == palabra)
            {
                retorno = true;
            }
        }
        return retorno;
    }

    /// <summary>
    /// If initialization fails, it logs the error and quits the application; if it succeeds, it
    /// asks whether the user is entitled to the application.
    /// </summary>
    void InitializeCallback(Message msg)
    {
        if (msg.IsError)
        {
            Error err = msg.GetError();
            Debug.LogErrorFormat("Oculus failed to initialize due to exception: {0}.", err);
            Application.Quit();
        }
        else
        {
            Entitlements.IsUserEntitledToApplication().OnComplete(OculusCheckIDCallback);
        }
    }
    /// <summary>
    /// Any error from the entitlement query locks the game; either outcome marks the checks
    /// complete.
    /// </summary>
    void OculusCheckIDCallback(Message msg)
    {
        if (!msg.IsError)
        {
            UIAbout.unlocked = true;
        }
        else
        {
            UIAbout.unlocked = false;
        }
        allchecks = true;
    }
}
