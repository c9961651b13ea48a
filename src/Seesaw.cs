/*
 * When DebugInfo.DEBUG is set, logs objects that collide with this one or enter its trigger; Start
 * and Update do nothing.
 */
using UnityEngine;
using CyviDor;

public class Seesaw : MonoBehaviour {
    
    	// Use this for initialization
    void Start () {
        
    }
    
    	// Update is called once per frame
    void Update () {
        
    }
    
    private void OnCollisionEnter(Collision collisio)
    {
        if (DebugInfo.DEBUG)
        {
            DebugInfo.Log(string.Format("**** collision.gameObject.name***:{0}",collisio.gameObject.name));
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        if (DebugInfo.DEBUG)
        {
            DebugInfo.Log(string.Format("**** Tigger ****",other.gameObject.name));
        }   
    }
}
