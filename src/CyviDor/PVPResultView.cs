/*
 * Shows the end-of-battle result panel for a finished copy. `setDetails` reads the copy type from
 * config table 9 using the copy id in the end notification. It then shows the panels for that type
 * through one of the private `set*` helpers and plays tweener queue step 4 or 5 for a win or a
 * loss (2 or 3 for team PK). `reset` hides every section, so one panel set can be reused across
 * results. `onDispose` releases every wrapper field through `UIWrapperHelper` and clears the
 * references.
 */
using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.copy;
using com.bridano.v2.pkmatch;
namespace CyviDor
{
	/// <summary>
	/// 战斗结束以后的界面
	/// </summary>
	public class PVPResultView : UIWindowWrapper
	{
		/// <summary>
		/// `setDetails` gives this button the copy id as its parameter.
		/// </summary>
		public UIImageButtonWrapper m_btnClose;
		
		//胜利面板
		public UIWrapper m_winContainer;
		
		/// <summary>
		/// Filled only in the team PK branch of `setDetails`, in step with `m_loseAwardSkillTxt` at
		/// the same index.
		/// </summary>
		public List<TextFieldWrapper> m_battleAwardSkillTxt;
		public TextFieldWrapper m_rankTxt;
		
		//武魂榜
		public UIWrapper m_awardContainer;
		/// <summary>
		/// Container and head views for the pirate copy win, filled by `setGangWin`.
		/// </summary>
		public UIWrapper m_gangCon;
		public List<ButtonHookWrapper> m_HeadList;
		/// <summary>
		/// Shows the value of the `GANG_GOLD_KEY` award instead of a head view.
		/// </summary>
		public TextFieldWrapper m_award99Txt;
		
		//pk乱斗
		public UIWrapper m_pkScoreCon;
		/// <summary>
		/// Win-side texts for the PK score copy, filled by `setPkScoreWin`. `m_newLvTxt` appears
		/// only when the score level id goes up.
		/// </summary>
		public TextFieldWrapper m_scoreCoinTxt;
		public TextFieldWrapper m_scoreTxt;
		public TextFieldWrapper m_newLvTxt;
		
		//单人排位
		public UIWrapper m_singleScoreCon;
		/// <summary>
		/// Shown only when the single score award list is not empty.
		/// </summary>
		public UIWrapper m_winSingleScoreAwardCon;
		public List<TextFieldWrapper> m_winHeadList;
		public TextFieldWrapper m_singleScoreTxt;
		
		//帮派战
		public UIWrapper m_gbCon;
		/// <summary>
		/// Gang battle score text on the win side. Its lose-side twin gets the same string.
		/// </summary>
		public TextFieldWrapper m_gbScoreTxt;
		
		//boss战
		public UIWrapper m_tvtCon;
		/// <summary>
		/// Filled by `setTvtAward`. The none text replaces the score text when the key 24 award is
		/// zero.
		/// </summary>
		public TextFieldWrapper m_tvtScoreTxt;
		public TextFieldWrapper m_tvtNoneTxt;
		
		//失败
		public UIWrapper m_loseContainer;
		/// <summary>
		/// Lose-side twin of `m_battleAwardSkillTxt`. `setDetails` writes the same content into
		/// both lists.
		/// </summary>
		public List<TextFieldWrapper> m_loseAwardSkillTxt;
		
		//pk乱斗
		public UIWrapper m_pkLoseScoreCon;
		/// <summary>
		/// Lose-side texts for the PK score copy, filled by `setPkScoreLose`. `m_newLoseLvTxt`
		/// appears only when the level id goes down.
		/// </summary>
		public TextFieldWrapper m_scoreLoseCoinTxt;
		public TextFieldWrapper m_scoreLoseTxt;
		public TextFieldWrapper m_newLoseLvTxt;
		
		//单人排位
		public UIWrapper m_loseSingleScoreCon;
		public UIWrapper m_loseSingleScoreAwardCon;
		public List<TextFieldWrapper> m_loseHeadList;
		public TextFieldWrapper m_loseSingleScoreTxt;
		
		//帮派战
		public UIWrapper m_loseGbCon;
		public TextFieldWrapper m_LoseGbScoreTxt;
		
		//boss战
		public UIWrapper m_loseTvtCon;
		public TextFieldWrapper m_loseTvtScoreTxt;
		public TextFieldWrapper m_loseTvtNoneTxt;


		//PVP
		public UIWrapper m_pvpCon;
		/// <summary>
		/// Team PVP award container, head views and the no-award text, filled by `setPvpWin`.
		/// </summary>
		public UIWrapper m_pvpAwardCon;
		public List<ButtonHookWrapper> m_pvpHeadList;
		public TextFieldWrapper m_noPvpAwardTxt;

		/// <summary>
		/// Largest `getRange().m_value` among the award templates of the TVT battle. It is computed
		/// on the first `setTvtAward` call and kept afterwards.
		/// </summary>
		private int m_tvtMaxCount;

		/// <summary>
		/// Calls the base first, then releases each wrapper and list through the helper and sets
		/// the field to null. It passes the same `destroy` flag each time.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);

			UIWrapperHelper.instance.dispose(m_noPvpAwardTxt, false, destroy, true);
			m_noPvpAwardTxt = null;
			UIWrapperHelper.instance.dispose(m_pvpCon, false, destroy, true);
			m_pvpCon = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_pvpHeadList, false, destroy, true);
			m_pvpHeadList = null;
			UIWrapperHelper.instance.dispose(m_pvpAwardCon, false, destroy, true);
			m_pvpAwardCon = null;

			UIWrapperHelper.instance.dispose(m_loseTvtNoneTxt, false, destroy, true);
			m_loseTvtNoneTxt = null;
			UIWrapperHelper.instance.dispose(m_tvtNoneTxt, false, destroy, true);
			m_tvtNoneTxt = null;
			UIWrapperHelper.instance.dispose(m_gbCon, false, destroy, true);
			m_gbCon = null;
			UIWrapperHelper.instance.dispose(m_gbScoreTxt, false, destroy, true);
			m_gbScoreTxt = null;
			UIWrapperHelper.instance.dispose(m_tvtCon, false, destroy, true);
			m_tvtCon = null;
			UIWrapperHelper.instance.dispose(m_tvtScoreTxt, false, destroy, true);
			m_tvtScoreTxt = null;
			UIWrapperHelper.instance.dispose(m_loseGbCon, false, destroy, true);
			m_loseGbCon = null;
			UIWrapperHelper.instance.dispose(m_LoseGbScoreTxt, false, destroy, true);
			m_LoseGbScoreTxt = null;
			UIWrapperHelper.instance.dispose(m_loseTvtCon, false, destroy, true);
			m_loseTvtCon = null;
			UIWrapperHelper.instance.dispose(m_loseTvtScoreTxt, false, destroy, true);
			m_loseTvtScoreTxt = null;
			UIWrapperHelper.instance.dispose(m_loseSingleScoreAwardCon, false, destroy, true);
			m_loseSingleScoreAwardCon = null;
			UIWrapperHelper.instance.dispose(m_winSingleScoreAwardCon, false, destroy, true);
			m_winSingleScoreAwardCon = null;
			UIWrapperHelper.instance.dispose(m_loseSingleScoreCon, false, destroy, true);
			m_loseSingleScoreCon = null;
			UIWrapperHelper.instance.dispose(m_loseSingleScoreTxt, false, destroy, true);
			m_loseSingleScoreTxt = null;
			UIWrapperHelper.instance.dispose(m_singleScoreCon, false, destroy, true);
			m_singleScoreCon = null;
			UIWrapperHelper.instance.dispose(m_singleScoreTxt, false, destroy, true);
			m_singleScoreTxt = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_loseHeadList, false, destroy, true);
			m_loseHeadList = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_winHeadList, false, destroy, true);
			m_winHeadList = null;
			UIWrapperHelper.instance.dispose<TextFieldWrapper>(m_loseAwardSkillTxt, false, destroy, true);
			m_loseAwardSkillTxt = null;
			UIWrapperHelper.instance.dispose(m_newLoseLvTxt, false, destroy, true);
			m_newLoseLvTxt = null;
			UIWrapperHelper.instance.dispose(m_scoreLoseTxt, false, destroy, true);
			m_scoreLoseTxt = null;
			UIWrapperHelper.instance.dispose(m_scoreLoseCoinTxt, false, destroy, true);
			m_scoreLoseCoinTxt = null;
			UIWrapperHelper.instance.dispose(m_pkLoseScoreCon, false, destroy, true);
			m_pkLoseScoreCon = null;
			UIWrapperHelper.instance.dispose(m_pkScoreCon, false, destroy, true);
			m_pkScoreCon = null;
			UIWrapperHelper.instance.dispose(m_scoreCoinTxt, false, destroy, true);
			m_scoreCoinTxt = null;
			UIWrapperHelper.instance.dispose(m_scoreTxt, false, destroy, true);
			m_scoreTxt = null;
			UIWrapperHelper.instance.dispose(m_newLvTxt, false, destroy, true);
			m_newLvTxt = null;
			UIWrapperHelper.instance.dispose(m_pkLoseScoreCon, false, destroy, true);
			m_pkLoseScoreCon = null;
			UIWrapperHelper.instance.dispose(m_scoreLoseCoinTxt, false, destroy, true);
			m_scoreLoseCoinTxt = null;
			UIWrapperHelper.instance.dispose(m_scoreLoseTxt, false, destroy, true);
			m_scoreLoseTxt = null;
			UIWrapperHelper.instance.dispose(m_btnClose, false, destroy, true);
			m_btnClose = null;
			UIWrapperHelper.instance.dispose(m_winContainer, false, destroy, true);
			m_winContainer = null;
			UIWrapperHelper.instance.dispose(m_rankTxt, false, destroy, true);
			m_rankTxt = null;
			UIWrapperHelper.instance.dispose(m_loseContainer, false, destroy, true);
			m_loseContainer = null;
			UIWrapperHelper.instance.dispose(m_award99Txt, false, destroy, true);
			m_award99Txt = null;
			UIWrapperHelper.instance.dispose<ButtonHookWrapper>(m_HeadList, false, destroy, true);
			m_HeadList = null;
			UIWrapperHelper.instance.dispose(m_awardContainer, false, destroy, true);
			m_awardContainer = null;
			UIWrapperHelper.instance.dispose(m_gangCon, false, destroy, true);
			m_gangCon = null;

		}

		protected override void onInitWrapper()
		{

		}

		/// <summary>
		/// `setDetails` and its helpers mostly only show sections. Without this call, panels and
		/// head views from an earlier result would stay visible. Head views are also reset before
		/// being hidden so old content is cleared.
		/// </summary>
		public void reset()
		{
			m_winContainer.hide();
			m_loseContainer.hide();
			m_awardContainer.hide();
			m_pkScoreCon.hide();
			m_pkLoseScoreCon.hide();
			m_newLvTxt.hide();
			m_newLoseLvTxt.hide();
			foreach (var item in m_battleAwardSkillTxt)
			{
				item.hide();
			}
			foreach (var item in m_loseAwardSkillTxt)
			{
				item.hide();
			}
			m_gangCon.hide();
			foreach (var item in m_HeadList)
			{
				item.reset();
				item.hide();
			}
			m_award99Txt.hide();
			// `m_gbCon` decides for the whole gang battle and TVT group. When it is null, none of
			// those eight wrappers are touched.
			if (m_gbCon != null)
			{
				m_gbCon.hide();
				m_tvtCon.hide();
				m_loseGbCon.hide();
				m_loseTvtCon.hide();
				m_tvtNoneTxt.hide();
				m_tvtScoreTxt.hide();
				m_loseTvtNoneTxt.hide();
				m_loseTvtScoreTxt.hide();
			}
			// The PVP group is handled only when `m_pvpCon` is set. Its head views are reset and
			// hidden like `m_HeadList`.
			if (m_pvpCon != null)
			{
				m_pvpCon.hide();
				m_pvpAwardCon.hide();
				m_noPvpAwardTxt.hide();

				foreach (var item in m_pvpHeadList)
				{
					item.reset();
					item.hide();
				}
			}
			// The single score group is checked through `m_singleScoreCon` alone. Its award head
			// texts are hidden but not reset.
			if (m_singleScoreCon != null)
			{
				m_singleScoreCon.hide();
				m_loseSingleScoreCon.hide();
				m_winSingleScoreAwardCon.hide();
				m_loseSingleScoreAwardCon.hide();
				foreach (var item in m_loseHeadList)
				{
					item.hide();
				}
				foreach (var item in m_winHeadList)
				{
					item.hide();
				}
			}
		}

		/// <summary>
		/// Fills the PK score lose panel with the key 9 coin count, the score change since the
		/// stored old score, and the new level name if the level fell.
		/// </summary>
		private void setPkScoreLose(List<AttrKeyValue> awardList)
		{
			int coin = 0;
			// Takes the first award with key 9. When none is present, coin stays 0 and the text
			// still shows the name with "x0".
			foreach (var item in awardList)
			{
				if (item.key == 9)
				{
					coin = item.value;
					break;
				}
			}
			string coinName = ConfigDataManagerCenter.getKeyName(9, false);
			this.m_scoreLoseCoinTxt.m_content.text = coinName + "x" + coin;
			// The old score comes from global state and is also the key for the level config
			// lookup.
			var scoreId = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.PK_SCORE_OLD_SCORE);
			var scoreLv = ConfigDataManagerCenter.getPkScoreLvConfig(scoreId);
			var score = scoreId;
			// With no score helper the current score equals the old one. The change is then 0 and
			// the plain number is shown.
			var scorePlayer = PkMatchProxy.getMyPKScoreInfoHelper();
			if(scorePlayer!=null)
				score = scorePlayer.score;
			m_scoreLoseTxt.m_label.text = score.ToString();
			// Example: old 1200 and current 1170 give -30. String 2321 is then built from 1200 and
			// -30; a change of 0 keeps the plain score text.
			int addScore = score - scoreId;
			if (addScore > 0)
			{
				m_scoreLoseTxt.m_label.text = LanguageConfig.instance.getCommonString(2322, scoreId, addScore);
			}
			else if (addScore < 0)
			{
				m_scoreLoseTxt.m_label.text = LanguageConfig.instance.getCommonString(2321, scoreId, addScore);
			}
			var newScoreLv = ConfigDataManagerCenter.getPkScoreLvConfig(score);
			// The level name is shown only when the new level id is lower than the old one.
			// Otherwise the text is hidden.
			if (newScoreLv.getId() < scoreLv.getId())
			{
				m_newLoseLvTxt.show();
				m_newLoseLvTxt.m_label.text = newScoreLv.getName();
			}
			else
			{
				m_newLoseLvTxt.hide();
			}
		}

		/// <summary>
		/// Fills lose-side head texts in award order up to `m_loseHeadList.Count`, then shows the
		/// score change the same way as the PK score helpers. It does no level check.
		/// </summary>
		private void setSingleScoreLose(List<AttrKeyValue> awardList)
		{
			int index = 0;
			foreach (var item in awardList)
			{
				// Awards beyond the number of head texts are dropped. Example: 5 awards and 3
				// texts show the first 3.
				if (index >= m_loseHeadList.Count)
				{
					break;
				}
				var view = m_loseHeadList[index];
				UIUtility.setNumIconValue(item.key, item.value, view, false);
				view.show();
				++index;
			}
			// An empty list leaves the award container hidden, as `reset` left it.
			if (awardList.Count > 0)
			{
				m_loseSingleScoreAwardCon.show();
			}
			var scoreId = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SINGLE_SCORE_OLD_SCORE);
			var scoreLv = ConfigDataManagerCenter.getSingleScoreLvConfig(scoreId);
			var score = scoreId;
			var scorePlayer = PkMatchProxy.getMySingleScoreInfoHelper();
			if(scorePlayer!=null)
				score = scorePlayer.score;
			this.m_loseSingleScoreTxt.m_label.text = score.ToString();
			int addScore = score - scoreId;
			if (addScore > 0)
			{
				this.m_loseSingleScoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2322, scoreId, addScore);
			}
			else if (addScore < 0)
			{
				this.m_loseSingleScoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2321, scoreId, addScore);
			}
		}

		/// <summary>
		/// Win-side counterpart of `setSingleScoreLose`. It uses the same old score state and the
		/// same strings for positive and negative changes.
		/// </summary>
		private void setSingleScoreWin(List<AttrKeyValue> awardList)
		{
			int index = 0;
			foreach (var item in awardList)
			{
				if (index >= m_winHeadList.Count)
				{
					break;
				}
				var view = m_winHeadList[index];
				UIUtility.setNumIconValue(item.key, item.value, view, false);
				view.show();
				++index;
			}
			if (awardList.Count > 0)
			{
				m_winSingleScoreAwardCon.show();
			}
			var scoreId = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SINGLE_SCORE_OLD_SCORE);
			var scoreLv = ConfigDataManagerCenter.getSingleScoreLvConfig(scoreId);
			var score = scoreId;
			var scorePlayer = PkMatchProxy.getMySingleScoreInfoHelper();
			if(scorePlayer!=null)
				score = scorePlayer.score;
			this.m_singleScoreTxt.m_label.text = score.ToString();
			int addScore = score - scoreId;
			if (addScore > 0)
			{
				this.m_singleScoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2322, scoreId, addScore);
			}
			else if (addScore < 0)
			{
				this.m_singleScoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2321, scoreId, addScore);
			}
		}

		/// <summary>
		/// Win-side counterpart of `setPkScoreLose`. Here the level name is shown only when the
		/// level id rises.
		/// </summary>
		private void setPkScoreWin(List<AttrKeyValue> awardList)
		{
			int coin = 0;
			foreach (var item in awardList)
			{
				if (item.key == 9)
				{
					coin = item.value;
					break;
				}
			}
			string coinName = ConfigDataManagerCenter.getKeyName(9, false);
			this.m_scoreCoinTxt.m_content.text = coinName + "x" + coin;
			var scoreId = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.PK_SCORE_OLD_SCORE);
			var scoreLv = ConfigDataManagerCenter.getPkScoreLvConfig(scoreId);
			var score = scoreId;
			var scorePlayer = PkMatchProxy.getMyPKScoreInfoHelper();
			if(scorePlayer!=null)
				score = scorePlayer.score;
			m_scoreTxt.m_label.text = score.ToString();
			// Example: old 1200 and current 1230 give +30. String 2322 is then built from 1200 and
			// 30.
			int addScore = score - scoreId;
			if (addScore > 0)
			{
				m_scoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2322, scoreId, addScore);
			}
			else if (addScore < 0)
			{
				m_scoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2321, scoreId, addScore);
			}
			var newScoreLv = ConfigDataManagerCenter.getPkScoreLvConfig(score);
			if (newScoreLv.getId() > scoreLv.getId())
			{
				this.m_newLvTxt.show();
				this.m_newLvTxt.m_label.text = newScoreLv.getName();
			}
			else
			{
				this.m_newLvTxt.hide();
			}
		}

		/// <summary>
		/// Shows the team PVP panel, then either the no-award text or up to `m_pvpHeadList.Count`
		/// award head views.
		/// </summary>
		private void setPvpWin(List<AttrKeyValue> awardList)
		{
			m_pvpCon.show();
			// With no awards, the text is built from value 0 of const config 148 and the method
			// returns before the award container is shown.
			if (awardList.Count == 0)
			{
				m_noPvpAwardTxt.show();
				var constData = ConfigDataManagerCenter.getConstConfig(148);
				var power = constData.getValueBy(0);
				m_noPvpAwardTxt.m_label.text = LanguageConfig.instance.getCommonString(2716, power);
				return;
			}
			else
			{
				m_pvpAwardCon.show();
			}

			int index = 0;
			foreach (var item in awardList)
			{
				if (index >= m_pvpHeadList.Count)
				{
					break;
				}
				var view = m_pvpHeadList[index];
				// Each head view gets the award key and its value as text. Extra awards past the
				// view count are not shown.
				UIUtility.hookLazyObjectWithWords(item.key, item.value.ToString(), view);
				view.show();
				++index;
			}
		}

		/// <summary>
		/// Fills both the win and lose TVT texts with the same values, then shows only the
		/// container for `isWin`.
		/// </summary>
		private void setTvtAward(List<AttrKeyValue> awardList, bool isWin)
		{
			// If no template matched, the max stays 0 and the lookup runs again on the next call.
			if (m_tvtMaxCount == 0)
			{
				// Value 1 of the TVT const config is the battle id used in table 82. That battle's
				// award template id selects the rows of table 280.
				var constData = ConfigDataManagerCenter.getConstConfig(ConstConfigData.TVT);
				var templeteId = constData.getValueBy(1);
				var baseData = CDMC.instance.getData(82, templeteId) as BattleConfigData;
				var awardTempId = baseData.getAwardTemp();
				var dict = ConfigDataManagerCenter.getInstance().getDataArray(280);
				foreach (BattleAwardTempleteConfigData item in dict.Values)
				{
					if (awardTempId != item.getTemplete())
					{
						continue;
					}
					var rangeAward = item.getRange().m_value;
					if (rangeAward > m_tvtMaxCount)
					{
						m_tvtMaxCount = rangeAward;
					}
				}
			}

			// The none texts are built from the max range for both sides.
			this.m_loseTvtNoneTxt.m_label.text = LanguageConfig.instance.getCommonString(2688, m_tvtMaxCount);
			this.m_tvtNoneTxt.m_label.text = LanguageConfig.instance.getCommonString(2688, m_tvtMaxCount);
			int tvtScore = 0;
			// There is no break here, so the last award with key 24 sets the score. This differs
			// from the key 9 search in the PK score helpers.
			foreach (var item in awardList)
			{
				if (item.key == 24)
				{
					tvtScore = item.value;
				}
			}

			string keyHtm = ConfigDataManagerCenter.getKeyHtmName(24);
			this.m_tvtScoreTxt.m_content.text = keyHtm + "x" + tvtScore;
			this.m_loseTvtScoreTxt.m_content.text = keyHtm + "x" + tvtScore;
			// A zero score shows the none text and a non-zero score shows the score text, on both
			// sides.
			if (tvtScore == 0)
			{
				m_loseTvtNoneTxt.show();
				m_tvtNoneTxt.show();
			}
			else
			{
				m_tvtScoreTxt.show();
				m_loseTvtScoreTxt.show();
			}
			if (isWin)
			{
				this.m_tvtCon.show();
			}
			else
			{
				this.m_loseTvtCon.show();
			}
		}

		/// <summary>
		/// Shows the pirate copy win panel. Gang gold goes to `m_award99Txt` and other awards go to
		/// head views in order.
		/// </summary>
		private void setGangWin(List<AttrKeyValue> awardList)
		{
			m_gangCon.show();
			int index = 0;
			foreach (var item in awardList)
			{
				// Zero-value awards are skipped and use no head view.
				if (item.value == 0)
				{
					continue;
				}
				if (item.key == ItemConfigData.GANG_GOLD_KEY)
				{
					// If several gold entries arrive, the last one's value is shown.
					m_award99Txt.m_content.text = item.value.ToString();
					m_award99Txt.show();
				}
				else
				{
					// Non gold awards past the number of head views are dropped.
					if (index >= m_HeadList.Count)
					{
						continue;
					}
					var view = m_HeadList[index];
					UIUtility.hookLazyObjectWithWords(item.key, item.value.ToString(), view);
					view.show();
					++index;
				}
			}
		}

		/// <summary>
		/// Chooses the panels by copy type, not by win state. `win` only picks between the win and
		/// lose variants and the tweener step. Every branch compares the same `getCopyType()`
		/// result.
		/// </summary>
		public void setDetails(MessageCopyEndNoti endNoti)
		{
			//这里表示成功和失败
			int win = endNoti.sucess;
			//重置一下参数
			m_btnClose.setParam(endNoti.copyid);
			// If the config entry is missing or not a `CopyConfigData`, the `as` cast gives null
			// and the next call throws.
			var configData = ConfigDataManagerCenter.getInstance().getData(9, endNoti.copyid) as CopyConfigData;
			// Rob-ship and boat copies fill no panels and only play the win or lose tweener step.
			if (configData.getCopyType() == CopyDefine.COPY_TYPE_ROB_SHIP ||
				configData.getCopyType() == CopyDefine.COPY_TYPE_BOAT)
			{
				if (win > 0)
				{
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 4);
				}
				else
				{
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 5);
				}
			}
			else if (configData.getCopyType() == CopyDefine.COPY_TYPE_TEAM_PVP)
			{
				// Team PVP fills its award panel the same way whether the battle was won or lost.
				setPvpWin(endNoti.vattr);
				if (win > 0)
				{
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 4);
				}
				else
				{
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 5);
				}
			}
			else if (configData.getCopyType() == CopyDefine.COPY_TYPE_TVT)
			{
				// The `isWin` flag passed down only chooses which TVT container becomes visible.
				if (win > 0)
				{
					setTvtAward(endNoti.vattr, true);
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 4);
				}
				else
				{
					setTvtAward(endNoti.vattr, false);
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 5);
				}
			}
			else if (configData.getCopyType() == CopyDefine.COPY_TYPE_GANG_BATTLE)
			{
				// `daycopyscore` goes into string 2322 with an empty first argument, on both the
				// win and lose texts.
				int cur = endNoti.daycopyscore;
				this.m_gbScoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2322, string.Empty, cur);
				this.m_LoseGbScoreTxt.m_label.text = LanguageConfig.instance.getCommonString(2322, string.Empty, cur);
				if (win > 0)
				{
					this.m_gbCon.show();
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 4);
				}
				else
				{
					this.m_loseGbCon.show();
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 5);
				}
			}
			else if (configData.getCopyType() == CopyDefine.COPY_TYPE_SINGLE_SCORE)
			{
				if (win > 0)
				{
					this.m_singleScoreCon.show();
					this.setSingleScoreWin(endNoti.vattr);
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 4);
				}
				else
				{
					this.m_loseSingleScoreCon.show();
					this.setSingleScoreLose(endNoti.vattr);
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 5);
				}
			}
			else if (configData.getCopyType() == CopyDefine.COPY_TYPE_PK_SCORE)
			{
				// PK score copies show the container before the helper fills it. The helper also
				// decides whether the new level text appears.
				if (win > 0)
				{
					this.m_pkScoreCon.show();
					this.setPkScoreWin(endNoti.vattr);
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 4);
				}
				else
				{
					this.m_pkLoseScoreCon.show();
					this.setPkScoreLose(endNoti.vattr);
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 5);
				}
			}
			else if (configData.getCopyType() == CopyDefine.COPY_TYPE_PIRATE)
			{
				// Only a pirate win fills the gang award panel. A loss shows just the tweener
				// step.
				if (win > 0)
				{
					setGangWin(endNoti.vattr);
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 4);
				}
				else
				{
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 5);
				}
			}
			else if (configData.getCopyType() == CopyDefine.COPY_TYPE_TEAM_PK)
			{
				// Team PK uses tweener steps 2 and 3 instead of 4 and 5. `sucess` is the same
				// value as `win`.
				if (endNoti.sucess > 0)
				{
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 2);
				}
				else
				{
					UITweenerWrapperManager.instance.playTweenerQueue("PvPResultPF", 3);
				}
				//处理武魂榜
				if (win > 0)
				{
					var proxy = ApplicationFacade.getInstance().RetrieveProxy("PKMATCH_PROXY") as PkMatchProxy;
					// The target rank is capped at the old rank so the shown rank never gets
					// larger. Example: old 50 and target 60 show 50 and 50; old 50 and target 40
					// show 50 and 40.
					var curRank = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.TARGET_PK_MATCH_RANK);
					var oldRank = GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.OLD_PK_MATCH_RANK);
					if (curRank > oldRank)
					{
						curRank = oldRank;
					}
					this.m_rankTxt.m_content.text = LanguageConfig.instance.getCommonString(309, oldRank, curRank);
					this.m_rankTxt.show();
				}
				else
				{
					this.m_rankTxt.hide();
				}
				List<AttrKeyValue> awardList = endNoti.vattr;
				int amount = 0;
				int type = 0;
				int index = 0;
				// Zero-value items and keys that fail `isNumRange` are skipped without using a
				// slot. The loop stops when the win list is full. Each accepted award writes the
				// same text and sprite at the same index in both lists.
				foreach (var item in awardList)
				{
					if (item.value == 0)
					{
						continue;
					}
					if (index >= m_battleAwardSkillTxt.Count)
					{
						break;
					}
					var view = this.m_battleAwardSkillTxt[index];
					var lossView = m_loseAwardSkillTxt[index];
					if (!ItemConfigData.isNumRange(item.key))
					{
						continue;
					}
					amount = item.value;
					type = item.key;
					var keyHtm = ConfigDataManagerCenter.getKeyHtmName(type);
					view.m_content.text = keyHtm + "x" + amount;
					// The sprite name is "attr" followed by the key. For example, key 3 gives
					// "attr3".
					view.m_SP.spriteName = "attr" + type;
					lossView.m_content.text = keyHtm + "x" + amount;
					lossView.m_SP.spriteName = "attr" + type;
					view.show();
					lossView.show();
					++index;
				}
			}
		}


	}
}
