/*
 * Scrolls the first material's main texture by adding xspeed and yspeed to an accumulated offset
 * on each frame.
 */
using UnityEngine;

public class test_uv : MonoBehaviour {

    // Speeds in U and V per second
    
    public float xspeed = 0;
    public float yspeed = 0;
       
    private Vector2 v2;

    void Start () {
        v2 = Vector2.zero;
    }
    
    void Update () {
        v2.x += Time.fixedDeltaTime * xspeed;
        v2.y += Time.fixedDeltaTime * yspeed;
        renderer.materials[0].mainTextureOffset = v2; 
    }
}
