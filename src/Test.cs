using UnityEngine;

/// <summary>
/// Colour helpers, typically wired as NGUI event targets. Each one needs a UIWidget on the same
/// GameObject.
/// </summary>
public class Test : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void MakeRed() {
		// GetComponent returns null without a UIWidget, and this line then throws.
		GetComponent<UIWidget>().color = Color.red;
	}
	
	public void MakeGreen() {
		GetComponent<UIWidget>().color = Color.green;
	}
	
	public void MakeBlue() {
		GetComponent<UIWidget>().color = Color.blue;
	}
}
