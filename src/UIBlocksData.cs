/*
 * Holds the inspector-set parameters for one block transition; UIBlocks copies these fields into
 * its own state when it picks this entry by index.
 */
using UnityEngine;

public class UIBlocksData : MonoBehaviour {
    public UIBlocks.AnimationType type;
    public float blocksTimeTotal = 0f;
    public float blocksSpeed = 0f;
    public float blocksInterval = 0f;
    public int blocksMainDirection = 0;
    public int blocksSubDirection = 0;
    public Color blocksColor = Color.black;
    public Vector2 blocksCellSize = Vector2.zero;
    public float blocksScale = 0.8f;
    public AnimationCurve blocksCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
}
