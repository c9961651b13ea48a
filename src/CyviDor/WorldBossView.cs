/*
 * Drives the widgets of the world boss screen: a state line with an optional countdown, a damage
 * ranking list, the player's own rank row, and a revive panel with its cost. init prepares the
 * screen and then resets it. The update methods read the fighter list and the battle totals from
 * AppCC.instance.teamController each time they run, and they write text straight into the row
 * wrappers. Both updateRankList and updateSelfRank write into selfRankLabel, so whichever runs
 * last decides its contents. onDispose nulls every child field, so the view cannot be used after
 * it has been disposed.
 */
using System.Collections.Generic;
using com.bridano.v2.copy;
using UnityEngine;


namespace CyviDor
{
    //世界BOSS界面
    public class WorldBossView : global::UIWrapper
    {
        public global::UILabelWrapper stateLabel;
        public CountDownWrapper countDown;
        public global::UIWrapper selfRankContainer;
        /// <summary>
        /// m_label holds the rank, m_content the name and m_content2 the damage text with its
        /// percentage.
        /// </summary>
        public TextFieldWrapper selfRankLabel;
        public global::UIWrapper rankListContainer;
        /// <summary>
        /// There is one wrapper per rank slot, and the number of wrappers caps how many fighters
        /// updateRankList can display.
        /// </summary>
        public List<TextFieldWrapper> rankListIDLabels = new List<TextFieldWrapper>();
        public global::UIWrapper reviveContainer;
        public global::UIImageButtonWrapper reviveButton;
        public global::UILabelWrapper reviveLabel;
        public TextFieldWrapper costTxt;

        protected override void onDispose(bool destroy)
        {
            // The base class is disposed first, and then each child wrapper is released through
            // the shared helper and its field is cleared. The list goes to the helper in a single
            // call.
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.costTxt, false, destroy, true);
            costTxt = null;
            UIWrapperHelper.instance.dispose(this.stateLabel, false, destroy, true);
            this.stateLabel = null;
            UIWrapperHelper.instance.dispose(this.countDown, false, destroy, true);
            this.countDown = null;

            UIWrapperHelper.instance.dispose(this.selfRankLabel, false, destroy, true);
            this.selfRankLabel = null;

            UIWrapperHelper.instance.dispose(this.rankListIDLabels, false, destroy, true);
            this.rankListIDLabels = null;
            UIWrapperHelper.instance.dispose(this.rankListContainer, false, destroy, true);
            this.rankListContainer = null;

            UIWrapperHelper.instance.dispose(this.reviveButton, false, destroy, true);
            this.reviveButton = null;
            UIWrapperHelper.instance.dispose(this.reviveLabel, false, destroy, true);
            this.reviveLabel = null;
            UIWrapperHelper.instance.dispose(this.reviveContainer, false, destroy, true);
            this.reviveContainer = null;

            UIWrapperHelper.instance.dispose(this.selfRankContainer, false, destroy, true);
            this.selfRankContainer = null;

        }

        public void init()
        {
            // The rank list is set up before reset hides its rows and puts every panel back into
            // its starting state.
            this.initRankList();
            this.reset();
        }

        public void reset()
        {
            this.clearRankList();
            // After a reset the rank list is visible while the revive panel, the countdown and the
            // own-rank row are hidden, and the countdown is zeroed.
            this.rankListContainer.show();
            this.reviveContainer.hide();
            this.countDown.hide();
            this.selfRankLabel.hide();
            this.stateLabel.setText(string.Empty);
            this.countDown.setCountDownMC(0);

        }

        public void setInBattle()
        {
            this.reviveContainer.hide();
        }

        public void setOutOfBattle()
        {
            this.reviveContainer.hide();
        }

        /// <summary>
        /// A negative leftCDtime, which is the default of -1, means there is no countdown, so the
        /// countdown is hidden. Any value of 0 or more is loaded and the countdown is shown. For
        /// example, setStateLabel(text, 30) shows 30, while setStateLabel(text) hides it.
        /// </summary>
        public void setStateLabel(string content, int leftCDtime = -1)
        {
            this.stateLabel.setText(content);
            if (leftCDtime >= 0)
            {
                this.countDown.setCountDownMC(leftCDtime);
                if (this.countDown.visible == false)
                {
                    this.countDown.show();
                }
            }
            else
            {
                if (this.countDown.visible == true)
                {
                    this.countDown.hide();
                }
            }
        }

        public void switchProgressStateVisible(bool bShow)
        {
        }

        public void setProgressStateLabel(string content)
        {

        }

        /// <summary>
        /// Each revive costs more than the last. The cost id comes from entry doneCount + 1 of
        /// const config 91, and it is clamped to the last entry. With 4 entries, a doneCount of 1
        /// picks list[2], while a doneCount of 3 or more picks list[3]. The list must have at least
        /// one entry.
        /// </summary>
        public void setRevieCost(int doneCount)
        {
            ConstConfigData constConfig = ConfigDataManagerCenter.getConstConfig(91);
            List<int> list = constConfig.getValueList();
            int index = doneCount + 1;
            int costID = list[list.Count - 1];
            if (index < list.Count)
                costID = list[index];

            KeyValueVO costMoney = ConsumeUtility.getComsumeListFirstVO(costID, 1);


            this.costTxt.m_label.text = costMoney.m_value.ToString();

            // The player's count of the currency is compared with the price. If they cannot pay,
            // the price flashes as an error and the revive button is disabled. Otherwise the
            // normal colour is restored and the button is enabled.
            int curValue = ConsumeUtility.getMyCountBy(costMoney.m_key, string.Empty);
            if (curValue < costMoney.m_value)
            {
                this.costTxt.m_label.startErrorFlash();
                this.reviveButton.isEnabled = false;
            }
            else
            {
                this.costTxt.m_label.setOrignalColor();
                this.reviveButton.isEnabled = true;
            }
        }

        public void switchReviveVisible(bool bShow)
        {
            if (bShow == true)
            {
                this.reviveContainer.show();
            }
            else
            {
                this.reviveContainer.hide();
            }
        }

        public void setReviveLabel(string content)
        {
            this.reviveLabel.setText(content);
        }

        public void updateSelfRank()
        { 
            ClientBattleFightPlayerInfo fighter = AppCC.instance.teamController.getFighterInfo(GameCommonInfo.MY_UID);
            // The player's name is set before the fighter check, so it stays on the label even
            // when there is no damage to show.
            this.selfRankLabel.m_content.text = AppCC.instance.myPlayerController.getRoleData().getName();
            if (fighter == null)
            {
                // When the player is not among the fighters, the damage text is emptied and the
                // row's visibility is left unchanged.
                this.selfRankLabel.m_content2.text = string.Empty;
                return;
            }
            // The total defaults to 1 whenever the notification is missing or reports zero or
            // negative damage, so getPercentStr never receives a denominator below 1.
            int total = 1;
            MessageBattleFightInfoNoti info = AppCC.instance.teamController.getBattleFightInfo();
            if (info != null)
            {
                if (info.total_hurt > 0)
                    total = info.total_hurt;
            }

            int hurt = fighter.hurt;

            string percent = ConfigDataUtility.getPercentStr(total, hurt);

            string content = global::StringUtils.combine(GameFunction.formatNumberText(hurt), new object[] { "(", percent, ")" });
            this.selfRankLabel.m_content2.text = content;
            this.selfRankLabel.show();
        }

        public void initRankList()
        {
        }
        public void clearRankList()
        {
            int count = 0;
            count = this.rankListIDLabels.Count;
            for (int i = 0; i < count; i++)
            {
                this.rankListIDLabels[i].hide();
            }
        }

        /// <summary>
        /// Flips the rank list between shown and hidden based on its current visibility.
        /// </summary>
        public void toggleRankListVisible()
        {
            if (this.rankListContainer.visible == false)
            {
                this.rankListContainer.show();
            }
            else
            {
                this.rankListContainer.hide();
            }
        }

        public void updateRankList()
        {
            // All rows are hidden first, so rows that no longer have a fighter stay hidden.
            this.clearRankList();

            int total = 1;
            MessageBattleFightInfoNoti info = AppCC.instance.teamController.getBattleFightInfo();
            if (info != null)
            {
                if (info.total_hurt > 0)
                    total = info.total_hurt;
            }

            List<ClientBattleFightPlayerInfo> fighterList = AppCC.instance.teamController.getBattleFighterList();

            bool bSelfIn = false;
            // Fighters are ranked in the order the list holds them, and rank is the position plus
            // one. Only as many fighters are shown as there are row wrappers, so 10 fighters and 5
            // rows show ranks 1 through 5.
            for (int i = 0; i < fighterList.Count; i++)
            {
                if (i >= this.rankListIDLabels.Count)
                    break;
                ClientBattleFightPlayerInfo fighter = fighterList[i];
                string name = GameFunction.getServerMergeName(fighter.name, fighter.playerid, -1);
                int hurt = fighter.hurt;
                string percent = ConfigDataUtility.getPercentStr(total, hurt);

                
                string content = global::StringUtils.combine(GameFunction.formatNumberText(hurt), new object[] { "(", percent, ")" });

                int idx = i;
                int rank = idx+1;

                this.rankListIDLabels[idx].show();
                // The player's own row is wrapped in a colour tag and copied into selfRankLabel as
                // well.
                if (fighter.playerid == GameCommonInfo.MY_UID)
                {
                    this.rankListIDLabels[idx].m_label.text = ConfigDataUtility.getColorText("[ff0000]", rank.ToString());
                    this.rankListIDLabels[idx].m_content.text = ConfigDataUtility.getColorText("[ff0000]", name);
                    this.rankListIDLabels[idx].m_content2.text = ConfigDataUtility.getColorText("[ff0000]", content);
                    this.selfRankLabel.m_label.text = rank.ToString();
                    this.selfRankLabel.m_content.text = name;
                    this.selfRankLabel.m_content2.text = content;
                    bSelfIn = true;
                }
                else
                {
                    this.rankListIDLabels[idx].m_label.text = rank.ToString();
                    this.rankListIDLabels[idx].m_content.text = name;
                    this.rankListIDLabels[idx].m_content2.text = content;
                }
            }

            // If the player is not in a displayed row, for example when they are 7th out of 5
            // rows, the rank text becomes common string 1740. The row is not shown here, so it
            // keeps its earlier visibility.
            if (bSelfIn)
                this.selfRankLabel.show();
            else
                this.selfRankLabel.m_label.text = LanguageConfig.instance.getCommonString(1740, new object[0]);
        }
    }
}
