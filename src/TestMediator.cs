/*
 * Start finds the object tagged LoginBtn and sends its clicks to ButtonClick; this class is no
 * MonoBehaviour, so its owner must call Start.
 */
using UnityEngine;


public class TestMediator
{
	public TestMediator()
	{
	}
	public void Start()
	{
		GameObject button = GameObject.FindGameObjectWithTag("LoginBtn");
		UIEventListener.Get(button).onClick = ButtonClick;
	}

	protected void ButtonClick(GameObject button)
	{
	}
	
}
