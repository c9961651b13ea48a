/*
 * A toggle button whose imgShi and imgGe sprites show the tens and ones digits of btnValue.
 */
using CyviDor;
using UnityEngine;

namespace CyviDor
{
	internal class SmallGameCountBoxBtn : UIToggleButtonWrapper
	{
        public UISpriteWrapper imgShi;
        public UISpriteWrapper imgGe;
        public int btnValue;
	}
}//namespace CyviDor
