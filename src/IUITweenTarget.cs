/*
 * Supplies the tween's target object and an agent transform by index.
 */
using UnityEngine;

public interface IUITweenTarget
{
    GameObject getTweenTarget();

    Transform getTweenAgent(int index);
}
