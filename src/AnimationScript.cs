/*
 * Hides its GameObject 0.05 seconds after onDestroyFrame runs, deactivating rather than destroying
 * it.
 */
using UnityEngine;

public class AnimationScript : MonoBehaviour
{
    void onDestroyFrame()
    {
        Invoke("hideObject", 0.05f);
    }

    void hideObject()
    {
        gameObject.SetActive(false);
    }
}
