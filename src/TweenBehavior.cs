/*
 * On every update, this tweener starts the named clip on the first Animation found among its
 * children, inactive ones included, unless that clip is already playing, and it stops that
 * Animation when the renderer becomes invisible.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Tween Behavior")]
public class TweenBehavior : UITweener
{

    public string behavior = string.Empty;
    private Animation mAni = null;

    public Animation cachedAnimationComp
    {
        get
        {
            // The search repeats on every access while no Animation has been found, so a component
            // added later is still picked up.
            if (mAni == null)
            {
                var anis = GetComponentsInChildren<Animation>(true);
                if (anis != null && anis.Length > 0)
                {
                    mAni = anis[0];
                }
            }
            return mAni;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (cachedAnimationComp != null && cachedAnimationComp.IsPlaying(behavior) == false)
        {
            cachedAnimationComp.Play(behavior);
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    public void OnBecameInvisible()
    {
        if (cachedAnimationComp != null)
        {
            cachedAnimationComp.Stop();
        }
    }
}
