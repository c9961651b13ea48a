/*
 * Holds the widget references the mediator drives and disposes each on teardown. Several lists are
 * used in parallel by index: dollRenders, dollGainEffects, dollBackEffects and dollNumTweeners by
 * doll index, and dollNumLabels by item slot, so their entries must line up. packCountLabels and
 * dollRenders start null, unlike the other lists, so they need assigned content, and the mediator
 * writes packCountLabels[0] and [1].
 */
using System.Collections.Generic;
using UnityEngine;
using CyviDor;

public class PocketWipeView : UIWindowWrapper
{
	public UISpriteWrapper npcImage = null;
	public UIWrapper rndCallContainer = null;
	public UIImageButtonWrapper rndCallButton = null;
	public UILabelWrapper rndCallNumLabel = null;
	public UIWrapper autoCDContainer = null;
	public UIProgressBarWrapper autoCDProgressBar = null;
	public UILabelWrapper autoCDProgressLabel = null;
	public UILabelWrapper autoCDPrefixLabel = null;
	public UILabelWrapper autoCDNoneLabel = null;
	public UIWrapper buyLeftContainer = null;
	public UILabelWrapper buyLeftLabel = null;
	public UIButtonWrapper buyButton = null;
	/// <summary>
	/// Button positions match wipeDollItems positions for tips, while item names are filled into
	/// them in order by doPrepareWindow.
	/// </summary>
	public List<UIImageButtonWrapper> dollButtons = new List<UIImageButtonWrapper>();
	public List<UILabelWrapper> dollNumLabels = new List<UILabelWrapper>();
	public List<UITweener> dollNumTweeners = new List<UITweener>();
	public List<UILabelWrapper> packCountLabels = null;
	public List<UIModelRenderHookWrapper> dollRenders = null;
	public UIImageButtonWrapper gotoWipeButton = null;
	public List<UIEffectHookWrapper> dollGainEffects = new List<UIEffectHookWrapper>();
	public List<UIEffectHookWrapper> dollBackEffects = new List<UIEffectHookWrapper>();
	
	public PocketWipeView()
	{
		
	}
	
	protected override void onDispose(bool destroy)
	{
		// Each widget and list is handed to UIWrapperHelper with the same destroy flag and then
		// nulled, so a widget added as a field needs a matching pair here.
		base.onDispose(destroy);
		UIWrapperHelper.instance.dispose(npcImage, false, destroy);
		npcImage = null;
		UIWrapperHelper.instance.dispose(rndCallContainer, false, destroy);
		rndCallContainer = null;
		UIWrapperHelper.instance.dispose(rndCallButton, false, destroy);
		rndCallButton = null;
		UIWrapperHelper.instance.dispose(rndCallNumLabel, false, destroy);
		rndCallNumLabel = null;
		UIWrapperHelper.instance.dispose(autoCDContainer, false, destroy);
		autoCDContainer = null;
		UIWrapperHelper.instance.dispose(autoCDProgressBar, false, destroy);
		autoCDProgressBar = null;
		UIWrapperHelper.instance.dispose(autoCDProgressLabel, false, destroy);
		autoCDProgressLabel = null;
		UIWrapperHelper.instance.dispose(autoCDPrefixLabel, false, destroy);
		autoCDPrefixLabel = null;
		UIWrapperHelper.instance.dispose(autoCDNoneLabel, false, destroy);
		autoCDNoneLabel = null;
		UIWrapperHelper.instance.dispose(buyLeftContainer, false, destroy);
		buyLeftContainer = null;
		UIWrapperHelper.instance.dispose(buyLeftLabel, false, destroy);
		buyLeftLabel = null;
		UIWrapperHelper.instance.dispose(buyButton, false, destroy);
		buyButton = null;
		UIWrapperHelper.instance.dispose(dollButtons, false, destroy);
		dollButtons = null;
		UIWrapperHelper.instance.dispose(dollNumLabels, false, destroy);
		dollNumLabels = null;
		UIWrapperHelper.instance.dispose(dollNumTweeners, false, destroy);
		dollNumTweeners = null;
		UIWrapperHelper.instance.dispose(packCountLabels, false, destroy);
		packCountLabels = null;
		UIWrapperHelper.instance.dispose(dollRenders, false, destroy);
		dollRenders = null;
		UIWrapperHelper.instance.dispose(dollGainEffects, false, destroy);
        dollGainEffects = null;
        UIWrapperHelper.instance.dispose(dollBackEffects, false, destroy);
        dollBackEffects = null;
        UIWrapperHelper.instance.dispose(gotoWipeButton, false, destroy);
		gotoWipeButton = null;
	}
}
