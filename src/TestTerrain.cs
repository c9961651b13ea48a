using UnityEngine;
using LitJson;

using CyviDor;
/// <summary>
/// Test harness with two OnGUI buttons whose handlers are empty. The two public references are not
/// used in this code.
/// </summary>
public class TestTerrain : MonoBehaviour
{
	public GameObject m_player;
	public CharacterController m_control;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	void OnGUI()
	{
		if(GUI.Button(new Rect(50, 250, 200, 20), "Hello World"))
		{
		}
		if(GUI.Button(new Rect(50, 200, 200, 20), "simple"))
		{
		}
	}
}
