/*
 * Runs a ranking panel with these parts: row labels filled from a server ranking message, a
 * separate label for the local player's rank, name and floor, two animated numbers and a
 * countdown. updateRankList hides every row before refilling it. onDispose releases all wrappers
 * and nulls the fields, so no other method may be called after it.
 */
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic; 

namespace CyviDor
{
	public class Floor100View : UIWrapper
	{
        public CountDownWrapper countDown;
        public TextFieldWrapper  selfRankLabel; 
        public AnimationNumberWrapper m_bestFloor;
        public AnimationNumberWrapper m_curFloor;
        public List<TextFieldWrapper> rankListIDLabels = new List<TextFieldWrapper>();
        public Floor100View()
		{
		}

		/// <summary>
		/// Base disposal runs first. Each child wrapper is then released through UIWrapperHelper
		/// and its field set to null, with the row labels released as one list.
		/// </summary>
		protected override void onDispose ( bool destroy ) 
		{
			base.onDispose ( destroy ); 
			UIWrapperHelper.instance.dispose ( m_bestFloor, false, destroy, true );
			m_bestFloor = null; 
			UIWrapperHelper.instance.dispose ( m_curFloor, false, destroy, true );
			m_curFloor = null; 
			UIWrapperHelper.instance.dispose ( countDown, false, destroy, true );
			countDown = null; 
			UIWrapperHelper.instance.dispose ( selfRankLabel, false, destroy, true );
			selfRankLabel   = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper> (rankListIDLabels, false, destroy, true);
			rankListIDLabels = null; 
		}

		public void reset()
		{
            clearRankList();
            this.selfRankLabel.hide();
            this.countDown.setCountDownMC(0);
            // Both animated displays return to 1, not 0.
            this.m_bestFloor.setNum(1, 1, 0, 0, null, null, false);
            this.m_curFloor.setNum(1, 1, 0, 0, null, null, false);
        }
       

		/// <summary>
		/// The self label gets the local role's name and the given floor, and the best display
		/// moves to that floor. Its rank text is set only by updateRankList.
		/// </summary>
		public void updateMyFloor(com.bridano.v2.copy.MessageActivityCopyMyDataNoti myData )
		{
            this.selfRankLabel.m_content.text = AppCC.instance.myPlayerController.getRoleData().getName();
            this.selfRankLabel.m_content2.text = myData.floor.ToString();
            this.m_bestFloor.setNum(myData.floor, myData.floor, 0, 0, null, null, false);
        }
        public void setCountDown(int timemills)
        {
           
            // Splits the value by 100, e.g. 1234 gives 12 for the main countdown and 34 for the
            // sub part. Integer division truncates toward zero, so -1234 gives -12 and -34.
            int ms = timemills;
            int mc = ms / 100;
            int subsecs = ms - mc * 100; 
            this.countDown.setCountDownMC(mc);
            this.countDown.setSubSecs(subsecs); 

        }


        public void clearRankList()
        {
           
            int labelCount = this.rankListIDLabels.Count;
            for (int i = 0; i < labelCount; i++)
            {
                this.rankListIDLabels[i].hide();
            }
        }

        public void updateRankList(com.bridano.v2.copy.MessageActivityCopyAllDataInfoNoti msg )
        {
            clearRankList();
            bool isSelfShown = false;
            for (int i = 0; i < msg.players.Count; i++ )
            {
                // Rank is the position in msg.players plus one, not derived from floors. Players
                // beyond the last available row are dropped.
                if (i >= this.rankListIDLabels.Count)
                {
                    break;
                }
                 com.bridano.v2.copy.ClientActivityCopyPlayerInfo playerInfo = msg.players [i];
                string nameStr = GameFunction.getServerMergeName(playerInfo.name, playerInfo.playerid, -1 ); 
                int id = i; 
                int iRank = id + 1;
                this.rankListIDLabels[id].show();
                // The local player's row has its rank, name and floor wrapped in the [ff0000]
                // color tag, and the self label takes the same rank.
                if (playerInfo.playerid == GameCommonInfo.MY_UID)
                {
                    this.rankListIDLabels [id].m_label.text = ConfigDataUtility.getColorText("[ff0000]", iRank.ToString());
                    this.rankListIDLabels  [id].m_content.text = ConfigDataUtility.getColorText("[ff0000]", nameStr);
                    this.rankListIDLabels[id].m_content2.text = ConfigDataUtility.getColorText("[ff0000]", playerInfo.floor.ToString());
                    this.selfRankLabel.m_label.text = iRank.ToString();
                     
                    isSelfShown = true;
                }
                else
                {
                    this.rankListIDLabels [id].m_label.text = iRank.ToString();
                    this.rankListIDLabels[id].m_content.text = nameStr; 
                    this.rankListIDLabels[id].m_content2.text = playerInfo.floor.ToString();
                }
            }
            // The self label is shown only if the local player fell within the displayed rows.
            // Otherwise its rank text becomes common string 1740 and its visibility stays as it
            // was, since clearRankList leaves it alone.
            if (isSelfShown)
            {
                this.selfRankLabel.show();
            }
            else
            {
                this.selfRankLabel.m_label.text = LanguageConfig.instance.getCommonString(1740 );
            }
        }
	}
}
