/*
 * Holds references to the campus entry screen's widgets: its title, level, score, life and point
 * labels, four buttons and a score progress bar. It releases them when disposed. The mediator
 * reads and writes these fields directly.
 */
using UnityEngine;

public class CampusEntryView:UIWrapper
{
	public UILabelWrapper titleLabel = null;
	public UIImageButtonWrapper backButton = null;
	public UILabelWrapper levelLabel = null;
	public UILabelWrapper scoreLabel = null;
	public UILabelWrapper lifeLable = null;
	public UILabelWrapper pointLable = null;
	public UIImageButtonWrapper campusStoreButton = null;
	public UIButtonWrapper buyLifeButton = null;
	public UIProgressBarWrapper scoreProgress = null;
	public UIImageButtonWrapper btnRank = null;

	public CampusEntryView():base()
	{

	}

	/// <summary>
	/// Runs the base dispose first, then passes each widget to UIWrapperHelper.dispose with the
	/// same destroy flag. Each field is set to null afterwards, so any later access sees null
	/// rather than a disposed widget.
	/// </summary>
	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);
		UIWrapperHelper.instance.dispose(btnRank, false, destroy,true);
		btnRank = null;

		UIWrapperHelper.instance.dispose(titleLabel, false, destroy,true);
		titleLabel = null;
		
		UIWrapperHelper.instance.dispose(backButton, false, destroy,true);
		backButton = null;

		UIWrapperHelper.instance.dispose(levelLabel, false, destroy,true);
		levelLabel = null;
		
		UIWrapperHelper.instance.dispose(scoreLabel, false, destroy,true);
		scoreLabel = null;

		UIWrapperHelper.instance.dispose(lifeLable, false, destroy,true);
		lifeLable = null;
		
		UIWrapperHelper.instance.dispose(campusStoreButton, false, destroy,true);
		campusStoreButton = null;

		UIWrapperHelper.instance.dispose(pointLable, false, destroy,true);
		pointLable = null;
		
		UIWrapperHelper.instance.dispose(buyLifeButton, false, destroy,true);
		buyLifeButton = null;

		UIWrapperHelper.instance.dispose(scoreProgress, false, destroy,true);
		scoreProgress = null;
	}
}
