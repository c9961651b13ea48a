/*
 * Holds the kill counter's sprite label, clearing its text on reset and releasing the widget when
 * disposed.
 */
using UnityEngine;

public class BattleKillCount : UIWrapper
{
	public UISpriteLabelWrapper killCount;
    public BattleKillCount()
    {

    }

	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
		UIWrapperHelper.instance.dispose(killCount, false, destroy);
		killCount = null;
	}

    public void reset()
    {
        killCount.text = string.Empty;
    }
}
