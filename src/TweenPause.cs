/*
 * This tweener's update does nothing, so it only takes up its duration.
 */
using UnityEngine;


[AddComponentMenu("NGUI/Tween/Tween Pause")]
public class TweenPause : UITweener
{
    protected override void OnUpdate(float factor, bool isFinished)
    {

    }
}
