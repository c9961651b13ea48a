/*
 * Runs a digit-guessing round: a random answer of m_numSize distinct digits is drawn, six
 * candidate strings built from it are shown on the toggle buttons, and the answer's digits flash
 * in shuffled order in one slot while a countdown runs. startGame calls randAnswer,
 * randOptionAnswer and then playShowBtnAnswerAnimation, which only at its end sets m_bRun, adds
 * listeners and starts the flashing. Update counts down only while m_bRun is true. A click or the
 * timeout clears m_bRun and the listeners, and showAnswerLight then reveals the answer and the
 * right or wrong sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/**
 * 猜数字
 */
namespace CyviDor
{
	//游戏UIMediator
	public class GuessNumberMediator : BaseGameMediator,IUIToggleButtonWrapperEventListener
	{
		//音频参数
		public string audioId_move = string.Empty;
		public string audioId_btn = string.Empty;
		public string audioId_win = string.Empty;
		public string audioId_lose = string.Empty;
		public string audioId_click = string.Empty;
		public string audioId_showAnswer = string.Empty;
		
		public UISpriteWrapper[] m_guessNumberAry;
		public UIToggleButtonWrapper[] m_btnAry;
		private int[] m_pos3 = new int[] { -217, -98, 19 };
		private int[] m_pos4 = new int[] { -302, -170, -32, 103 };
		private int[] m_pos5 = new int[] { -338, -217, -98, 19, 140 };
		protected float m_nSceneWidth;
		
		private float m_shineTime;
		private int m_numSize;
		private int m_sameNum;
		private float countTime;
		private List<int> numAry;
		private string m_answerNum;
		/// <summary>
		/// m_showNumAry keeps answer order and is also the first entry of m_optionAnswer;
		/// m_showNumAry2Exo holds the same digits shuffled for the flashing slot.
		/// </summary>
		private int[] m_showNumAry;
		private int[] m_showNumAry2Exo;
		private List<int[]> m_optionAnswer;
		/// <summary>
		/// Counts flashed digits; taken modulo m_numSize it indexes m_showNumAry2Exo.
		/// </summary>
		private int m_showNum;
		public UISpriteWrapper m_result;
		private bool m_bRun;
		private Vector3 m_resultRightPos = new Vector3(-100f, 12f, 0);
		private Vector3 m_resultWrongPos = new Vector3(-107f, 11f, 0);
		// Use this for initialization
		void Start()
		{
			
		}
		
		protected override void initBaseInner()
		{
			m_bRun = false;
			
			// The config key is the template game id plus m_winSetCount times its increment, e.g.
			// base + 3 after three won sets with increment 1; a missing entry restarts from
			// m_winSetCount 0.
			CampusGameTempleteConfigData tempConfig = ConfigDataManagerCenter.getInstance().getData(94, m_gameId) as CampusGameTempleteConfigData;
			int id = m_winSetCount * tempConfig.getGameIdInc();
			GuessNumConfigData config = ConfigDataManagerCenter.getInstance().getData(122, tempConfig.getGameId() + id) as GuessNumConfigData;
			if(config == null)
			{
				m_winSetCount = 0;
				 id = m_winSetCount * tempConfig.getGameIdInc();
				config = ConfigDataManagerCenter.getInstance().getData(122, tempConfig.getGameId() + id) as GuessNumConfigData;
			}
			m_shineTime = config.getChangeTime();
			m_numSize = config.getNumSize();
			m_sameNum = config.getSameNum();
			initPanel();
			m_optionAnswer = new List<int[]>();
			m_showNum = 0;
			autoScaleBack();
			//关闭按钮的可操作性
			for (int i = 0; i < m_btnAry.Length; i++)
			{
				// Collisions come back only in addEvents, after every button has been filled.
				m_btnAry[i].isCollideEnabled = false;
			}
		}
		
		protected override void prepare4NewSetInner()
		{
			m_bRun = false;
		}
		
		protected override void callPlayTimeOverAnimator()
		{
			removeEvents();
			base.callPlayTimeOverAnimator();
		}
		
		// Update is called once per frame
		void Update()
		{
			if (!m_bRun)
			{
				return;
			}
			countTime -= Time.deltaTime;
			doCountTime(countTime);
			if (countTime <= 0)
			{
				// Clearing m_bRun also ends loopShowNum at its next wake-up.
				m_bRun = false;
				m_gameResult = 0;
				callPlayTimeOverAnimator();
				return;
			}
		}
		
		protected override void playTimeUpAnswerInner()
		{
			base.playTimeUpAnswerInner();
			showAnswerBtn();
			StartCoroutine(showAnswerLight());
		}
		
		
		/// <summary>
		/// numAry must be refilled before randAnswer draws from it, and randOptionAnswer builds on
		/// the m_showNumAry that randAnswer fills.
		/// </summary>
		private void startGame()
		{
			initBase();
			m_gameResult = 0;
			countTime = m_countSecs;
			m_optionAnswer.Clear();
			resetNumAry();
			initPanel();
			randAnswer();
			randOptionAnswer();
			StartCoroutine(playShowBtnAnswerAnimation());
		}
		
		private void hideGuessNum()
		{
			for (int i = 0; i < m_guessNumberAry.Length; i++)
			{
				if (m_guessNumberAry[i] != null)
				{
					m_guessNumberAry[i].gameObject.SetActive(false);
				}
			}
		}
		
		private void initPanel()
		{
			hideGuessNum();
			hideShowNum();
			m_result.hide();
		}
		
		private void hideShowNum()
		{
			for (int i = 0; i < m_btnAry.Length; i++)
			{
				m_btnAry[i].label.setText(string.Empty);
				m_btnAry[i].isSelected = false;
				m_btnAry[i].isVisualEnabled = true;
			}
		}
		
		private void randAnswer()
		{
			m_answerNum = string.Empty;
			m_showNumAry = new int[m_numSize];
			m_showNumAry2Exo = new int[m_numSize];
			for (int i = 0; i < m_numSize; i++)
			{
				int count = numAry.Count;
				// Draws without replacement: with numAry holding 0–9 and a random value of 13,
				// index 3 picks digit 3, which is then removed so no digit repeats.
				int index = getServerRandom()%count;
				m_answerNum += numAry[index];
				m_showNumAry[i] = numAry[index];
				m_showNumAry2Exo[i] = numAry[index];
				numAry.Remove(numAry[index]);
			}
			m_showNumAry2Exo = shuffleAry(m_showNumAry2Exo);
		}
		
		private int[][] shuffleOptionAnswer()
		{
			int[][] shuffled = m_optionAnswer.ToArray();
			int count = shuffled.Length;
			for (int i = 0; i < count; i++)
			{
				int[] tmp = shuffled[i];
				int index =getServerRandom()%(count - 1);
				index =(i +index)%count;
				shuffled[i] = shuffled[index];
				shuffled[index] = tmp;
			}
			return shuffled;
		}
		
		/// <summary>
		/// Builds six options: the answer, m_sameNum near misses, and 6 − m_sameNum − 1 arrays of
		/// digits absent from the answer, e.g. 1 + 2 + 3 for m_sameNum 2. The near misses share one
		/// pool of absent digits, so m_sameNum must not exceed 10 − m_numSize, and each fully
		/// different option needs m_numSize absent digits.
		/// </summary>
		private void randOptionAnswer()
		{
			m_optionAnswer.Add(m_showNumAry);
			logAnswerNum(m_showNumAry);
			List<int> ls = getAllNoAnswerNumList();
			for (int i = 0; i < m_sameNum; i++)
			{
				int[] tmp = (int[])m_showNumAry.Clone();
				int index = getServerRandom()%m_showNumAry.Length;
				int indexAry = getServerRandom()% ls.Count;
				// One random position takes an absent digit, which is removed from the pool so the
				// near misses differ in their new digit; none can equal the answer.
				tmp[index] = ls[indexAry];
				ls.Remove(ls[indexAry]);
				tmp = shuffleAry(tmp);
				m_optionAnswer.Add(tmp);
				logAnswerNum(tmp);
			}
			
			int less = 6 - m_sameNum - 1;
			ls = getAllNoAnswerNumList();
			for (int i = 0; i < less; i++)
			{
				// The pool is refilled per option, so digits repeat across these options but not
				// within one.
				ls = getAllNoAnswerNumList();
				int[] tmp = (int[])m_showNumAry.Clone();
				for (int j = 0; j < m_numSize; j++)
				{
					int indexAry = getServerRandom()% ls.Count;
					tmp[j] = ls[indexAry];
					ls.Remove(ls[indexAry]);
				}
				tmp = shuffleAry(tmp);
				m_optionAnswer.Add(tmp);
				logAnswerNum(tmp);
			}
		}
		
		
		private void logAnswerNum(int[] tmp)
		{
		}
		
		/// <summary>
		/// With answer 3,7,1 this returns 0,2,4,5,6,8,9.
		/// </summary>
		private List<int> getAllNoAnswerNumList()
		{
			List<int> ls = new List<int>();
			for (int i = 0; i < 10; i++)
			{
				bool bHas = false;
				for (int j = 0; j < m_showNumAry.Length; j++)
				{
					if (i == m_showNumAry[j])
					{
						bHas = true;
						break;
					}
				}
				if (!bHas)
				{
					ls.Add(i);
				}
			}
			return ls;
		}
		
		private List<int> getOneNoAnswerNumList()
		{
			int index = getServerRandom()% m_showNumAry.Length;
			List<int> ls = new List<int>();
			for (int i = 0; i < 10; i++)
			{
				if (i == m_showNumAry[index])
				{
					continue;
				}
				ls.Add(i);
			}
			return ls;
		}
		
		/// <summary>
		/// Shuffles in place and returns the same array: with random value r, position i swaps with
		/// (i + r % (count − 1)) % count. With count 4, i 3 and r 5, the offset is 2 and element 3
		/// swaps with element 1.
		/// </summary>
		private int[] shuffleAry(int[] ary)
		{
			int count = ary.Length;
			for (int i = 0; i < count; i++)
			{
				int index = getServerRandom()%(count- 1);
				index =(i +index)%count;
				int tmp = ary[i];
				ary[i] = ary[index];
				ary[index] = tmp;
			}
			return ary;
		}
		
		private void playShowNumAnimation()
		{
			 m_guessNumberAry[2].gameObject.SetActive(true);
			 Vector3 pos = m_guessNumberAry[2].gameObject.transform.localPosition;
			m_guessNumberAry[2].gameObject.transform.localPosition = new Vector3(m_pos3[1], pos.y, pos.z);
			StartCoroutine(loopShowNum());
		}
		
		/// <summary>
		/// Loops only while m_bRun is true, so it has to start after playShowBtnAnswerAnimation
		/// sets it.
		/// </summary>
		private IEnumerator loopShowNum()
		{
			while (m_bRun)
			{
				AppCC.instance.audioApplicationController().playUISound(audioId_move, SoundTrack.PlayStyle.Common, false, false);
				int index = m_showNum % m_numSize;
				m_guessNumberAry[2].spriteName = string.Format("number{0}", m_showNumAry2Exo[index]);
				yield return new WaitForSeconds(m_shineTime);
				m_showNum++;
				// After each full pass, e.g. every fourth step for four digits, the display order
				// is reshuffled.
				if(m_showNum%m_numSize == 0)
				{
					m_showNumAry2Exo = shuffleAry(m_showNumAry2Exo);
				}
			}
		}
		
		private void resetNumAry()
		{
			numAry = new List<int>();
			for (int i = 0; i < 10; i++)
			{
				numAry.Add(i);
			}
		}
		
		/// <summary>
		/// Buttons flip one by one 0.3 s apart, each with one shuffled option, so m_btnAry must not
		/// outnumber the six options. The countdown, clicks and flashing start only after the last
		/// flip has started.
		/// </summary>
		private IEnumerator playShowBtnAnswerAnimation()
		{
			int[][] m_ary = shuffleOptionAnswer();
			int length = m_btnAry.Length;
			for (int i = 0; i < m_btnAry.Length; i++)
			{
				m_btnAry[i].isCollideEnabled = false;
				int aryLength = m_ary[i].Length;
				string num = string.Empty;
				for (int j = 0; j < aryLength; j++)
				{
					num += m_ary[i][j];
				}
				StartCoroutine(playBtnWithAnswer(m_btnAry[i], num));
				yield return new WaitForSeconds(0.3f);
			}
			yield return null;
			m_bRun = true;
			showDoingState();
			addEvents();
			playShowNumAnimation();
		}
		
		/// <summary>
		/// Squashes the button's y scale to 0 over 0.2 s, sets the text while it is flat, then
		/// grows it back; the TweenScale is added once and reused.
		/// </summary>
		private IEnumerator playBtnWithAnswer(UIToggleButtonWrapper btn, string num)
		{
			TweenScale ts = btn.GetComponent<TweenScale>();
			if (ts == null)
			{
				ts = btn.gameObject.AddComponent<TweenScale>();
			}
			AppCC.instance.audioApplicationController().playUISound(audioId_btn, false, false);
			ts.ResetToBeginning();
			float playTime = 0.2f;
			btn.label.hide();
			ts.duration = playTime;
			ts.from = new Vector3(1f, 1, 1);
			ts.to = new Vector3(1f, 0, 1);
			ts.style = UITweener.Style.Once;
			ts.PlayForward();
			yield return new WaitForSeconds(playTime);
			ts.ResetToBeginning();
			btn.label.show();
			btn.label.text = num;
			ts.duration = playTime;
			ts.from = new Vector3(1f, 0, 1);
			ts.to = new Vector3(1f, 1, 1);
			ts.style = UITweener.Style.Once;
			ts.PlayForward();
			yield return new WaitForSeconds(playTime);
		}
		
		private IEnumerator playBtnWithNoAnswer(UIToggleButtonWrapper btn)
		{
			TweenScale ts = btn.GetComponent<TweenScale>();
			if (ts == null)
			{
				ts = btn.gameObject.AddComponent<TweenScale>();
			}
			ts.duration = 0.2f;
			ts.from = new Vector3(1f, 1, 1);
			ts.to = new Vector3(1f, 0, 1);
			ts.style = UITweener.Style.Once;
			ts.PlayForward();
			yield return new WaitForSeconds(0.2f);
			btn.label.text = string.Empty;
			ts.duration = 0.2f;
			ts.from = new Vector3(1f, 0, 1);
			ts.to = new Vector3(1f, 1, 1);
			ts.PlayForward();
			yield return new WaitForSeconds(0.2f);
		}
		
		protected override void endGameInner()
		{
			m_bRun = false;
		}
		
		protected override void setPlayStatInner()
		{
			if (m_isPlay)
			{
				startGame();
			}
			else
			{
				endGame();
			}
		}
		
		private void addEvents()
		{
			int length = m_btnAry.Length;
			for (int i =0; i < length; i++)
			{
				m_btnAry[i].isCollideEnabled = true;
				m_btnAry[i].addListener(this);
			}
		}
		
		private void removeEvents()
		{
			int length = m_btnAry.Length;
			for (int i = 0; i < length; i++)
			{
				m_btnAry[i].isCollideEnabled = false;
				m_btnAry[i].removeListener(this);
			}
		}
		
		/// <summary>
		/// Only the first click of a running round counts, since m_bRun and the listeners are
		/// cleared inside the loop. The loop still visits every button, so a non-clicked button
		/// holding the answer is selected whether it comes before or after the clicked one.
		/// </summary>
		public void onUIToggleButtonWrapperSelect(UIToggleImageButtonWrapper wrapper, bool selected)
		{
			if(!m_bRun || !canBeOp())
			{
				return;
			}
			AppCC.instance.audioApplicationController().playUISound(audioId_click, false, false);
			int length = m_btnAry.Length;
			for (int i = 0; i < length; i++)
			{
				if (wrapper.Equals(m_btnAry[i]))
				{
					string result = m_btnAry[i].label.text;
					// Equality with the answer string means the same digits in the same order.
					if (result.Equals(m_answerNum))
					{
						m_gameResult = 1;
					}
					else
					{
						m_gameResult = 0;
						m_btnAry[i].isVisualEnabled = false;
					}
					tellServerResult();
					m_bRun = false;
					removeEvents();
					 cacheTempLoopFlag();
					StartCoroutine(showAnswerLight());
				}
				else
				{
					string tmp = m_btnAry[i].label.text;
					if (tmp.Equals(m_answerNum))
					{
						m_btnAry[i].isSelected = true;
					}
				}
			}
		}
		
		private void showAnswerBtn()
		{
			int length = m_btnAry.Length;
			for (int i = 0; i < length; i++)
			{
				string result = m_btnAry[i].label.text;
				if (result.Equals(m_answerNum))
				{
					m_btnAry[i].isSelected = true;
				}
			}
		}
		
		/// <summary>
		/// Flashes the answer twice, 0.5 s on and 0.2 s off, in slots 0 to length − 1 laid out by
		/// getPosAry, so m_guessNumberAry needs at least m_numSize entries. The result sprite is
		/// shown and endGame called only when stillSameLoop() returns true.
		/// </summary>
		private IEnumerator showAnswerLight()
		{
			int length = m_showNumAry.Length;
			length = m_answerNum.Length;
			int times = 2;
			for (int i = 0; i < times; i++)
			{
				AppCC.instance.audioApplicationController().playUISound(audioId_showAnswer, false, false);
				int[] numPos = getPosAry(length);
				for (int j = 0; j < length; j++)
				{
					Vector3 pos = m_guessNumberAry[j].gameObject.transform.localPosition;
					m_guessNumberAry[j].gameObject.transform.localPosition = new Vector3(numPos[j], pos.y, pos.z);
					m_guessNumberAry[j].gameObject.SetActive(true);
					// Each character of m_answerNum is one digit, so '7' shows sprite number7.
					int number = int.Parse(m_answerNum[j].ToString());
					m_guessNumberAry[j].spriteName = string.Format("number{0}", number);
				}
				yield return new WaitForSeconds(0.5f);
				for (int j = 0; j < length; j++)
				{
					m_guessNumberAry[j].gameObject.SetActive(false);
				}
				yield return new WaitForSeconds(0.2f);
			}
			if (m_gameResult == 1)
			{
				m_result.spriteName = "right";
				AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
				m_result.transform.localPosition = m_resultRightPos;
			}
			else
			{
				m_result.spriteName = "wrong";
				AppCC.instance.audioApplicationController().playUISound(audioId_lose, false, false);
				m_result.transform.localPosition = m_resultWrongPos;
			}
			if (stillSameLoop())
			{
				m_result.snap();
				m_result.show();
				yield return new WaitForSeconds(0.5f);
				endGame();
			}
		}
		
		/// <summary>
		/// Lengths other than 3 or 4 fall back to the five-slot layout.
		/// </summary>
		private int[] getPosAry(int length)
		{
			switch (length)
			{
			case 3:
				return m_pos3;
			case 4:
				return m_pos4;
			case 5:
				return m_pos5;
			default:
				return m_pos5;
			}
		}
	}
}
