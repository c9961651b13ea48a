/*
 * Every half second, checks whether the particle system and its children are still alive. Once all
 * have finished, it deactivates or destroys the object.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class WFX_AutoDestructShuriken : MonoBehaviour {
    public bool OnlyDeactivate;

    void OnEnable() {
        // OnEnable restarts the check, so a deactivated object that is enabled again is watched
        // again.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive () {
        while(true) {
            yield return new WaitForSeconds(0.5f);
            if(!particleSystem.IsAlive(true)) {
                if(OnlyDeactivate) {
                    this.gameObject.SetActive(false);
                }
                else
                    GameObject.Destroy(this.gameObject);
                break;
            }
        }
    }
}
