/*
 * Displays a boss introduction through nickname, real name and description labels. setDisplayText
 * splits the text with ConfigDataUtility.parseMultiSection and fills as many labels as there are
 * sections. show and hide only toggle the object, setDisplay does nothing, and the tween getters
 * report ids 7 and 8.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// 引导的提示通用对象
	/// </summary>
	public class GuideBossIntro : MonoBehaviour, IGuideDisplay
	{
		public UILabelWrapper nickname;
		public UILabelWrapper realName;
		public UILabelWrapper desc;

		#region interface

		public void show()
		{
			gameObject.SetActive(true);
		}
		
		public void hide()
		{
			gameObject.SetActive(false);
		}

		public bool getShowTweenId(ref int tweenId)
		{
			tweenId = 7;
			return true;
		}
		
		public bool getHideTweenId(ref int tweenId)
		{
			tweenId = 8;
			return true;
		}

		public void setDisplay(Vector3 position, Vector2 size, string param)
		{
		}

		public void setDisplayText(string txt)
		{
            List<string> strList = new List<string>();
		    ConfigDataUtility.parseMultiSection(txt, ref strList);

            // Labels are filled by section count. Three or more sections fill nickname, realName
            // and desc, and any extra sections are ignored. Two sections fill nickname and
            // realName. A single section goes to realName, not nickname. Labels left unfilled keep
            // their previous text.
            if (strList.Count >= 3)
            {
                nickname.setText(strList[0]);
                realName.setText(strList[1]);
                desc.setText(strList[2]);
            }
            else if (strList.Count >= 2)
            {
                nickname.setText(strList[0]);
                realName.setText(strList[1]);
            }
            else if (strList.Count >= 1)
            {
                realName.setText(strList[0]);
            }
            else
            {
                if (DebugInfo.DEBUG)
                {
                    Debug.LogWarning("miss guide boss intro");
                }
            }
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
