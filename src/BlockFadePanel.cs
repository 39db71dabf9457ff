using UnityEngine;

/// <summary>
/// The panel over the tier view, faded in or out over the time given.
/// </summary>
public class BlockFadePanel : MonoBehaviour
{
    public void FadeIn(float time)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", time, "onupdate", "SetValue_Alpha"));
    }

    public void FadeOut(float time)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", time, "onupdate", "SetValue_Alpha"));
    }

    private void SetValue_Alpha(float alpha)
    {
        Color color = GetComponent<SpriteRenderer>().color;
        GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, alpha);
    }
}
