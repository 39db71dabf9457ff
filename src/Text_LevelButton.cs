/*
 * Wraps the Text component on the same GameObject as a level button's label, setting its content
 * and style and fading its alpha through iTween, which calls FadeText each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Text_LevelButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void FadeIn(){
		// Fades up to the alpha the text has when called, such as 50/255 for a locked stage, over
		// 0.5s.
		float text_alpha = this.GetComponent<Text>().color.a;
        iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0f,
			"to", text_alpha,
			"time", 0.5f,
			"onupdate", "FadeText"
			));
	}

	public void FadeOut(){

		// Fades from the current alpha to 0 in 0.1s, keeping the RGB.
		float text_alpha = this.GetComponent<Text>().color.a;
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", text_alpha,
			"to", 0f,
			"time", 0.1f,
			"onupdate", "FadeText"
			));
	}

	public void SetFontSize(int fontSize){
		this.GetComponent<Text>().fontSize = fontSize;
	}

	public void SetText(string text){
		this.GetComponent<Text>().text = text;
	}

	public void SetFont(Font font){
		this.GetComponent<Text>().font = font;
	}

	public void SetColor(Color color){
		this.GetComponent<Text>().color = color;
	}

    private void FadeText(float alpha)
    {
		float r = this.GetComponent<Text>().color.r;
		float g = this.GetComponent<Text>().color.g;
		float b = this.GetComponent<Text>().color.b;
		this.GetComponent<Text>().color = new Color(r, g, b, alpha);
    }
}
