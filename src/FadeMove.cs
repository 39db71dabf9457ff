using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An image that fades in while it slides into its place from offset, or fades out while it
/// slides away by offset and then hides.
/// </summary>
public class FadeMove : MonoBehaviour
{
    [SerializeField]
    private Vector3 offset;

    // 本来の位置.
    private Vector3 place;
    private float time = 0.6f;

    void Awake()
    {
        place = transform.position;
    }

    public void FadeInMove()
    {
        gameObject.SetActive(true);
        transform.position = place + offset;
        iTween.MoveTo(gameObject, iTween.Hash("position", place, "time", time));
        iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", time, "onupdate", "SetValue_Alpha"));
    }

    public void FadeOutMove()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", place + offset, "time", time));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", time,
                                               "onupdate", "SetValue_Alpha",
                                               "oncomplete", "SetActiveFalse"
                                               ));
    }

    private void SetValue_Alpha(float alpha)
    {
        Color color = GetComponent<Image>().color;
        GetComponent<Image>().color = new Color(color.r, color.g, color.b, alpha);
    }

    private void SetActiveFalse()
    {
        gameObject.SetActive(false);
    }
}
