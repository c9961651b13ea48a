/*
 * Runs a shell game in which a flower grows under one of several hats, the hats drop over the
 * slots and then swap places over a number of rounds, and the player taps the hat they think hides
 * the flower. Hat count, round count, timing and how many hats move per round come from a hat
 * config row picked by the current win-set count. Control passes through chained Invoke calls:
 * startGame, hatsDropAnimation, flowerHatDropAnimation, then replaceHats once per round. Update
 * waits for the rounds to run out and the hats to settle, then starts the countdown that
 * onHatClick or a timeout ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
	public class HatNewMediator : BaseGameMediator
	{
		private const int DEPTH_BACKGROUND = 1;
		private const int DEPTH_HAT_UP = 3;
		private const int DEPTH_HAT_NORMAL = 4;
		private const int DEPTH_HAT_DOWN = 5;
		private const int DEPTH_FLOWER = 2;
		private const int DEPTH_HIDE = 0;
		
		private const float HAT_HIDE_Z = -100f;
		private const float HAT_SHOW_FRONT_Z = 0f;
		private const float HAT_SHOW_BACK_Z = 1.5f;
		private const float HAT_SHOW_Z = 2F;
		
		private const float FLOWER_HIDE_Z = -100f;
		private const float FLOWER_SHOW_Z = 1f;
		
		private const int TOTAL_LOOP_TIMES = 5;
		
		private const float START_TO_HAT_DROP_TIME = 1.3F;
		private const float HAT_DROP_ANIMATION_TIME = 3F;
		private const float RESTART_TIME = 4F;
		private const float TIME_FROM_WRONG2RIGHT = 0.8F;
		private const float TIME_FROM_RIGHT2END = 1F;
		
		private int xPadding = 180;
		private int loopTimes = TOTAL_LOOP_TIMES;
		private int flowerPos;
		
		private float[] xPoses;
		private int[] randAry = {0, 1, 2, 3};
		private float showWorldYPos;
		private int   showUiYPos;
		
		private float xDistance;
		
		public Hat sampleHat;
		/// <summary>
		/// Indexed by slot, not by hat: replaceHats rewrites entries so that hats[i] is the hat
		/// assigned to slot i, and hasFlower travels with the hat object.
		/// </summary>
		private Hat[] hats;
		private int hatsNum;
		private float countTime = 10.0f;
		
		private bool isStart;
		private bool isStop;
		
		private int width;
		private int height;
		private float moveWorldHeight;
		private float hatUiStartY;
		private float hatWorldStartY;
		
		private bool isCountStart;
		private bool isLoopFirst;
		
		/// <summary>
		/// Configured round count; loopTimes counts the rounds left, and m_loopTimes minus
		/// loopTimes is the index of the current round.
		/// </summary>
		private int m_loopTimes;
		
		private float playBaseTime;
		private float playIncTime;
		public string audioId_win = string.Empty;
		public string audioId_lose = string.Empty;
		public string audioId_flowerGrowUp = string.Empty;
		public string audioId_hatMove = string.Empty;
		
		/// <summary>
		/// Each entry is one round, with moves separated by commas and each move written as
		/// from|to|updown using 1-based slots. For example, "1|2|0,2|1|1" sends the hat in slot 0
		/// to slot 1 with flag 0 and the hat in slot 1 to slot 0 with flag 1, so in that swap the
		/// two hats take opposite arcs.
		/// </summary>
		private string[] hat3Move2Ary = {
			"1|2|0,2|1|1", 
			"1|3|0,3|1|1", 
			"2|3|0,3|2|1"
		};
		private string[] hat3Move3Ary = {
			"1|2|0,2|3|0,3|1|1", 
			"1|3|0,2|1|1,3|2|1"
		};
		
		
		private string[] hat4Move2Ary = {
			"1|2|0,2|1|1", 
			"1|3|0,3|1|1",
			"1|4|0,4|1|1",
			"2|3|0,3|2|1",
			"2|4|0,4|2|1",
			"3|4|0,4|3|1"
		};
		
		
		
		private string[] hat4Move3Ary = {
			"1|2|0,2|3|0,3|1|1",
			"1|3|0,2|1|1,3|2|1",
			"1|3|0,3|4|0,4|1|1",
			"1|4|0,3|1|1,4|3|1",
			"2|3|0,3|4|0,4|2|1"
		};
		
		private string[] hat4Move4Ary = {
			"1|2|0,2|1|1,3|4|0,4|3|1",
			"1|2|1,2|1|0,3|4|0,4|3|1",
			"1|3|0,3|1|1,2|4|0,4|2|1",
			"1|4|0,4|1|1,2|3|0,3|2|1"
		};
		
		public UIEffectHookWrapper flowerOpenAnimator;
		
		public UIEffectHookWrapper flowerGrowAnimator;
		
		public GameObject tmpObj;
		
		/// <summary>
		/// Key is a round limit and value is how many hats move in rounds below that limit;
		/// randHatsPosition reads it.
		/// </summary>
		private Dictionary<int, int> moveTimesHatsMap;
		
		private bool isFlowerOpenPlay;
		
		void Start ()
		{
		}

		protected override void initBaseInner()
		{
			base.initBaseInner ();
			int gameId = AppCC.instance.campusApplicationcontroller ().getGameId ();
			CampusGameTempleteConfigData gameTemplate = ((CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(
				ConfigDataType.ConfigDataTemplateTable, 
				gameId)); 
			// The hat row id is offset by the win-set count; for example, base id 100, increment
			// 10 and two won sets give row 120.
			int gameIdInc = m_winSetCount * gameTemplate.getGameIdInc ();
			GameHatConfigData hatConfigData = ConfigDataManagerCenter.getInstance().getData(
				ConfigDataType.ConfigDataHatGameTable, 
				gameTemplate.getGameId () + gameIdInc) as GameHatConfigData;
			// When no row exists for that offset, the win-set count is reset to 0 and the base row
			// is used.
			if (hatConfigData == null)
			{
				m_winSetCount = 0;
				gameIdInc = m_winSetCount * gameTemplate.getGameIdInc ();
				hatConfigData = ConfigDataManagerCenter.getInstance().getData(
					ConfigDataType.ConfigDataHatGameTable, 
					gameTemplate.getGameId () + gameIdInc) as GameHatConfigData;
			}
		
			moveTimesHatsMap = hatConfigData.getMoveTimesHats ();
			hatsNum = hatConfigData.getHatsNum ();
			m_loopTimes = hatConfigData.getMoveTimes ();
			int baseTime = hatConfigData.getPlayBaseTime ();
			int incTime = hatConfigData.getPlayIncTime ();
			// Config times are in milliseconds; 1500 becomes 1.5 s.
			this.playBaseTime = baseTime / 1000f;
			this.playIncTime = incTime / 1000f;
			
			// 初始化基本信息
			sampleHat.GetComponent<UISpriteWrapper> ().scaleX = 0.7f;
			sampleHat.GetComponent<UISpriteWrapper> ().scaleY = 0.7f;
			
			this.randAry = new int[hatsNum];
			
			this.xPoses = new float[hatsNum];
			
			this.width = GameCommonInfo.DEFAULT_GAME_WINDOW_WIDTH;
			this.height = GameCommonInfo.DEFAULT_GAME_WINDOW_HEIGHT;
			
			int xDev = hatsNum + 1;
			// Both operands are int, so the spacing is truncated before it is stored, e.g. 1000 /
			// 3 = 333.
			this.xDistance = width / xDev;
			
			this.showUiYPos = 0;
			this.showWorldYPos = ui2WorldPos (new Vector3 (0, showUiYPos, 0), tmpObj).y;
			this.moveWorldHeight = ui2WorldPos (new Vector3 (0, 100, 0), tmpObj).y;
			this.hatUiStartY = 500f;
			this.hatWorldStartY = this.ui2WorldPos (new Vector3 (0, this.hatUiStartY, 0), tmpObj).y;
			
			int halfWidth = (int)width / 2;
			
			for (int i = 0; i < hatsNum; i++)
			{
				// Slots are centred on x = 0; for a 1000-wide window and 4 hats, the spacing is
				// 200 and the slots sit at -300, -100, 100 and 300.
				xPoses [i] = (xDistance * (i + 1)) - halfWidth;
				randAry [i] = i;
			}
			
			// Hats from a previous init are destroyed and their click handlers cleared, so the
			// array always matches the current hatsNum.
			if (hats != null)
			{
				for (int i = 0; i < hats.Length; i ++)
				{
					UIEventListener listener = UIEventListener.Get (hats [i].gameObject);
					listener.onClick = null;
					GameObject.Destroy (hats [i].gameObject);
				}
				
				hats = null;
			}
			
			if (hats == null)
			{
				hats = new Hat[hatsNum];
				
				for (int i = 0; i < hatsNum; i ++)
				{
					// Each clone starts above the play area at its slot with hidden depth;
					// hats[i].pos records the slot index.
					hats [i] = (Hat)UnityEngine.Object.Instantiate (sampleHat);
					hats [i].transform.localPosition = new Vector3 (xPoses [i], hatUiStartY, 0);
					hats [i].pos = i;
					hats [i].name = "hat_" + i;
					hats [i].transform.parent = this.transform;
					hats [i].gameObject.GetComponent<UISpriteWrapper> ().localDepth = DEPTH_HIDE;
					hats [i].GetComponent<UISpriteWrapper> ().scaleX = 0.7f;
					hats [i].GetComponent<UISpriteWrapper> ().scaleY = 0.7f;
					UIEventListener listener = UIEventListener.Get (hats [i].gameObject);
					listener.onClick = this.onHatClick;
				}
			}
			
			hideHats ();
		}

		void Update ()
		{
			if (isStart)
			{
				// Play phase: the countdown starts only after the rounds are used up and every hat
				// has finished its tween.
				bool isComplete = true;
				
				for (int i = 0; i < hatsNum; i ++)
				{
					if (hats [i].isComplete == false)
					{
						isComplete = false;
						break;
					}
				}
				
				if (loopTimes <= 0 && isComplete == true)
				{
					isStop = true;
					isCountStart = true;
					isStart = false;
					
					showDoingState ();
				}
			}
			
			if (isCountStart)
			{
				// Once countTime reaches zero with no tap, the round is scored as a loss and the
				// time-over animation runs.
				countTime -= Time.deltaTime;
				this.doCountTime (countTime);
				if (countTime <= 0)
				{
					isCountStart = false;
					this.m_gameResult = 0;
					this.callPlayTimeOverAnimator ();
					return;
				}
			}
			
			// m_isPlay is a one-shot request, cleared before startGame so that the game starts
			// only once per request.
			if (this.m_isPlay)
			{
				this.m_isPlay = false;
				this.startGame ();
			}
		}

		protected void onHatClick(GameObject go)
		{
			// Taps count only during the countdown; playShowAnswerAnimation clears isCountStart,
			// so only the first accepted tap is scored.
			if (this.isStop && this.isCountStart && canBeOp ())
			{
				Hat hat = go.GetComponent<Hat>();
				if (null != hat)
				{
					if (hat.hasFlower)
					{
						this.m_gameResult = 1;
						playShowAnswerAnimation(hat);
					} else
					{
						this.m_gameResult = 0;
						playShowAnswerAnimation(hat);
					}
					this.tellServerResult(false);
				}
			}
		}

		protected override void playTimeUpAnswerInner()
		{
			// Passing null skips the wrong-hat lift and reveals the flower hat directly.
			this.playShowAnswerAnimation(null);
		}
		
		void endLoop()
		{
			if (this.m_gameResult == 1)
			{
				AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
			} else
			{
				AppCC.instance.audioApplicationController().playUISound(audioId_lose, false, false);
			
			}
			this.isCountStart = false;
			this.endGame();
			
			for (int i = 0; i < hatsNum; i++)
			{
				iTween.FadeTo(hats[i].gameObject, 0, 0.3f);
			} 
		}
		
		void resetFadeHatFlower()
		{
			for (int i = 0; i < hatsNum; i++)
			{
				this.FadeTo(hats [i].gameObject, 1);
			} 
		}

		// ------------------------------------------   游戏开始   ------------------------------------------
		
		void startGame()
		{
			this.initBase();
			resetRandIndexAry();
			// Clears every hasFlower flag and returns the hats above their slots; this must happen
			// before flowerGrowAnimation marks the new flower hat.
			resetHatPosition();
			isCountStart = false;
			// The countdown length is reloaded from m_countSecs for each game.
			this.countTime = m_countSecs;
			isStart = true;
			isStop = false;
			loopTimes = m_loopTimes;
			flowerOpenAnimator.hide ();
			flowerGrowAnimator.hide ();
			showHats ();
			flowerGrowAnimation();
			
			isLoopFirst = true;
			
			// Starts the Invoke chain that drops the hats and then runs the rounds.
			this.Invoke ("hatsDropAnimation", START_TO_HAT_DROP_TIME);
		}
		
		void resetRandIndexAry()
		{
			for (int i = 0; i < hatsNum; i ++)
			{
				randAry [i] = i;
			}
		}
		
		void hatsDropAnimation()
		{
			for (int i = 0; i < hatsNum; i++)
			{
				// Hats without the flower drop first; flowerHatDropAnimation drops the flower hat
				// afterwards, so the flower stays visible until last.
				if (hats [i].hasFlower)
				{
					continue;
				}
				
				hats [i].pos = i;
				var tp = hats [i].GetComponent<TweenPosition> ();
				if (tp != null)
				{
					tp.worldSpace = true;
					// The server random value is treated as hundredths of a second; 37 gives a
					// 0.37 s delay.
					tp.delay = this.getServerRandom () / 100f;
					tp.from = this.ui2WorldPos (new Vector3 (xPoses [i], hatUiStartY, hats [i].transform.localPosition.z), tmpObj);
					tp.to = this.ui2WorldPos (new Vector3 (xPoses [i], this.showUiYPos, hats [i].transform.localPosition.z), tmpObj);
					tp.ResetToBeginning ();
					tp.PlayForward ();
				}
			}
			
			// 3 / 15 = 0.2 s after the other hats start dropping.
			this.Invoke ("flowerHatDropAnimation", HAT_DROP_ANIMATION_TIME / 15f);
		}
		
		void flowerHatDropAnimation()
		{
			for (int i = 0; i < hatsNum; i++)
			{
				if (!hats [i].hasFlower)
				{
					continue;
				}
				
				hats [i].pos = i;
				var tp = hats [i].GetComponent<TweenPosition> ();
				if (tp != null)
				{
					tp.worldSpace = true;
					tp.delay = this.getServerRandom () / 100f;
					tp.from = this.ui2WorldPos (new Vector3 (xPoses [i], hatUiStartY, hats [i].transform.localPosition.z), tmpObj);
					tp.to = this.ui2WorldPos (new Vector3 (xPoses [i], this.showUiYPos, hats [i].transform.localPosition.z), tmpObj);
					tp.ResetToBeginning ();
					tp.PlayForward ();
				}
			}
			
			this.Invoke ("replaceHats", HAT_DROP_ANIMATION_TIME);
		}
		
		void replaceHats()
		{
			// The grow animation is hidden once the hats cover the flower.
			this.hideFlower ();
			
			
			// Ends the round chain; Update then sees loopTimes at 0 and, after the hats settle,
			// starts the countdown.
			if (loopTimes <= 0)
			{
				return;
			}
			
			// After the first round, this re-polls every 0.01 s until every hat has finished its
			// previous move.
			if (!isLoopFirst && !this.checkAllHatsComplete ())
			{
				this.Invoke("replaceHats", 0.01f);
				return;
			}
			AppCC.instance.audioApplicationController ().playUISound (audioId_hatMove, false, false);
			isLoopFirst = false;

			showHats ();
			
			List<HatMoveRule> hatPosAryTemp = randHatsPosition ();
			
			// A random 0 or 1 decides which move flag gets the upward arc in this round.
			int updown = this.getServerRandom () % 2;
			
			// Rounds get shorter as loopTimes falls when the increment is positive; base 1 s,
			// increment 0.2 s and 5 rounds left give 2 s, and the last round gives 1.2 s.
			float moveTimeSecs = playBaseTime + loopTimes * playIncTime;
			// Moves read the hats from this snapshot; without it, a swap would find the hat it had
			// just written and move the same hat twice.
			Hat[] hatAry = copyHats ();
			foreach(HatMoveRule hatRule in hatPosAryTemp)
			{
				
				int fromIndex = hatRule.fromIndex;
				int toIndex = hatRule.toIndex;
				int speed = hatRule.updown;
				
				
				int moveLen =  Mathf.Abs (fromIndex - toIndex);
				
				float worldHeight = moveWorldHeight;
				
				int longerMove = Mathf.Abs (fromIndex - toIndex);
				
				// Each move scales from the round time by distance; example 2 s, 4 hats, distance 1: 1 +
				// 0.25 = 1.25 s.
				float hatMoveSecs = moveTimeSecs / 2f + longerMove * moveTimeSecs / hatsNum / 2f;
				
				hats[toIndex] = hatAry[fromIndex];
				
				// Up arcs use depth 3 and down arcs use depth 5, so two hats that cross are
				// layered differently.
				if (speed == updown)
				{
					tweenUpMove(worldHeight, this.xPoses [toIndex], hatAry[fromIndex], hatMoveSecs, toIndex);
				} else
				{
					tweenDownMove(worldHeight, this.xPoses [toIndex], hatAry[fromIndex], hatMoveSecs, toIndex);
				}
				
			}
			
				string hatPosText = string.Empty;
				for (int i = 0; i < hatsNum; i++)
				{
					hatPosText += hats[i].name + ":" + hats[i].transform.localPosition.z + "\t";
				} 
			
			loopTimes--;
			// Schedules the next round after this round's duration plus one frame.
			this.Invoke("replaceHats", moveTimeSecs + Time.deltaTime);
		}


		private Hat[] copyHats()
		{
			Hat[] tmp = new Hat[hatsNum];
			for (int i = 0; i < hatsNum; i ++)
			{
				tmp[i] = hats[i];
			}
			return tmp;
		}

		private List<HatMoveRule> randHatsPosition()
		{
			// For example, with 5 rounds configured and 3 left, loopIndex is 2.
			int loopIndex = m_loopTimes - loopTimes;
			int beginNum = 0;
			int moveHatCount = 0;
			// Walks the map in enumeration order and takes the first value whose key - 1 is at
			// least loopIndex. With {2:2, 5:3}, rounds 0 and 1 move 2 hats and rounds 2 to 4 move
			// 3. Past every key, the last value seen is used.
			foreach(KeyValuePair<int, int> item in moveTimesHatsMap)
			{
				beginNum = item.Value;
				if (loopIndex <= item.Key - 1)
				{
					moveHatCount = item.Value;
					break;
				}
			}
			moveHatCount = (moveHatCount == 0) ? beginNum : moveHatCount;
			string[] hatMoveAry = null;
			// Keys such as "4_3" select the table for hat count and moving-hat count; any other
			// pair falls back to the 3-hat, 2-move table.
			switch (hatsNum + "_" + moveHatCount)
			{
				case "3_2":
				hatMoveAry = hat3Move2Ary;
				break;
				case "3_3":
				hatMoveAry = hat3Move3Ary;
				break;
				
				case "4_2":
				hatMoveAry = hat4Move2Ary;
				break;
				case "4_3":
				hatMoveAry = hat4Move3Ary;
				break;
				case "4_4":
				hatMoveAry = hat4Move4Ary;
				break;
				default:
				hatMoveAry = hat3Move2Ary;
				break;
			}
			int hatMoveAryIndex = getServerRandom () % hatMoveAry.Length;
			string hatMoveStr = hatMoveAry [hatMoveAryIndex];
			string[] moveStrAry = hatMoveStr.Split (',');
			List<HatMoveRule> hatRuleList = new List<HatMoveRule> ();
			foreach(string moveStr in moveStrAry)
			{
				string[] splitStrAry = moveStr.Split ('|');
				HatMoveRule rule = new HatMoveRule ();
				// Strings use 1-based slots, so 1 is subtracted to get array indices.
				rule.fromIndex = int.Parse (splitStrAry [0]) - 1;
				rule.toIndex = int.Parse (splitStrAry [1]) - 1;
				rule.updown = int.Parse (splitStrAry [2]);
				hatRuleList.Add (rule);
			}
			return hatRuleList;
		}
		
		void resetHatPosition()
		{
			for (int i = 0; i < hatsNum; i ++)
			{
				hats [i].hasFlower = false;
				hats [i].transform.localPosition = new Vector3 (xPoses [i], hatUiStartY, 0);
			}
		}
		
		private void hideFlower()
		{
			this.flowerGrowAnimator.hide ();
		}
		
		void playFlowerOpenAnimation()
		{
			isFlowerOpenPlay = true;
			this.flowerOpenAnimator.localDepth = DEPTH_FLOWER;
			this.playAndStopAnimator (flowerOpenAnimator, "01", 0f);
		}

		private void hideHats()
		{
			for (int i = 0; i < hatsNum; i++)
			{
				hats[i].gameObject.GetComponent<UISpriteWrapper> ().localDepth = DEPTH_HIDE;
			} 
		}


		private void showHats()
		{
			for (int i = 0; i < hatsNum; i++)
			{
				hats[i].gameObject.GetComponent<UISpriteWrapper>().localDepth = DEPTH_HAT_NORMAL;
				FadeTo (hats [i].gameObject, 1);
			} 
		}


		
		void printPosition()
		{
			for (int i = 0; i < hatsNum; i ++)
			{
				if (DebugInfo.DEBUG)
				{
					DebugInfo.Log (i + "\t" + hats [i].transform.position.x + "\t" + hats [i].transform.position.y + "\t" + hats [i].transform.position.z);
				}
			}
		}
		
		void flowerGrowAnimation()
		{
			AppCC.instance.audioApplicationController ().playUISound (audioId_flowerGrowUp, false, false);
			int serverValue = this.getServerRandom ();
			this.flowerGrowAnimator.localDepth = DEPTH_FLOWER;
			// For example, server value 7 with 4 hats puts the flower in slot 3.
			flowerPos = serverValue % hatsNum;
			hats [flowerPos].hasFlower = true;
			// The flower sits 50 UI units below the hats' resting height.
			this.flowerGrowAnimator.transform.localPosition = new Vector3 (xPoses [flowerPos], this.showUiYPos - 50, this.flowerGrowAnimator.transform.localPosition.z);
			this.playAndStopAnimator (flowerGrowAnimator, "01", 0f);
		}
				
		void playShowAnswerAnimation(Hat hat)
		{
			isCountStart = false;
			Vector3[] paths = new Vector3[2];
			// A wrong tap first lifts the chosen hat back to the start height, then reveals the
			// flower hat after 0.8 s.
			if (hat != null && hat.hasFlower == false)
			{
				AppCC.instance.audioApplicationController ().playUISound (audioId_hatMove, false, false);
				paths [0] = new Vector3 (hat.transform.position.x, hat.transform.position.y, 0);
				paths [1] = new Vector3 (hat.transform.position.x, hatWorldStartY, 0);
				hat.speed = 1f;
				hat.paths = paths;
				hat.tweenBaseMove ();
				this.Invoke ("playAnswerHatAnimation", TIME_FROM_WRONG2RIGHT);
			} else
			{
				this.playAnswerHatAnimation ();
			}
			
		}
		
		void playAnswerHatAnimation()
		{
			Vector3[] paths = new Vector3[2];
			for (int i = 0; i < hatsNum; i ++)
			{
				
				// Lifts only the first hat with the flower and opens the flower at that hat's
				// position; the game ends 1 s later whether or not a flower hat was found.
				if (hats [i].hasFlower == true)
				{
					AppCC.instance.audioApplicationController ().playUISound (audioId_hatMove, false, false);
					paths [0] = hats [i].transform.position;
					paths [1] = new Vector3 (hats [i].transform.position.x, hatWorldStartY, hats [i].transform.position.z);
					hats [i].speed = 0.5f;
					hats [i].paths = paths;
					hats [i].tweenBaseMove ();
					flowerOpenAnimator.transform.position = hats [i].transform.position;
					this.flowerOpenAnimator.localDepth = DEPTH_FLOWER;
					playFlowerOpenAnimation (); 
					break;
				}
			}
			this.Invoke ("endLoop", TIME_FROM_RIGHT2END);
		}
		
		public void tweenDownMove(float worldHeight, float toUiX, Hat hat, float invokeTime, int pos)
		{
			hat.GetComponent<UISpriteWrapper> ().localDepth = DEPTH_HAT_DOWN;
			
			Vector3 from = hat.transform.position;
			
			Vector3 to = this.ui2WorldPos (new Vector3 (toUiX, showUiYPos, hat.transform.localPosition.z), tmpObj);
			
			hat.ParaDownMoveTo(from, to, worldHeight, invokeTime);
			hat.pos = pos;
		}
		
		public void tweenUpMove(float worldHeight, float toUiX, Hat hat, float invokeTime, int pos)
		{
			hat.GetComponent<UISpriteWrapper> ().localDepth = DEPTH_HAT_UP;
			
			Vector3 from = hat.transform.position;
			
			Vector3 to = this.ui2WorldPos (new Vector3 (toUiX, showUiYPos, hat.transform.localPosition.z), tmpObj);
			
			hat.ParaUpMoveTo(from, to, worldHeight, invokeTime);
			
			hat.pos = pos;
			
		}

		private bool checkAllHatsComplete()
		{
			for (int i = 0; i < hatsNum; i++)
			{
				if (!hats[i].isComplete)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Swaps two entries of keyAry in place. The offset is forced to at least 1, so the two
		/// indices always differ; for example, with 4 entries, from 2 and offset 0 (becoming 1),
		/// slots 2 and 3 swap.
		/// </summary>
		private int[] randHatsPosition(int[] keyAry)
		{
			int hatNum = keyAry.Length;
			int serverValue = getServerRandom ();
			int from = serverValue % hatNum;
			serverValue = getServerRandom () % hatNum;
			serverValue = (serverValue == 0) ? 1 : serverValue;
			int to = (from + serverValue) % hatNum;
			int temp = keyAry [from];
			keyAry [from] = keyAry [to];
			keyAry [to] = temp;
			return keyAry;
		}
	}
}
