/*
 * Shows or hides a full-screen black overlay for the guide. show forces the sprite to opaque black
 * at the protected UI size before activating the object, setDisplay picks show or hide from a
 * numeric param, and both tween getters return false so no tween id is offered.
 */
using UnityEngine;

namespace CyviDor
{
	/// <summary>
	/// 引导的黑场
	/// </summary>
	public class GuideBlack : MonoBehaviour, IGuideDisplay
	{
		public UISpriteWrapper blackSprite;
		
		#region interface
		
		public void init()
		{
			blackSprite.width = GameCommonInfo.GAME_UI_WIDTH_PROTECT;
			blackSprite.height = GameCommonInfo.GAME_UI_HEIGHT_PROTECT;
		}
		
		public void show()
		{
            blackSprite.alpha = 1.0f;
            blackSprite.color = Color.black;
			CyviDorUtility.Resize(blackSprite, (int)GameCommonInfo.GAME_UI_WIDTH_PROTECT, (int)GameCommonInfo.GAME_UI_HEIGHT_PROTECT);
			gameObject.SetActive(true);
		}
		
		public void hide()
		{
			gameObject.SetActive(false);
		}
		
		public bool getShowTweenId(ref int tweenId)
		{
			return false;
		}
		
		public bool getHideTweenId(ref int tweenId)
		{
			return false;
		}

		public void setDisplay(Vector3 position, Vector2 size, string param)
		{
			// param must parse as an integer, since int.Parse throws otherwise; 0 hides, 1 shows,
			// and any other value leaves the current state unchanged.
			int type = int.Parse(param);
			if (0 == type)
			{
				hide();
			}
			else if (1 == type)
			{
				show();
			}
		}
		
		public void setDisplayText(string txt)
		{
		}
	    
        public void setTitle(string txt)
        {
        }
        #endregion
	    
	    public void playClickAudio()
	    {

	    }
	}
}
