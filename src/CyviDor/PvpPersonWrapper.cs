/*
 * Fills one player card in PvP screens from one of three sources: a team member record, or a
 * RoleData through setGBRole or setDetails. Each path sets the career head sprite, the power
 * number and the name and level labels, and clears the info line. setTeamMember also fills the
 * score rank, win count and win rate through setSingleScore, while setGBRole and setDetails store
 * the RoleData as the wrapper's param. The power and score widgets may be null where reset,
 * setGBRole and setSingleScore test them.
 */
using UnityEngine;
using com.bridano.v2.copy;
using com.bridano.v2.pkmatch;

namespace CyviDor
{
    public class PvpPersonWrapper : UIParamWrapper
    {
        public AnimationNumberWrapper m_powerHooK = null;
        public UISpriteWrapper m_headSP = null;
        public UILabelWrapper m_infoTxt = null;

		public TextFieldWrapper m_levelTxt = null;
		public TextFieldWrapper m_countTxt = null;
		public TextFieldWrapper m_rateTxt = null;
        public TextFieldWrapper m_nameLB = null;
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

			UIWrapperHelper.instance.dispose (m_levelTxt, false, destroy);
			UIWrapperHelper.instance.dispose (m_countTxt, false, destroy);
			UIWrapperHelper.instance.dispose (m_rateTxt, false, destroy);
            UIWrapperHelper.instance.dispose(m_nameLB, false, destroy);
            UIWrapperHelper.instance.dispose(m_powerHooK, false, destroy);
            UIWrapperHelper.instance.dispose(m_headSP, false, destroy);
            UIWrapperHelper.instance.dispose(m_infoTxt, false, destroy);

        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
        }

        public void reset()
        {
            m_headSP.spriteName = string.Empty;
            m_infoTxt.text = string.Empty;
            if (m_powerHooK != null)
            {
                m_powerHooK.setNum(0, 0, 0f, 0f, null);            
            }
			
            m_nameLB.m_content.text = string.Empty;
            m_nameLB.m_label.text = string.Empty;

			// The level, count and rate fields are hidden together, keyed on m_levelTxt alone.
			if (m_levelTxt != null) {
				m_levelTxt.hide ();
				m_countTxt.hide ();
				m_rateTxt.hide ();
			}

            // The second content line may be absent; setGBRole writes the gang name into it.
            if (m_nameLB.m_content2 != null)
            {
                m_nameLB.m_content2.text = string.Empty;
            }
        }

        public void setTeamMember(TeamMemberInfo playerInfo)
        {
            m_headSP.spriteName = RoleData.getCareerHalfHeadStr(playerInfo.career);
            m_headSP.snap();

            int power = playerInfo.fightpower;
            m_powerHooK.setNum(power, power, 0f, 0f, null, null, false);

            // A member whose charid is the negation of the local UID gets a localized name instead
            // of its own: string 2410 when the single-score message reports a conwincount above
            // zero, otherwise 2411.
            if (playerInfo.charid == -GameCommonInfo.MY_UID)
            {
                MessageSinglePKScoreListNoti singleInfo = PkMatchProxy.getSingleScoreMessage();
                if (singleInfo != null && singleInfo.my_player.conwincount > 0)
                {
                    m_nameLB.m_content.text = GameFunction.getServerMergeName(LanguageConfig.instance.getCommonString(2410), playerInfo.charid);
                }
                else
                {
                    m_nameLB.m_content.text = GameFunction.getServerMergeName(LanguageConfig.instance.getCommonString(2411), playerInfo.charid);
                }
            }
            else
            {
                m_nameLB.m_content.text = GameFunction.getServerMergeName(playerInfo.name, playerInfo.charid);
            }
            m_nameLB.m_label.text = LanguageConfig.instance.getCommonString(873, playerInfo.level);

            m_infoTxt.text = string.Empty;

            // param3, param1 and param2 feed the score, the total count and the win count, in that
            // order.
            setSingleScore(playerInfo.param3, playerInfo.param1, playerInfo.param2);
        }

        public void setGBRole(RoleData playerInfo)
        {
            setParam(playerInfo);

            m_headSP.spriteName = RoleData.getCareerHalfHeadStr(playerInfo.getCareer());
            m_headSP.snap();

            int power = playerInfo.getPKPower();
            if (m_powerHooK != null)
            {
                m_powerHooK.setNum(power, power, 0f, 0f, null);
            }
            m_nameLB.m_content.text = playerInfo.getName();
            m_nameLB.m_label.text = LanguageConfig.instance.getCommonString(873, playerInfo.getLevel());

            m_infoTxt.text = string.Empty;

            // A positive gang id adds the gang name through string 2482; otherwise the line is
            // cleared so a previous player's gang does not stay on screen.
            if (playerInfo.getGangID() > 0)
            {
                string gangName = playerInfo.getGangName();
                m_nameLB.m_content2.text = LanguageConfig.instance.getCommonString(2482,gangName);
            }
            else
            {
                m_nameLB.m_content2.text = string.Empty;
            }
        }
        

        public void setDetails(RoleData playerInfo)
        {
            setParam(playerInfo);

            m_headSP.spriteName = RoleData.getCareerHalfHeadStr(playerInfo.getCareer());
            m_headSP.snap();

            int power = playerInfo.getPKPower();
            m_powerHooK.setNum(power, power, 0f, 0f, null);

            m_nameLB.m_content.text = GameFunction.getServerMergeName(playerInfo.getName(), playerInfo.getUID());
            m_nameLB.m_label.text = LanguageConfig.instance.getCommonString (873, playerInfo.getLevel ());

            m_infoTxt.text = string.Empty;
        }

		public void setSingleScore(int score,int totlecount, int wincount)
		{
           

            // Cards without a level field skip the whole score block.
            if (m_levelTxt == null)
            {
                return;
            }

			m_levelTxt.show ();
			m_countTxt.show ();
			m_rateTxt.show ();

			SingleScoreLvConfigData scoreCfg = ConfigDataManagerCenter.getSingleScoreLvConfig (score);
		
			m_levelTxt.m_bgSP.spriteName = StringUtils.combine("band", scoreCfg.getBigIcon());
			m_levelTxt.m_SP.spriteName = StringUtils.combine("small_", scoreCfg.getSmallIcon());

			m_countTxt.m_label.text = wincount.ToString ();

			// A total of 0 is replaced by 1 to avoid dividing by zero: 3 wins out of 4 gives 75.0,
			// and 0 wins out of 0 gives 0.0, formatted with one decimal.
			int rateInt = totlecount;
			if (rateInt == 0) {
				rateInt = 1;
			}

			float rateFloat = (float)(wincount) / (float)(rateInt) * 100;
			string rateStr = rateFloat.ToString ("f1");

			m_rateTxt.m_label.text = LanguageConfig.instance.getCommonString (967,rateStr);
		}

    }
}
