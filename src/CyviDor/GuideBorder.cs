/*
 * Shows or hides the guide's upper and lower bars by toggling its own GameObject, and skips the
 * call when the object is already in the requested state. It reports tween id 4 for show and 5 for
 * hide. setDisplay ignores its arguments and just shows, and stopDisplay hides.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 引导的黑边
	/// </summary>
	public class GuideBorder : MonoBehaviour, IGuideDisplay
	{
	    public UISpriteWrapper upperBar;
	    public UISpriteWrapper underBar;
	    /// <summary>
	    /// Re-lays out each bar that is assigned; an unassigned bar is skipped.
	    /// </summary>
	    public void updateLayouts()
	    {
	        if (upperBar != null)
	        {
	            upperBar.updateLayouts();
	        }
	        if (underBar != null)
	        {
	            underBar.updateLayouts();
	        }
	    }
		#region interface
		
		public void init()
		{
		}
		
		public void show()
		{
			if(gameObject.activeSelf)
			{
				return;
			}
			gameObject.SetActive(true);
		}
		
		public void hide()
		{
			if(!gameObject.activeSelf)
			{
				return;
			}
			gameObject.SetActive(false);
		}

		public bool getShowTweenId(ref int tweenId)
		{
			tweenId = 4;
			return true;
		}
		
		public bool getHideTweenId(ref int tweenId)
		{
			tweenId = 5;
			return true;
		}

		public void setDisplay(Vector3 position, Vector2 size, string param)
		{
			show();
		}		
		
		public void setDisplayText(string txt)
		{
		}
	    
	    public void setTitle(string txt)
		{
		}
		
		public void stopDisplay()
		{
			hide();
		}
		#endregion
	
	    public void playClickAudio()
	    {

	    }
	}
}
