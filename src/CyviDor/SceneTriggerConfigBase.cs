/*
 * Empty abstract MonoBehaviour base type, marked with ExecuteInEditMode.
 */
using UnityEngine;

namespace CyviDor
{
    [ExecuteInEditMode]
    public abstract class SceneTriggerConfigBase : MonoBehaviour
    {

    }
}
