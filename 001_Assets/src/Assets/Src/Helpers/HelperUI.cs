/*
 * Sets a UI label's text and makes it visible, right-aligning it when the flag is set and the
 * loaded language's name is "Arabic", else using the given alignment; the button variant does the
 * same to the Text on the button's first child.
 */
using UnityEngine;
using UnityEngine.UI;

public static class HelperUI
{

    public static void TextControl(Text textControl, string text, TextAnchor alignDefault = TextAnchor.MiddleLeft, bool defaultAlignArabic = true)
    {
        textControl.text = text;
        textControl.alignment = (defaultAlignArabic && LanguageManager.langNames[LanguageManager.loadedLang] == "Arabic") ? TextAnchor.MiddleRight : alignDefault;

        textControl.gameObject.SetActive(true);

    }

    public static void ButtonControl(Button buttonControl, string text, TextAnchor alignDefault = TextAnchor.MiddleLeft, bool defaultAlignArabic = true)
    {
        // Needs the button to have at least one child, and that first child must carry a Text
        // component.
        Text tempText = buttonControl.transform.GetChild(0).GetComponent<Text>(); // text of the first child
        tempText.text = text;
        tempText.alignment = (defaultAlignArabic && LanguageManager.langNames[LanguageManager.loadedLang] == "Arabic") ? TextAnchor.MiddleRight : alignDefault;

        tempText.gameObject.SetActive(true);
    }
}
