/*
 * Fills one row of a team list from a TeamSimpleInfo, showing the battle name, captain, member
 * count and either a join button or a not-open notice. setDetails always calls reset first, so
 * every label is cleared and both the notice and the join button start hidden. It then stores the
 * team id on the row and on the join button, reads the battle config, and branches on fight type
 * 2, 7, 4 or 5. Each branch shows exactly one of the join button or the notice, based on player
 * level, secret progress or copy state. Any other fight type leaves both hidden. onDispose
 * releases the child wrappers when the row is torn down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using com.bridano.v2.copy;

namespace CyviDor
{
    //这个可以实现自己定义的行为，
    public class TeamItemWrapper : UIImageButtonWrapper
    {
        public UILabelWrapper m_nameTxt = null;
        public UILabelWrapper m_countTxt = null;

        public UILabelWrapper m_captainTxt = null;
        public UILabelWrapper m_leftCountTxt = null;
        public UILabelWrapper m_noOpenTxt = null;
        public UILabelWrapper m_floorTxt = null;

        public UIImageButtonWrapper m_btnJoin = null;

        //精英副本
        public UIWrapper m_starCon = null;
        public List<UISpriteWrapper> m_starList = null;
        /// <summary>
        /// The base wrapper is disposed first. Each child is then handed to the helper with false
        /// and the caller's destroy flag, and the field is nulled so the row keeps no reference
        /// afterwards.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_starCon, false, destroy);
            m_starCon = null;

            UIWrapperHelper.instance.dispose(m_starList, false, destroy);
            m_starList = null;

            UIWrapperHelper.instance.dispose(m_captainTxt, false, destroy);
            m_captainTxt = null;

            UIWrapperHelper.instance.dispose(m_leftCountTxt, false, destroy);
            m_leftCountTxt = null;

            UIWrapperHelper.instance.dispose(m_noOpenTxt, false, destroy);
            m_noOpenTxt = null;

            UIWrapperHelper.instance.dispose(m_floorTxt, false, destroy);
            m_floorTxt = null;

            UIWrapperHelper.instance.dispose(m_nameTxt, false, destroy);
            m_nameTxt = null;

            UIWrapperHelper.instance.dispose(m_countTxt, false, destroy);
            m_countTxt = null;

            UIWrapperHelper.instance.dispose(m_captainTxt, false, destroy);
           m_captainTxt = null; 

            UIWrapperHelper.instance.dispose(m_btnJoin, false, destroy);
            m_btnJoin = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Clears every text the fight-type branches may write. m_floorTxt may be absent from the
        /// prefab and is null-checked, while the other labels, the join button and m_starCon must
        /// be assigned.
        /// </summary>
        public void reset()
        {
            m_nameTxt.text = String.Empty;
            m_countTxt.text = String.Empty;
            m_captainTxt.text = String.Empty;
            m_leftCountTxt.text = String.Empty;
            m_noOpenTxt.hide();
            m_btnJoin.hide();
            if (m_floorTxt != null)
            {
                m_floorTxt.text = String.Empty;
            }
            m_starCon.hide();
        }

        /// <summary>
        /// A null teamInfo leaves the row blank, since reset has already run and nothing else is
        /// set.
        /// </summary>
        public void setDetails(TeamSimpleInfo teamInfo)
        {
            this.reset();
            if (teamInfo == null)
            {
                return;
            }
            // Both the row and the join button carry the team id, so either click handler can find
            // the team.
            this.setParam(teamInfo.teamid);
            m_btnJoin.setParam(teamInfo.teamid);

            
            // The battle config is read without a null check, so the team's battle id must exist
            // in the config data. Its name, player cap and fight type are all used below.
            BattleConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.BATTLE, teamInfo.battleid) as BattleConfigData;
            // Only the elite branch reads this config, and only for the copy name it displays.
            CopyConfigData copyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, teamInfo.copyid) as CopyConfigData;
            m_nameTxt.text = config.getBattleName();
            // Without a zone id, -1 is passed to build the captain name.
            int zoneValue = -1;
            if (teamInfo.zoneidSpecified)
            {
                zoneValue = teamInfo.zoneid;
            }
            // The captain name is built from the raw name, the captain id and the zone value,
            // which is -1 when no zone is set.
            string captainName = GameFunction.getServerMergeName(teamInfo.captainname, teamInfo.captainid, zoneValue);

            m_captainTxt.text = captainName;
            int maxCount = config.getMaxPlayerCount();

            // The join button is disabled when the team is full, but it stays hidden unless one of
            // the fight-type branches below shows it.
            if (teamInfo.membercount >= maxCount)
            {
                // A full team gets a disabled button, but the button can still be shown by a
                // branch below. For example, 5 members in a 5-player battle show a greyed join
                // button when the level requirement is met.
                m_btnJoin.isEnabled = false;
            }
            else
            {
                m_btnJoin.isEnabled = true;
            }

            // For example, 3 members in a 5-player battle read "(3/5)".
            m_countTxt.text = "(" + teamInfo.membercount.ToString() + "/" + maxCount.ToString() + ")";

            if (config.getFightType() == 2)
            { //副本
                int count = AppCC.instance.copyController.getBattleCount(teamInfo.battleid);
                // Runs left is the battle's max count minus the runs already used, floored at 0.
                // For example, a max of 3 with 5 used gives 0, which is drawn red.
                int leftCount = config.getMaxCount() - count;
                if (leftCount < 0)
                {
                    leftCount = 0;
                }
                string countContent = LanguageConfig.instance.getCommonString(557, leftCount);
                // Zero runs left is drawn red, any remaining run green.
                if (leftCount <= 0)
                {
                    m_leftCountTxt.text = ConfigDataUtility.getColorText(countContent,"[ff0000]");
                }
                else
                {
                    m_leftCountTxt.text = ConfigDataUtility.getColorText(countContent, "[00ff00]");
                }

                // The open level comes from the battle's first copy, not from teamInfo.copyid.
                CopyConfigData firstCopyConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, config.getCopyList()[0]) as CopyConfigData;
                // Role data is dereferenced directly, so it must be loaded before a type-2 row is
                // filled. A player exactly at the required level counts as open.
                int playerLv = AppCC.instance.myPlayerController.getRoleData().getLevel();
                int reqLv = firstCopyConfig.getOpenLevel();
                // The notice text is written whether or not the notice ends up visible, so only
                // the visibility call decides what the player sees.
                m_noOpenTxt.text = LanguageConfig.instance.getCommonString(605, reqLv);
                if (playerLv >= reqLv)
                {
                    m_btnJoin.show();
                }
                else
                {
                    m_noOpenTxt.show();
                }
            }
            else if(config.getFightType() == 7)
            {//修行

                // Without at least two vparam entries the model id stays 0 and the floor 1; vparam
                // holds model id then floor.
                int modelID=0,floor=1;
                if(teamInfo.vparam.Count >=2)
                {
                    // For example, vparam [12, 3] gives model id 12 and floor 3, and extra entries
                    // are ignored.
                    modelID = teamInfo.vparam[0];
                    floor = teamInfo.vparam[1];
                }

                int playerLv = AppCC.instance.myPlayerController.getRoleData().getLevel();
                XiuXingInfoConfigData xxConfig = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.Xiuxing, modelID) as XiuXingInfoConfigData;
                // The copy is resolved from the model's config rather than from teamInfo.copyid.
                // For a known model, that copy must also exist, because its name replaces the
                // battle name.
                CopyConfigData realCopyConfig = xxConfig != null ? ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.COPY, xxConfig.getCopy()) as CopyConfigData : null;
                // An unknown model leaves the join button hidden, so such teams cannot be joined
                // from this row.
                if (xxConfig != null)
                {
                    m_nameTxt.text = realCopyConfig.getCopyName();

                    m_floorTxt.text = LanguageConfig.instance.getCommonString(1532,floor);

                    // The level gate for this type comes from the model config, not from a copy's
                    // open level.
                    int reqLv = xxConfig.getLevel();
                    m_noOpenTxt.text = LanguageConfig.instance.getCommonString(605, reqLv);
                    if (playerLv >= reqLv)
                    {
                        m_btnJoin.show();
                    }
                    else
                    {
                        m_noOpenTxt.show();
                    }
                }
            }
            else if (config.getFightType() == 4 && m_floorTxt != null)
            { //秘境挑战
                // This branch only runs when the prefab has a floor label. Without one, a
                // secret-challenge row keeps both the button and the notice hidden. The floor
                // number comes from the battle config, not from vparam.
                int floor = config.getFloor();
                string lockedColor = UIUtility.getRedAttriColor();
                string openColor = UIUtility.getNextAttriColor();
                int bID = AppCC.instance.teamController.getCurTeamSecretBattleID();
                // A current secret battle id at or past this battle, or a negative one, means the
                // floor is reached and joinable; otherwise it is shown in the red colour with a
                // locked notice.
                if (bID >= config.getId() || bID < 0)
                {
                    m_floorTxt.text = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(85, floor), openColor);
                    m_btnJoin.show();
                }
                else
                {
                    m_floorTxt.text = ConfigDataUtility.getColorText(LanguageConfig.instance.getCommonString(85, floor),lockedColor);
                    m_noOpenTxt.show();
                    // The locked notice uses its own string instead of the level text the other
                    // branches use.
                    m_noOpenTxt.text = LanguageConfig.instance.getCommonString(2374);
                }
            }else if(config.getFightType() == 5){//精英副本
                m_nameTxt.text = copyConfig.getCopyName();

                m_starCon.show();

                // The copy is looked up again by teamInfo.copyid, and its pass conditions decide
                // which stars are filled.
                CopyConfigData data = CDMC.instance.getData((int)ConfigDataType.COPY, teamInfo.copyid) as CopyConfigData; 

                List<KeyValueVO> clist = data.getPassConditionList();
                int index = 0;
                foreach (KeyValueVO vKV in clist)
                {
                    // Stars fill in pass-condition order and stop at the number of star sprites.
                    if (index >= m_starList.Count)
                        break;

                    UISpriteWrapper sWrapper = m_starList[index];

                    // Each condition key is checked against this copy's id. For example, with
                    // three conditions where only the first is met, the stars read full, empty,
                    // empty. Sprites beyond the condition count keep whatever sprite they already
                    // had.
                    bool result = ApplicationControllerCenter.getInstance().copyApplicationController().isCopyStarGet(vKV.m_key, data.getID());
                    if (result)
                    {
                        sWrapper.spriteName = "copy_crown";
                    }
                    else
                    {
                        sWrapper.spriteName = "copy_crownEmpty";
                    }

                    index++;
                }

                int copyState = AppCC.instance.copyController.getCopyState(teamInfo.copyid);

                // Copy state 0 means the copy is not yet open for the player, so a notice replaces
                // the join button.
                if (copyState == 0)
                {
                    m_noOpenTxt.show();
                    m_noOpenTxt.text = LanguageConfig.instance.getCommonString(1933);
                }
                else
                {
                    // Any non-zero copy state shows the join button, without a level check.
                    m_btnJoin.show();
                }
            }

            

        }
    }
}
