/*
 * Component holding a shape's grid index and flags; Start clears isAnswer.
 */
using UnityEngine;


namespace CyviDor {
public class GuessShape : MonoBehaviour {

	public Vector3 index;
	public bool isShow;
	public bool isAnswer;
	public int cellX;

	// Use this for initialization
	void Start () {
		isAnswer = false;
	}
}
}
