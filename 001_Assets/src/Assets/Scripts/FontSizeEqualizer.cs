/*
 * After one frame's layout, gives every listed Text the same size: 90 percent of the smallest size
 * that best fit chose, truncated. For example, sizes 30, 24 and 28 all become 21, and best fit is
 * then turned off.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class FontSizeEqualizer : MonoBehaviour
{
    public Text[] buttonTexts;

    void Start()
    {
        StartCoroutine(CalculateAndApplyMinFontSize());
    }

    IEnumerator CalculateAndApplyMinFontSize() 
    {
        yield return new WaitForEndOfFrame();

        int minFontSize = int.MaxValue;

        foreach (var text in buttonTexts) 
        {
            int fontSize = text.cachedTextGenerator.fontSizeUsedForBestFit;
            if (fontSize < minFontSize) 
            {
                minFontSize = fontSize;
            }
        }

        foreach (var text in buttonTexts) 
        {
            text.resizeTextForBestFit = false;
            text.fontSize = (int)(minFontSize*0.9f);
        }
    }
}
