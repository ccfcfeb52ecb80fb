/*
 * Runs the high-score screen, with a global tab downloaded from a web server and a local tab of
 * ten scores kept in PlayerPrefs. Start takes the finished game's score from UISettings and zeroes
 * it, starts the global download, merges the score into the local list and draws. The coroutines
 * fill the list strings and set updateScore, and Update then redraws once. showGUIScores also
 * decides whether to offer a name-entry panel when the new score beats the last global entry.
 * Posting checks the name with a validation request, sends a hashed score and reloads the global
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Networking;
using System.Collections.Generic;

public class UIScores : MonoBehaviour
{
    private string secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server
    private string addScoreUrl = "https://www.quabetix.com/Spotter/addscore.php?"; // be sure to add a ? to your url
    private string highscoreUrl = "https://www.quabetix.com/Spotter/display.php";
    private string validateUrl = "https://www.quabetix.com/forum/validuser.php?";
    /// <summary>
    /// Each global download overwrites this with the number of entry lines, not counting the
    /// trailing empty one.
    /// </summary>
    private int linecount = 3;
    private int secondscore = 20;
    private int numberMaxListScore = 10;
    /// <summary>
    /// These hold the last parsed download; words is reused for each line.
    /// </summary>
    private string[] lines = new string[] { };
    private string[] words = new string[] { };
    private string errormsgGlobal = "";
    private string errormsgLocal = "";
    private string numberlist = "";
    private string playerlist = "";
    private string scoreList = "";
    private string numberListLocal = "";
    private string scoreListLocal = "";
    private float sizeScroll = 0.3f;

    [Header("Interfaz general")]
    public Text textScoreTitle;
    public GameObject toggleMenu;
    public GameObject buttonLocal;
    public GameObject buttonGlobal;
    

    [Header("Componentes panel lista global")]
    public GameObject panelListScoreGlobal;
    public Text textListOrderGlobal;
    public Text textListPlayerNameGlobal;
    public Text textListScoreGlobal;
    public GameObject scrollBarListScoreGlobal;
    public Text textErrorMessageGlobal;

    [Header("Componentes panel lista local")]
    public GameObject panelListScoreLocal;
    public Text textListOrderLocal;
    public Text textListScoreLocal;
    public GameObject scrollBarListScoreLocal;
    public Text textErrorMessageLocal;

    [Header("Componentes panel de registro")]
    public GameObject panelRegisterScore;
    public Text textScoreEnterName;
    public InputField inputRegisterName;
    public GameObject buttonPost;
    public GameObject buttonRegister;
    public GameObject keyboard;

    /// <summary>
    /// This is static, so once a post attempt has been handled, the name form stays hidden on later
    /// visits in the same run.
    /// </summary>
    public static bool posted = false;
    string puntajes;
    int lastscore;
    int selectionList;
    List<int> pscores;
    int finalScore;
    bool mobile;
    bool updateScore;

    void Start()
    {
        // On these platforms the keyboard object is shown and the post button hidden. Both are
        // null-checked because either may be unassigned.
        if(Application.platform == RuntimePlatform.VisionOS || Application.platform == RuntimePlatform.WindowsPlayer){
            if(keyboard)
            {
                keyboard.SetActive(true);
            }
            if(buttonPost)
            {
                buttonPost.SetActive(false);
            }
        }

        initializeInterfaz();

        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
            mobile = true;
        }
        
        // The score is cleared after reading, so reopening this screen brings in 0. That cannot
        // displace a stored local score of 0 or more, and it fails the name-form test.
        finalScore = UISettings.score;
        UISettings.score = 0;
        
        inputRegisterName.text = UISettings.username;

        StartCoroutine(getGlobalScores());
        getLocalScore();
        showGUIScores();
    }
    
    public void OnValueChangeSizeGlobal(){
        // Update calls this every frame, which pins the handle size at 0.3 whatever else resized
        // it.
        scrollBarListScoreGlobal.GetComponent<Scrollbar>().size = sizeScroll;
    }
    
    public void OnValueChangeSizeLocal(){
        scrollBarListScoreLocal.GetComponent<Scrollbar>().size = sizeScroll;
    }
    
    void Update()
    {
        OnValueChangeSizeGlobal();
        OnValueChangeSizeLocal();

        if (!string.IsNullOrEmpty(errormsgGlobal)){
            HelperUI.TextControl(textErrorMessageGlobal, errormsgGlobal, TextAnchor.MiddleCenter, false);
        }
        else{
            textErrorMessageGlobal.gameObject.SetActive(false);
        }
        
        if (!string.IsNullOrEmpty(errormsgLocal)){
            HelperUI.TextControl(textErrorMessageLocal, errormsgLocal, TextAnchor.MiddleCenter, false);
        }
        else{
            textErrorMessageLocal.gameObject.SetActive(false);
        }

        // Coroutines and tab handlers only change data or set this flag; the redraw happens here
        // once per change.
        if (updateScore)
        {
            showGUIScores();
            updateScore = false;
        }
    }

    private void initializeInterfaz()
    {
        textScoreTitle.gameObject.SetActive(false);

        panelListScoreGlobal.gameObject.SetActive(false);
        panelListScoreLocal.gameObject.SetActive(false);
        panelRegisterScore.gameObject.SetActive(false);

        toggleMenu.gameObject.SetActive(true);
        // selectionList starts at 0, which matches the global toggle turned on here.
        buttonGlobal.GetComponent<Toggle>().isOn = true;
        buttonGlobal.GetComponentInChildren<Text>().text = LanguageManager.GetText("Global");
        buttonLocal.GetComponentInChildren<Text>().text = LanguageManager.GetText("Local");

    }

    //--- Eventos asignados a los botones
    public void onClickButtonGlobal(bool isOn)
    {
        if (isOn)
        {
            selectionList = 0;

            buttonGlobal.GetComponentInChildren<Text>().color = Color.black;
            errormsgGlobal = "";
            showGUIScores();
        }
        else
        {
            buttonGlobal.GetComponentInChildren<Text>().color = Color.white;
        }
    }

    public void onClickButtonLocal(bool isOn)
    {
        if (isOn)
        {
            selectionList = 1;

            buttonLocal.GetComponentInChildren<Text>().color = Color.black;
            errormsgLocal = "";
            showGUIScores();
        }
        else
        {
            buttonLocal.GetComponentInChildren<Text>().color = Color.white;
        }
    }

    public void onClickButtonRegister()
    {
        Application.OpenURL("https://www.quabetix.com/Forums/register.html");
    }

    public void onClickButtonPost()
    {
        UISettings.username = inputRegisterName.text;

        // Names over 25 characters are cut to their first 25, so a 30-character name loses its
        // last 5. The placeholder Username or an empty name leaves the panel open and posts
        // nothing.
        if (UISettings.username.Length > 25)
        {
            UISettings.username = UISettings.username.Substring(0, 25);
        }

        if (UISettings.username != "Username" && UISettings.username != "")
        {
            panelRegisterScore.gameObject.SetActive(false);

            StartCoroutine(postScore(finalScore));
        }
    }

    IEnumerator postScore(int score)
    {
        errormsgGlobal = LanguageManager.GetText("LoadingScores");

        WWWForm form = new WWWForm();
        form.AddField("forum_user", UISettings.username);
        // The reply body picks the path. EXISTS goes on to post, and CLEAR asks the player to
        // register. A connection or HTTP error shows the connection message.
        UnityWebRequest valid = UnityWebRequest.Post(validateUrl, form);

        yield return valid.SendWebRequest();

        if (valid.result != UnityWebRequest.Result.ConnectionError && valid.result != UnityWebRequest.Result.ProtocolError && valid.downloadHandler.text == "EXISTS")
        {
            // The hash covers name, score and key in that order, so name ann with score 1500
            // hashes ann1500 followed by the key.
            string hash = Md5.Md5Sum(UISettings.username + score.ToString() + secretKey);

            // Only the name is URL-escaped; the score and hash go in as they are.
            string post_url = addScoreUrl + "name=" + UnityWebRequest.EscapeURL(UISettings.username) + "&score=" + score.ToString() + "&hash=" + hash;

            UnityWebRequest hs_post = UnityWebRequest.Get(post_url);
            yield return hs_post.SendWebRequest();

            if (hs_post.result != UnityWebRequest.Result.ConnectionError && hs_post.result != UnityWebRequest.Result.ProtocolError)
            {
                Debug.Log(hs_post.downloadHandler.text);
                posted = true;
                // The name is stored but not flushed, because PlayerPrefs.Save is not called here.
                PlayerPrefs.SetString("Username", UISettings.username);

                yield return new WaitForSeconds(1);

                StartCoroutine(getGlobalScores());
            }
            else
            {
                Debug.Log(hs_post.error);
                errormsgGlobal = LanguageManager.GetText("ScoresInternetToPost");
                panelListScoreGlobal.gameObject.SetActive(true);
                posted = true;
            }

            hs_post.Dispose();
        }
        else
        {
            if (valid.result == UnityWebRequest.Result.ConnectionError || valid.result == UnityWebRequest.Result.ProtocolError)
            {
                Debug.Log(valid.error);
                errormsgGlobal = LanguageManager.GetText("ScoresInternetToPost");
                panelListScoreGlobal.gameObject.SetActive(true);
                posted = true;
            }

            // When there is no network error and the reply is neither EXISTS nor CLEAR, nothing
            // further is set here.
            if (valid.downloadHandler.text == "CLEAR")
            {
                //--- Force to register in forums 
                errormsgGlobal = LanguageManager.GetText("ScoresRegister");
                panelListScoreGlobal.gameObject.SetActive(true);
                posted = true;
            }
        }

        valid.Dispose();
    }

    IEnumerator getGlobalScores()
    {
        errormsgGlobal = LanguageManager.GetText("LoadingScores");
        UnityWebRequest hs_get = UnityWebRequest.Get(highscoreUrl);
        yield return hs_get.SendWebRequest();

        if (hs_get.result != UnityWebRequest.Result.ConnectionError && hs_get.result != UnityWebRequest.Result.ProtocolError)
        {
            puntajes = hs_get.downloadHandler.text;
            // The parser expects one entry per line, each ending in a newline, so the last split
            // element is empty. In each entry the rank comes first, the score last and the name in
            // between. lastscore takes the score of the final entry, so 10 Ann 900 gives 900.
            lines = puntajes.Split('\n');
            linecount = lines.Length - 1;
            // With no entries, lastscore keeps its previous value (0 at first) and the loading
            // message is cleared.
            if (linecount > 0)
            {
                words = lines[(linecount) - 1].Split(' ');
                lastscore = int.Parse(words[words.Length - 1]);
            }
            else errormsgGlobal = "";

            if(lines.Length > 9 && !string.IsNullOrEmpty(lines[9]))
            {
                secondscore = int.Parse(lines[9].Split(' ')[lines[9].Split(' ').Length - 1]);
            }

            if (lines.Length > 1)
            {
                errormsgGlobal = "";
                numberlist = "";
                playerlist = "";
                scoreList = "";
                for (int i = 0; i < lines.Length - 1; i++)
                {
                    words = lines[i].Split(' ');
                    numberlist += "\n\n" + words[0];
                    // The name is everything between the first and last word. For 3 Ann Lee 1200
                    // (length 14), Substring(1, 9) gives " Ann Lee ". The next line drops the
                    // trailing space and keeps the leading one.
                    playerlist += "\n\n" + lines[i].Substring(words[0].Length, lines[i].Length - words[words.Length - 1].Length - words[0].Length);
                    playerlist = playerlist.Substring(0, playerlist.Length - 1);
                    // The n0 format adds culture-specific group separators, so 1200 shows as 1,200
                    // under an English culture.
                    scoreList += "\n\n" + string.Format("{0:n0}", int.Parse(words[words.Length - 1]));
                }

                // Each entry was prefixed with two newlines. Removing one character leaves a
                // single newline at the top of every column, so the three columns stay aligned.
                numberlist = numberlist.Substring(1);
                playerlist = playerlist.Substring(1);
                scoreList = scoreList.Substring(1);
            }
        }
        else
        {
            Debug.Log(hs_get.error);
            errormsgGlobal = LanguageManager.GetText("ScoresInternetToGet");
        }

        hs_get.Dispose();
        updateScore = true;
    }

    //--- Local scores
    void getLocalScore()
    {
        errormsgLocal = LanguageManager.GetText("LoadingScores");

        numberListLocal = "";
        scoreListLocal = "";

        pscores = new List<int>();

        for (int i = 0; i < numberMaxListScore; i++)
        {
            // There are ten slots, MyScore0 to MyScore9, and missing ones read as 0.
            pscores.Add(PlayerPrefs.GetInt("MyScore" + i.ToString(), 0));
        }

        pscores.Sort();

        // After the ascending sort, pscores[0] is the lowest score. A strictly higher finalScore
        // replaces it, and all ten slots are rewritten in ascending order. For example, with slots
        // 0,0,…,500,800 and finalScore 600, one 0 becomes 600; a score equal to the lowest is not
        // stored.
        if (finalScore > pscores[0])
        {
            pscores[0] = finalScore;
            pscores.Sort();
            for (int i = 0; i < numberMaxListScore; i++)
            {
                PlayerPrefs.SetInt("MyScore" + i.ToString(), pscores[i]);
            }
        }

        // The list is reversed only for display, highest first. Ranks 1 to 10 always print, even
        // when the scores are 0.
        pscores.Reverse();

        for (int i = 0; i < numberMaxListScore; i++)
        {
            numberListLocal += (i + 1).ToString() + "\n\n";
            scoreListLocal += pscores[i].ToString() + "\n\n";
        }

        errormsgLocal = "";
        updateScore = true;
    }

    void showGUIScores()
    {
        if (selectionList == 0)
        {
            // lastscore stays 0 until a global list with entries has loaded, so the name form can
            // only appear on the redraw after that download. It also needs a positive score above
            // the final listed one and no post yet in this run.
            if (!posted && finalScore > 0 && finalScore > lastscore && lastscore > 0)
            {
                // Even when the score qualifies, this needs UIAbout.unlocked or a positive koins
                // count. Otherwise the normal global list is drawn.
                if (UIAbout.unlocked || UIAbout.koins > 0)
                {
                    HelperUI.TextControl(textScoreTitle, LanguageManager.GetText("Your Score") + " " + finalScore.ToString(), TextAnchor.MiddleCenter, false);
                }
                else
                {
                    HelperUI.TextControl(textScoreTitle, LanguageManager.GetText("Top100Scores"), TextAnchor.MiddleCenter, false);
                    HelperUI.TextControl(textListOrderGlobal, numberlist, TextAnchor.UpperLeft, true);
                    HelperUI.TextControl(textListPlayerNameGlobal, playerlist, TextAnchor.UpperLeft, false);
                    HelperUI.TextControl(textListScoreGlobal, scoreList, TextAnchor.UpperLeft, true);
                }
            }
            else
            {
                HelperUI.TextControl(textScoreTitle, LanguageManager.GetText("Top100Scores"), TextAnchor.MiddleCenter, false);
                HelperUI.TextControl(textListOrderGlobal, numberlist, TextAnchor.UpperLeft, true);
                HelperUI.TextControl(textListPlayerNameGlobal, playerlist, TextAnchor.UpperLeft, false);
                HelperUI.TextControl(textListScoreGlobal, scoreList, TextAnchor.UpperLeft, true);
            }
        }
        else
        {
            HelperUI.TextControl(textScoreTitle, LanguageManager.GetText("Top10Scores"), TextAnchor.MiddleCenter, false);
            HelperUI.TextControl(textListOrderLocal, numberListLocal, TextAnchor.UpperLeft, true);
            HelperUI.TextControl(textListScoreLocal, scoreListLocal, TextAnchor.UpperLeft, true);
        }

        //Formulario de registro de score
        if (!posted && finalScore > 0 && (finalScore > lastscore) && lastscore > 0)
        {
            if (UIAbout.unlocked || UIAbout.koins > 0)
            {
                panelListScoreGlobal.gameObject.SetActive(false);
                panelListScoreLocal.gameObject.SetActive(false);
                panelRegisterScore.gameObject.SetActive(true);

                HelperUI.TextControl(textScoreEnterName, LanguageManager.GetText("ScoresEnterName"), TextAnchor.MiddleCenter, false);

                HelperUI.ButtonControl(buttonPost.GetComponent<Button>(), LanguageManager.GetText("Post"), TextAnchor.MiddleCenter, false);
                HelperUI.ButtonControl(buttonRegister.GetComponent<Button>(), LanguageManager.GetText("Register"), TextAnchor.MiddleCenter, false);
            }
            else //Lista de scores
            {
                if (selectionList == 0)
                {
                    panelListScoreGlobal.gameObject.SetActive(true);
                    panelListScoreLocal.gameObject.SetActive(false);
                }
                else
                {
                    panelListScoreGlobal.gameObject.SetActive(false);
                    panelListScoreLocal.gameObject.SetActive(true);
                }

                panelRegisterScore.gameObject.SetActive(false);
            }
        }
        else
        {
            //Lista de scores
            if (selectionList == 0)
            {
                panelListScoreGlobal.gameObject.SetActive(true);
                panelListScoreLocal.gameObject.SetActive(false);
            }
            else
            {
                panelListScoreGlobal.gameObject.SetActive(false);
                panelListScoreLocal.gameObject.SetActive(true);
            }

            panelRegisterScore.gameObject.SetActive(false);
        }
    }
}
