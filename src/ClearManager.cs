using UnityEngine;

/// <summary>
/// The clear image with the next-stage button inside it, hidden until the stage is cleared.
/// </summary>
public class ClearManager : MonoBehaviour
{
    // クリア画像を表示して拡大する.
    public void Active()
    {
        gameObject.SetActive(true);
        transform.localScale = new Vector3(0.5f, 0.5f, 1f);
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.4f));
    }
}
