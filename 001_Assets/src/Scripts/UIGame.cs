/*
 * Draws the in-game overlay each frame from static game state: a dial turned by the elapsed share
 * of the round, the remaining-object label, the score, the flare gun and ammo icons, an
 * instruction panel and a per-language game-over image. Start sets the round length and hides the
 * score in relax mode. Update only reads GameControl, FlareControl and UISettings statics and
 * writes UI. The two button handlers only raise static flags, which nothing here clears.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame : MonoBehaviour
{
    public static bool showInst = false;
    [Header("Timer & Zoom")]
    public RectTransform toRotate;
    public Image orangeImage;
    public Image beigeImage;

    [Header("Object & Score")]
    public Text textObject;
    public Text textObjectBlack;
    public Text textScore;
    public Text textScoreBlack;

    [Header("Flaregun")]
    public Image gunOnImage;
    public Image[] flaresImage;

    [Header("Instructiones")]
    public GameObject panelInstructions;
    public Text textGuideTitle;
    public Text textInstructions;
    string strInstructions;

    [Header("GameOver")]
    public RawImage gameoverImage;
    public Texture2D[] gameovers;

    float maxtime;

    void Start()
    {
        // Each level shortens the round by 120: level 0 gives 420.1 and level 1 gives 300.1.
        maxtime = 420.1f - (UISettings.selectionLevel * 120);
        showInst = UISettings.showInstructions;
        panelInstructions.SetActive(false);

        if (UISettings.relaxMode)
        {
            textScore.gameObject.SetActive(false);
            textScoreBlack.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Any key press dismisses the instructions; the flag is static and is reloaded from
        // UISettings in Start.
        if(showInst && Input.anyKeyDown)
        {
            showInst = false;
        }
        if (!showInst)
        {
            panelInstructions.SetActive(false);
        }
        else
        {
            panelInstructions.SetActive(true);
            textGuideTitle.text = LanguageManager.GetText("GuideTitle");
            
            // The text is rebuilt every frame while it is shown, so a language change appears at
            // once.
            strInstructions = LanguageManager.GetText("Instructions1") + "\n\n";
            if(Application.platform == RuntimePlatform.VisionOS)
            {
                strInstructions += LanguageManager.GetText("Instructions2VOS") + "\n\n" + LanguageManager.GetText("Instructions3VOS") + "\n\n";
            }
            else
            {
                strInstructions += LanguageManager.GetText("Instructions2XR") + "\n\n" + LanguageManager.GetText("Instructions3XR") + "\n\n";
            }
            strInstructions += LanguageManager.GetText("Instructions4") + "\n\n" + LanguageManager.GetText("Instructions5");

            textInstructions.text = strInstructions;
            HelperUI.TextControl(textInstructions, strInstructions, TextAnchor.UpperLeft, true);
        }

        // This runs after the instruction branch, so game over hides the panel even while showInst
        // is set. gameovers needs a texture for each language index.
        if(GameControl.findcount == 0 || GameControl.gameTime == 0)
        {
            panelInstructions.SetActive(false);

            gameoverImage.gameObject.SetActive(true);
            gameoverImage.texture = gameovers[UISettings.defaultLanguage];
        }

        // With maxtime 300.1 and gameTime 150 the angle is about 179.9, so the beige image still
        // shows; past 180 the orange one takes over.
        float angle = (GameControl.gameTime * 360) / maxtime;
        angle = angle % 360;
        toRotate.localEulerAngles = new Vector3(0, 0, 180 - angle);

        if (angle < 180)
        {
            orangeImage.enabled = false;
            beigeImage.enabled = true;
        }
        else
        {
            beigeImage.enabled = false;
            orangeImage.enabled = true;
        }

        string objStr = GameControl.findcount.ToString() + " - " + LanguageManager.GetText(GameControl.toFind);
        if (GameControl.findcount == 0) objStr = LanguageManager.GetText("Allfound");
        // This is checked last, so when both counts are zero the timeout text wins.
        if (GameControl.gameTime == 0) objStr = LanguageManager.GetText("Timeout");
        textObject.text = objStr;
        textObjectBlack.text = objStr;

        if (!UISettings.relaxMode)
        {
            objStr = LanguageManager.GetText("Score") + ": " + UISettings.score.ToString();
            textScore.text = objStr;
            textScoreBlack.text = objStr;
        }

        gunOnImage.enabled = FlareControl.gun;
        foreach(var fimage in flaresImage)
        {
            fimage.enabled = false;
        }
        // Exactly one ammo icon stays on, so flaresImage needs an entry for every rounds value,
        // zero included.
        flaresImage[FlareControl.rounds].enabled = true;
    }

    public void OnGunButton()
    {
        FlareControl.shoot = true;
    }

    public void OnZoomButton()
    {
        GameControl.actuateZoom = true;
    }
}
