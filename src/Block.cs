using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the board: its type, whether the piece can enter it, its hint number and its
/// animations.
/// </summary>
public class Block : MonoBehaviour
{
    // ブロックの種類(a, b, c, Start, Empty).
    public string blockType;
    // プレイヤーが乗れるかどうか.
    public bool active;

    // ヒント番号を表示するテキスト.
    [SerializeField]
    private Text hintText;

    // 登場アニメーション中かどうか.
    private bool animationPlaying;

    // ヒント番号を設定.
    public void SetHintNunber(int hintNumber)
    {
        hintText.text = hintNumber.ToString();
    }

    // ヒント番号を表示.
    public void SetActive_Hint()
    {
        hintText.gameObject.SetActive(true);
    }

    /// <summary>
    /// After the delay the block comes from startZ off its place back to it at the given speed.
    /// </summary>
    public void StartAnimation(float startZ, float speed, float delay)
    {
        Vector3 place = transform.position;
        transform.position = new Vector3(place.x, place.y, place.z + startZ);
        animationPlaying = true;
        iTween.MoveTo(gameObject, iTween.Hash("position", place,
                                              "time", Mathf.Abs(startZ) / speed,
                                              "delay", delay,
                                              "oncomplete", "SetAnimationEnd"
                                              ));
    }

    private void SetAnimationEnd()
    {
        animationPlaying = false;
    }

    // 登場アニメーションが終わっているか.
    public bool AnimationEnd()
    {
        return !animationPlaying;
    }

    // true で半透明にして乗れなくする, false で元に戻す.
    public void StartBlockTransparent(bool transparent)
    {
        active = !transparent;
        Color color = GetComponent<Renderer>().material.color;
        GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, transparent ? 0.3f : 1f);
    }

    // ブロックを落とす.
    public void ToDrop()
    {
        active = false;
        Vector3 dropPos = transform.position + new Vector3(0f, 0f, 20f);
        iTween.MoveTo(gameObject, iTween.Hash("position", dropPos, "time", 1f));
    }
}
