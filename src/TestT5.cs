/*
 * Each click rotates the object to 180 degrees about z over one second; the finish callback turns
 * it back over another second.
 */
using UnityEngine;


public class TestT5 : MonoBehaviour
{
	public Shader shader1;
	public Shader shader2;

	void Awake()
	{
		Debug.Log(".....................");
	}
	void OnClick()
	{
		TweenRotation rt =TweenRotation.Begin(gameObject,1f,Quaternion.Euler(0f,0f,180f));
		EventDelegate.Add(rt.onFinished, FinishTween);
	}
	
	private void FinishTween() {
		TweenRotation.Begin(gameObject,1f, Quaternion.identity);
	}

}
