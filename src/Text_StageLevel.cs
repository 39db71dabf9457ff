/*
 * Fades the title Text's alpha with iTween, in from 0 to 1 over 0.5 s and out from 1 to 0 over 0.1
 * s, keeping the colour's RGB.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tier title over the tier view.
/// </summary>
public class Text_StageLevel : MonoBehaviour
{
    public void TextFadeIn()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 0.5f, "onupdate", "FadeText"));
    }

    public void TextFadeOut()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 0.1f, "onupdate", "FadeText"));
    }

    private void FadeText(float alpha)
    {
        Color color = GetComponent<Text>().color;
        GetComponent<Text>().color = new Color(color.r, color.g, color.b, alpha);
    }
}
