using UnityEngine;
using UnityEngine.UI;

public class HintButton : MonoBehaviour
{

    [SerializeField]
    private Sprite hintImage;
    [SerializeField]
    private Sprite unHintImage;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Swaps the button sprite once a hint has been used.
    /// </summary>
    public void SetUnHintImage()
    {
        GetComponent<Image>().sprite = unHintImage;
    }
}
