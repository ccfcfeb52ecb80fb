// The scenes, built in code as the Unity editor would hold them: each scene's objects with the game's
// components, their fields and their UI events wired. Sounds, art and fonts are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Set by Program's --store option before Start, and handed to PlayIntroSound when the Intro is
	/// built.
	/// </summary>
	public static AppSStore store = AppSStore.NONE;
	/// <summary>
	/// The order matters: the room builder gives indices 0, 3 and 4 special placements and joints.
	/// </summary>
	public static readonly string[] Findables = { "Broom", "Candle 1", "Candle 2", "Chandelier", "Crane Hook", "Bucket", "Skull", "Lantern", "Book", "Clock", "Bottle" };

	// The game's company and product, its scenes, then the first scene.
	public static void Start()
	{
		// Set first, because Application.persistentDataPath, which holds the PlayerPrefs file, is
		// built from these two names.
		Application.companyName = "quabeTix Games";
		Application.productName = "Spotter";
		Host.RegisterScene("Intro", Intro);
		// The three room names share one builder.
		for (int room = 1; room <= 3; room++) Host.RegisterScene("Game " + room, Game);
		Host.RegisterScene("Settings", Settings);
		Host.RegisterScene("Scores", Scores);
		Host.RegisterScene("About", About);
		// Host.LoadScene builds the Intro at once, before any frame runs.
		Host.LoadScene("Intro");
	}

	/// <summary>
	/// Every object gets a RectTransform, so Commands.Drag's cast works on any object. Without a
	/// parent the object sits at the root, and x, y, z are local to the parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name, typeof(RectTransform));
		// The Object-to-bool test treats both null and a destroyed parent as no parent.
		go.transform.SetParent(parent ? parent.transform : null);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}
	static T Add<T>(string name, GameObject parent = null) where T : Component => Make(name, parent).AddComponent<T>();
	/// <summary>
	/// Text defaults to empty, and Commands.Show leaves empty texts out.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "") { var t = Add<Text>(name, parent); t.text = text; return t; }
	/// <summary>
	/// The sample count is truncated, so 0.3 s gives 13230 samples.
	/// </summary>
	static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
	/// <summary>
	/// The clip is named after the object, so each sound shows which object owns it.
	/// </summary>
	static AudioSource Sound(GameObject go, float seconds) { var a = go.AddComponent<AudioSource>(); a.clip = Clip(go.name, seconds); return a; }
	static Material Mat(string name) => new Material(Shader.Find(name));

	/// <summary>
	/// The button gets a child Text showing its own name and calls the given method on click.
	/// </summary>
	static Button MakeButton(string name, GameObject parent, UnityAction call)
	{
		var b = Add<Button>(name, parent);
		Label("Text", b.gameObject, name);
		b.onClick.AddListener(call);
		return b;
	}
	/// <summary>
	/// texts = 1 gives only a Label child. texts = 2 adds an empty Background Text. A null group
	/// leaves the toggle free, and Commands.Click flips such a toggle instead of setting it on.
	/// </summary>
	static GameObject MakeToggle(string name, GameObject parent, ToggleGroup group, UnityAction<bool> call, int texts = 1, string label = "")
	{
		var t = Add<Toggle>(name, parent);
		t.group = group;
		for (int i = 0; i < texts; i++) Label(i == 0 ? "Label" : "Background", t.gameObject, i == 0 ? label : "");
		t.onValueChanged.AddListener(call);
		return t.gameObject;
	}

	// The main camera and the four tabs of every screen but the Intro.
	static UINavigation Navigation(bool camera = true)
	{
		if (camera) Add<Camera>("Main Camera").transform.localPosition = new Vector3(0, 1.6f, 0);
		// Every screen but the Intro gets its own EventSystem; Commands.Drag builds its pointer
		// data from EventSystem.current.
		Make("EventSystem").AddComponent<EventSystem>();
		var bar = Make("Navigation");
		var group = bar.AddComponent<ToggleGroup>();
		var nav = bar.AddComponent<UINavigation>();
		// Read while the scene is built; Host.LoadScene sets the active name before calling the
		// builder, so this is the scene being made.
		bool game = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.StartsWith("Game");
		// Inside a room the Game tab starts a new game; on other screens it opens the game.
		nav.buttonGame = MakeToggle("buttonGame", bar, group, game ? nav.OnClickButtonNewGame : nav.OnClickButtonGame, 2, "Game");
		nav.buttonSetting = MakeToggle("buttonSetting", bar, group, nav.OnClickButtonSettings, 2, "Settings");
		nav.buttonScores = MakeToggle("buttonScores", bar, group, nav.OnClickButtonScores, 2, "Scores");
		nav.buttonAbout = MakeToggle("buttonAbout", bar, group, nav.OnClickButtonAbout, 2, "About");
		return nav;
	}

	/// <summary>
	/// The Intro has no tabs. Its LanguageManager loads the starting language, and the download
	/// button starts hidden.
	/// </summary>
	static void Intro()
	{
		Add<Camera>("Main Camera");
		var intro = Make("Intro");
		Sound(intro, 5);
		var play = intro.AddComponent<PlayIntroSound>();
		intro.AddComponent<LanguageManager>();
		intro.AddComponent<Analytiks>();
		play.appStore = store;
		var canvas = Make("Canvas");
		play.textMessage = Label("Message", canvas);
		play.buttonDownload = MakeButton("Download", canvas, play.OnClickButtonDownload).gameObject;
		play.buttonDownload.SetActive(false);
	}

	static void About()
	{
		Navigation();
		Make("About").AddComponent<UIAbout>();
		// The title shows PlayIntroSound.gameversion.
		Label("Title", Make("Canvas"), "Spotter " + PlayIntroSound.gameversion + " - quabeTix Games");
	}

	static void Settings()
	{
		Navigation();
		var canvas = Make("Canvas");
		var ui = canvas.AddComponent<UISettings>();
		var title = Label("Title", canvas, "Spotter");
		var font = title.gameObject.AddComponent<ChangeFont>();
		font.arabicFont = new Font("Arabic");
		font.hindiFont = new Font("Hindi");
		// Settings choices are single-label toggles placed directly on the canvas.
		GameObject Choice(string name, ToggleGroup group, UnityAction<bool> call) => MakeToggle(name, canvas, group, call);
		var level = canvas.AddComponent<ToggleGroup>();
		ui.textDifficulty = Label("textDifficulty", canvas);
		ui.buttonBeginner = Choice("buttonBeginner", level, ui.OnClickButtonBeginner);
		ui.buttonIntermediate = Choice("buttonIntermediate", level, ui.OnClickButtonIntermediate);
		ui.buttonAdvanced = Choice("buttonAdvanced", level, ui.OnClickButtonAdvanced);
		var room = Add<ToggleGroup>("Rooms", canvas);
		ui.textRoom = Label("textRoom", canvas);
		ui.buttonBarn = Choice("buttonBarn", room, ui.OnClickButtonBarn);
		ui.buttonTemple = Choice("buttonTemple", room, ui.OnClickButtonTemple);
		ui.buttonLab = Choice("buttonLab", room, ui.OnClickButtonLab);
		GameObject Slide(string name, ForceSliderDrag.WhichSlider which, UnityAction<float> call)
		{
			var s = Add<Slider>(name, canvas);
			s.onValueChanged.AddListener(call);
			s.gameObject.AddComponent<ForceSliderDrag>().mySlider = which;
			return s.gameObject;
		}
		ui.textSoundsVolume = Label("textSoundsVolume", canvas);
		ui.slideSoundsVolume = Slide("slideSoundsVolume", ForceSliderDrag.WhichSlider.background, ui.OnChangeValueSlideSoundsVolume);
		ui.textMusicVolume = Label("textMusicVolume", canvas);
		ui.slideMusicVolume = Slide("slideMusicVolume", ForceSliderDrag.WhichSlider.music, ui.OnChangeValueSlideMusicVolume);
		ui.textPassthrough = Label("textPassthrough", canvas);
		ui.slidePassthrough = Slide("slidePassthrough", ForceSliderDrag.WhichSlider.passthrough, ui.OnChangeValueSlidePassthrough);
		// These three options have no group, so each flips on its own.
		ui.optionRelaxMode = Choice("optionRelaxMode", null, ui.OnClickOptionRelaxMode);
		ui.optionShowInstructions = Choice("optionShowInstructions", null, ui.OnClickOptionShowInstructions);
		ui.optionFasterRender = Choice("optionFasterRender", null, ui.OnClickOptionFasterRender);
		var langs = Add<ToggleGroup>("Languages", canvas);
		// Native names are listed in langNames' order, and index i pairs the two lists.
		string[] native = { "English", "Français", "Deutsch", "Italiano", "Português", "Español", "Русский", "日本語", "中文", "한국어", "العربية", "हिन्दी" };
		var buttons = new List<GameObject>();
		for (int i = 0; i < 12; i++)
		{
			string lang = LanguageManager.langNames[i];
			// Each language needs a public OnClickButton<Name>(bool) method and a public
			// button<Name> field on UISettings. A missing field fails here during the build; a
			// missing method fails only when its toggle fires.
			var method = typeof(UISettings).GetMethod("OnClickButton" + lang);
			var b = Choice("button" + lang, langs, on => method.Invoke(ui, new object[] { on }));
			// The first Text in the toggle's children is its Label, which then shows the native
			// name.
			b.GetComponentInChildren<Text>().text = native[i];
			typeof(UISettings).GetField("button" + lang).SetValue(ui, b);
			buttons.Add(b);
		}
		// FontSizeEqualizer gets all twelve language labels.
		canvas.AddComponent<FontSizeEqualizer>().buttonTexts = buttons.Select(b => b.GetComponentInChildren<Text>()).ToArray();
	}

	static void Scores()
	{
		Navigation();
		var canvas = Make("Canvas");
		var ui = canvas.AddComponent<UIScores>();
		ui.textScoreTitle = Label("textScoreTitle", canvas);
		ui.toggleMenu = Make("toggleMenu", canvas);
		var lists = ui.toggleMenu.AddComponent<ToggleGroup>();
		ui.buttonGlobal = MakeToggle("buttonGlobal", ui.toggleMenu, lists, ui.onClickButtonGlobal);
		ui.buttonLocal = MakeToggle("buttonLocal", ui.toggleMenu, lists, ui.onClickButtonLocal);
		var global = ui.panelListScoreGlobal = Make("panelListScoreGlobal", canvas);
		ui.textListOrderGlobal = Label("textListOrderGlobal", global);
		ui.textListPlayerNameGlobal = Label("textListPlayerNameGlobal", global);
		ui.textListScoreGlobal = Label("textListScoreGlobal", global);
		ui.scrollBarListScoreGlobal = Add<Scrollbar>("scrollBarListScoreGlobal", global).gameObject;
		ui.textErrorMessageGlobal = Label("textErrorMessageGlobal", canvas);
		var local = ui.panelListScoreLocal = Make("panelListScoreLocal", canvas);
		ui.textListOrderLocal = Label("textListOrderLocal", local);
		ui.textListScoreLocal = Label("textListScoreLocal", local);
		ui.scrollBarListScoreLocal = Add<Scrollbar>("scrollBarListScoreLocal", local).gameObject;
		ui.textErrorMessageLocal = Label("textErrorMessageLocal", canvas);
		var register = ui.panelRegisterScore = Make("panelRegisterScore", canvas);
		ui.textScoreEnterName = Label("textScoreEnterName", register);
		ui.inputRegisterName = Add<InputField>("inputRegisterName", register);
		// The input field gets a child Text.
		Label("Text", ui.inputRegisterName.gameObject);
		ui.buttonPost = MakeButton("buttonPost", register, ui.onClickButtonPost).gameObject;
		ui.buttonRegister = MakeButton("buttonRegister", register, ui.onClickButtonRegister).gameObject;
		var keyboard = ui.keyboard = Make("keyboard", register);
		// Builds 26 letter keys, one per letter from a to z. Each has an empty onClick; regular is
		// the lower-case letter and alternate its capital, so 'q' gives the button Key Q with q
		// and Q.
		for (char c = 'a'; c <= 'z'; c++)
		{
			var key = MakeButton("Key " + char.ToUpper(c), keyboard, () => { }).gameObject.AddComponent<VKPressKey>();
			key.myInput = ui.inputRegisterName;
			key.regular = c.ToString();
			key.alternate = char.ToUpper(c).ToString();
		}
		// VKOtherKey lives on the keyboard object itself, and the Shift, Delete, Space and Enter
		// buttons call into it.
		var other = keyboard.AddComponent<VKOtherKey>();
		other.myInput = ui.inputRegisterName;
		other.keyboard = keyboard;
		other.postButton = ui.buttonPost;
		MakeButton("Shift", keyboard, other.OnPressShiftKey);
		MakeButton("Delete", keyboard, other.OnPressDeleteKey);
		MakeButton("Space", keyboard, other.OnPressSpaceKey);
		MakeButton("Enter", keyboard, other.OnPressEntereKey);
	}
}
