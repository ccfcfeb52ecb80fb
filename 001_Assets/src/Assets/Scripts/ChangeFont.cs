/*
 * Keeps a Text font matched to UISettings.defaultLanguage. Update looks for a change every frame,
 * and UpdateFont restores the original font before using arabicFont for language 10 or hindiFont
 * for 11.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeFont:MonoBehaviour
{
	public	Font	arabicFont;
	public	Font 	hindiFont;
	
	private	Text	myText;
	private	Font	defaultFont;
	int		prevLang;


	void	Start()
	{
		prevLang=UISettings.defaultLanguage;
		myText=gameObject.GetComponent<Text>();
		defaultFont=myText.font;
		UpdateFont();
	}
	
	
	void	Update()
	{
		if(prevLang!=UISettings.defaultLanguage) UpdateFont();
		prevLang=UISettings.defaultLanguage;
	}
	
	
	void	UpdateFont()
	{
		myText.font=defaultFont;
		if(UISettings.defaultLanguage==10) myText.font=arabicFont;
		if(UISettings.defaultLanguage==11) myText.font=hindiFont;
	}
}
