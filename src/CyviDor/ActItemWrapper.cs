/*
 * Fills one row of the activity list from an ActivityConfigData and, for the world-boss activity,
 * shows the gang boss progress. setDetalis has to run first. It hides the optional texts, writes
 * the icon, name, level and time texts, and stores the config through setParam. setGangBoss later
 * reads that config back to decide whether a boss message belongs to this row. Rows are reused for
 * different configs, so every fill starts from hidden optional texts.
 */
namespace CyviDor {
    using com.bridano.v2.activity;
    using com.bridano.v2.character;
    using com.bridano.v2.gang;
    using System.Collections.Generic;
    using UnityEngine;

    public class ActItemWrapper : UIImageButtonWrapper
    {
        public TextFieldWrapper m_timeTxt;
        public UILabelWrapper m_openTxt;
        public UILabelWrapper m_gangTxt;
        public TextFieldWrapper m_gangProgressTxt;

        public ActItemWrapper()
        {
        }

        /// <summary>
        /// Disposes the child wrappers after the base and nulls each field, so the row keeps no
        /// references to released widgets.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_gangProgressTxt, false, destroy, true);
            this.m_gangProgressTxt = null;
            UIWrapperHelper.instance.dispose(this.m_gangTxt, false, destroy, true);
            this.m_gangTxt = null;
            UIWrapperHelper.instance.dispose(this.m_openTxt, false, destroy, true);
            this.m_openTxt = null;
            UIWrapperHelper.instance.dispose(this.m_timeTxt, false, destroy, true);
            this.m_timeTxt = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        /// <summary>
        /// Hides the texts that only some activities show. setDetalis calls it first so a reused
        /// row does not keep the previous config's time, gang or progress text.
        /// </summary>
        public void resest()
        {
            this.m_timeTxt.hide();
            this.m_gangTxt.hide();
            this.m_gangProgressTxt.hide();
        }

        public void setDetalis(ActivityConfigData config)
        {
            this.resest();
            this.m_btnIconSP.spriteName = StringUtils.combine("Activity", config.getIcon());
            this.m_imageLabel.text = config.getName();
            this.m_openTxt.text = LanguageConfig.instance.getCommonString(0x6c1, config.getMinLv());
            // Activities with weekday entries get a start-end time line. Special-type activities
            // without weekdays show their time description instead. All others keep the time text
            // hidden.
            if (config.getWeekList().Count > 0)
            {
                this.m_timeTxt.m_content.text = LanguageConfig.instance.getCommonString(0x6c2, config.getStartTimeStr(), config.getEndTimeStr());
                this.m_timeTxt.m_content2.text = config.getWeekDesc();
                this.m_timeTxt.show();
            }
            else if (config.getActType() == ActivityConfigData.ACT_SPECIAL)
            {
                this.m_timeTxt.m_content.text = config.getTimeDesc();
                this.m_timeTxt.m_content2.text = config.getWeekDesc();
                this.m_timeTxt.show();
            }
            int level = AppCC.instance.myPlayerController.getRoleData().getLevel();
            // The level requirement text shows only while the player's level is below the minimum:
            // level 28 against a minimum of 30 shows it, level 30 hides it.
            if (level < config.getMinLv())
            {
                this.m_openTxt.show();
            }
            else
            {
                this.m_openTxt.hide();
            }
            base.setParam(config);
            if (config.judgeGang())
            {
                this.m_gangTxt.show();
            }
            int gangID = AppCC.instance.myPlayerController.getRoleData().getGangID();
            // For the world boss with a gang ID above zero, asks for gang boss data. A player
            // without a gang sends nothing, so the progress text stays hidden.
            if (config.getActType() == ActivityConfigData.ACT_WORLD_BOSS)
            {
                if (gangID > 0)
                {
                    ApplicationFacade.getInstance().SendNotification("GET_GANG_BOSS_DO", null);
                }
            }
        }

        public void setGangBoss(MessageGangBossInfoNoti msg)
        {
            // Ignores the message for a row that was never filled or that holds another activity
            // type.
            ActivityConfigData param = (ActivityConfigData) base.getParam();
            if (param == null)
            {
                return;
            }
            if (param.getActType() != ActivityConfigData.ACT_WORLD_BOSS)
            {
                return;
            }
            int total_hp = msg.total_hp;
            int bossHp = 0;
            // Sums every boss HP entry, so values 300 and 200 give 500.
            using (List<AttrKeyValue>.Enumerator enumerator = msg.boss_hp.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    bossHp += enumerator.Current.value;
                }
            }
            // When either total is zero, both become 1, so getPercentStrInt is given 1 of 1
            // instead of a zero.
            if ((total_hp == 0) || (bossHp == 0))
            {
                total_hp = 1;
                bossHp = 1;
            }
            string percentStrInt = ConfigDataUtility.getPercentStrInt(total_hp, bossHp);
            this.m_gangProgressTxt.m_label.text = LanguageConfig.instance.getCommonString(0x8fa, msg.boss_index);
            this.m_gangProgressTxt.m_content.text = LanguageConfig.instance.getCommonString(0x8fb, percentStrInt);
            this.m_gangProgressTxt.show();
        }
    }
}
