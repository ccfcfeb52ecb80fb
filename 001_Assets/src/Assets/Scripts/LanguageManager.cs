/*
 * Keeps one language's texts in a shared table, read from a file of Key=Text lines named after its
 * langNames entry. Start waits one frame and then loads UISettings.defaultLanguage. A load clears
 * the table and refills it, and only then sets loadedLang and allDone. GetText returns the key
 * itself for any missing entry.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class LanguageManager : MonoBehaviour
{
	public	static	string[]	langNames={"English","French","German","Italian","Portuguese","Spanish","Russian","Japanese","Chinese","Korean","Arabic","Hindi"};
	public	static	int		loadedLang=0;
	public	static	bool	allDone=false;
	static	Dictionary<string,string>	texts=new Dictionary<string,string>();

	IEnumerator Start()
	{
		allDone=false;
		yield return null;
		yield return StartCoroutine(LoadLanguage(UISettings.defaultLanguage));
	}

	// Texts of a language, one "Key=Text" a line, from StreamingAssets/Languages
	public static IEnumerator LoadLanguage(int lang)
	{
		string[] lines=File.ReadAllLines(Application.streamingAssetsPath+"/Languages/"+langNames[lang]+".txt");
		yield return null;
		texts.Clear();
		foreach(string line in lines)
		{
			int eq=line.IndexOf('=');
			// eq>0 drops lines with no '=' or starting with one, and a repeated key keeps its last
			// text.
			if(eq>0) texts[line.Substring(0,eq)]=line.Substring(eq+1);
		}
		loadedLang=lang;
		allDone=true;
	}

	public static string GetText(string key)
	{
		string text;
		if(texts.TryGetValue(key,out text)) return text;
		return key;
	}
}
