/*
 * A counting round stacks up to three layers of boxes on a 4x4 diamond grid, flies them in one at
 * a time, lets the player submit a count, then flies them out while broadcasting a running total.
 * initBaseInner precomputes each cell's position per layer, and Update starts startGame when
 * m_isPlay is raised. startGame reloads config, destroys the old boxes and draws new counts and
 * cells, then chains moveShowBox every 0.1 s. When the last box lands, the countdown starts;
 * checkAnswer or the timeout then chains moveOutShowBox, which walks the shared moveIndex back
 * down and finally invokes endGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace CyviDor {
	public class CountBoxMediator : BaseGameMediator
	{
		//和boxtag，gamecontent一致
		private const int BOX_ROW_NUM = 4;
		private const int BOX_COL_NUM = 4;
		
		/// <summary>
		/// Indexed by layer in createBoxes, so it needs at least three templates; element 0's size
		/// sets the grid spacing.
		/// </summary>
		public UISpriteWrapper[] blueBoxes;
		public UISpriteWrapper[] ziBoxes;
		public UISpriteWrapper[] blownBoxes;
		
		private int playTimes = 0;
		private int answer;
		/// <summary>
		/// Chooses the win or lose sound at the end of moveOutShowBox.
		/// </summary>
		private bool isWin;

		/// <summary>
		/// Half a box width, set in initBaseInner; each step along a row or a column shifts a box
		/// this far to the right.
		/// </summary>
		private float xPos;
		private float yPos = 25;
		/// <summary>
		/// Fraction of the box height used as the vertical step between neighbouring cells.
		/// </summary>
		private const float BOX_MOVE_Y_RATE = 0.24460432f;
		/// <summary>
		/// Marks bottom-layer cells already taken with 1; resetPosAry must clear it before each new
		/// round.
		/// </summary>
		private int[,] posIndexAry;
		/// <summary>
		/// Local positions indexed [row, col] for layers 0, 1 and 2; each layer sits half a box
		/// height above the one below.
		/// </summary>
		private Vector3[,] firstPosAry;
		private Vector3[,] secondPosAry;
		private Vector3[,] thirdPosAry;

		private float scale = 1;
		public UISpriteWrapper tmp;
		public string audioId_boxGo = string.Empty;
		
		private const float LAYER_BOX = 3;
		private const float LAYER_HIDDEN = 0;
		private int boxDepth = 3;
		
		/// <summary>
		/// Spawn point for new boxes and the target they tween back to when flown out.
		/// </summary>
		private Vector3 startPos;
		
		/// <summary>
		/// Counts up as boxes fly in and ends equal to showBoxesList.Count; moveOutShowBox then
		/// counts it back down from there.
		/// </summary>
		private int moveIndex = 0;
		/// <summary>
		/// True only while an answer is accepted; clearing it stops both the countdown in Update
		/// and further input in checkAnswer.
		/// </summary>
		private bool isStartCountTime = false;
		private float countSecs;
		/// <summary>
		/// Filled layer 0 first, then layer 1, then layer 2, so flying in builds from the bottom
		/// and flying out in reverse removes the top boxes first.
		/// </summary>
		private List<UISpriteWrapper> showBoxesList;
		private int m_loopTimes;
		private int m_minBoxNum;
		private int m_maxBoxNum;
		private int showCountBoxNum;
		public string audioId_win = string.Empty;
		public string audioId_lose = string.Empty;
		
		private const float TIME_FROM_ANSWER2END = 1f;
		public Transform rightPart;
		public static CountBoxMediator instance = null;
		void Start () 
		{
			instance = this;
			initBase();
		}

		//切换数图形或判断题时要重置下相关配置
		protected void ReloadConfig()
		{
			int entranceId = AppCC.instance.campusApplicationcontroller().getGameId();
			CampusGameTempleteConfigData campusConfigData = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ConfigDataTemplateTable, entranceId);
		            
			// The box config id is the template's base id plus wins times the increment; for
			// example, base 100, increment 2 and three wins look up 106.
			int step = m_winSetCount * campusConfigData.getGameIdInc();
			GameBoxConfigData gameBoxConfigData = ConfigDataManagerCenter.getInstance().getData(99, campusConfigData.getGameId()+step) as GameBoxConfigData;
			
			//超过当前圈配置的游戏时要从0开始
			if(gameBoxConfigData == null)
			{
				m_winSetCount = 0;
				
				step = m_winSetCount * campusConfigData.getGameIdInc();
				gameBoxConfigData = ConfigDataManagerCenter.getInstance().getData(99, campusConfigData.getGameId()+step) as GameBoxConfigData;
			}
			
			m_countSecs = gameBoxConfigData.getCountSecs();
			m_beforeCountTime = m_countSecs;
			// Splits the round time into COUNT_TIME_PIECE_NUM pieces; for example, 30 s and 10
			// pieces give 3.
			m_sendCountSecs = m_countSecs / COUNT_TIME_PIECE_NUM;
			countSecs = m_countSecs;
			// Passes the full time once with the flag true, while Update passes the ticking value
			// with false.
			doCountTime(countSecs, true);
			
		}

		protected override void initBaseInner()
		{
			base.initBaseInner();

			tmp.localDepth = -1;
			// Repeats ReloadConfig's lookup, and also reads the min/max random range from the
			// template.
			int entranceId = AppCC.instance.campusApplicationcontroller().getGameId();
			CampusGameTempleteConfigData campusConfigData = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ConfigDataTemplateTable, entranceId);
			int step = m_winSetCount * campusConfigData.getGameIdInc();
			GameBoxConfigData gameBoxConfigData = ConfigDataManagerCenter.getInstance().getData(99, campusConfigData.getGameId()+step) as GameBoxConfigData;
			
			//超过当前圈配置的游戏时要从0开始
			if(gameBoxConfigData == null)
			{
				m_winSetCount = 0;
				
				step = m_winSetCount * campusConfigData.getGameIdInc();
				gameBoxConfigData = ConfigDataManagerCenter.getInstance().getData(99, campusConfigData.getGameId()+step) as GameBoxConfigData;
			}
			
			m_countSecs = gameBoxConfigData.getCountSecs();
			m_minBoxNum = campusConfigData.getRandomMin();
			m_maxBoxNum = campusConfigData.getRandomMax();
			//计算下格子的各个坐标
			float screenWidth = GameCommonInfo.DEFAULT_GAME_WINDOW_WIDTH;
			float screenHeight = GameCommonInfo.DEFAULT_GAME_WINDOW_HEIGHT;
			// The origin sits left of the screen centre by a fixed offset; the loop subtracts half
			// the screen again, so positions end up relative to the centre.
			float firstPosX = screenWidth / 2 - 142.5f;
			float firstPosY = screenHeight / 2;
			startPos = new Vector3(800, 800, 0);
			
			xPos = blueBoxes[0].width/2 * scale;

			yPos = blueBoxes[0].height* BOX_MOVE_Y_RATE * scale;
			float boxHeight = blueBoxes[0].height * scale;
			firstPosAry = new Vector3[BOX_ROW_NUM,BOX_COL_NUM];
			secondPosAry = new Vector3[BOX_ROW_NUM,BOX_COL_NUM];
			thirdPosAry = new Vector3[BOX_ROW_NUM,BOX_COL_NUM];
			posIndexAry = new int[BOX_ROW_NUM,BOX_COL_NUM]; 

			showBoxesList = new List<UISpriteWrapper>();

			m_countSecs = gameBoxConfigData.getCountSecs();
			m_beforeCountTime = m_countSecs;
			m_sendCountSecs = m_countSecs / COUNT_TIME_PIECE_NUM;
			countSecs = m_countSecs;
			doCountTime(countSecs, true);

			for (int j = 0; j < BOX_ROW_NUM; j++)
			{
				for (int i = 0; i < BOX_COL_NUM; i++)
				{
					// Trace with xPos 50 and yPos 24: cell [1,2] gets x = -142.5 + 150 = 7.5 and y
					// = (1 - 2) * 24 = -24, so rows climb and columns descend, forming a diamond.
					float tmpX = firstPosX + j * xPos + i * xPos  - screenWidth / 2;
					float tmpY = firstPosY + -i * yPos + j * yPos  - screenHeight / 2;
					Vector3 pos0 = new Vector3(tmpX, tmpY,0);
					firstPosAry[j,i] = new Vector3(pos0.x, pos0.y, 0);
					Vector3 pos1 = new Vector3(tmpX, tmpY + boxHeight/2, 0);
					secondPosAry[j,i] = new Vector3(pos1.x, pos1.y, 0);
					Vector3 pos2 = new Vector3(tmpX, tmpY + boxHeight, 0);
					thirdPosAry[j,i] = new Vector3(pos2.x, pos2.y, 0);
				}
			}

			ApplicationFacade.instance.SendNotification("CAMPUS_COUNTBOX_INIT_BTN", m_minBoxNum);
			//横竖屏要适应下缩放比例
			autoScaleBack();
		}

		private void Update()
		{
			if(isStartCountTime)
			{
				// The decrement still runs in the same frame, so doCountTime sees one negative
				// value after the time-over call.
				if (countSecs < 0)
				{
					isStartCountTime = false;
					callPlayTimeOverAnimator();
				}
				countSecs -= Time.deltaTime;
				doCountTime(countSecs, false);
			}

			// One-shot flag that is consumed here, so startGame runs once per request on the main
			// loop.
			if(m_isPlay)
			{
				m_isPlay = false;
				startGame();
			}
			        	
		}
		
		
		//开始计时前要先重置一些变量
		protected override void prepare4NewSetInner()
		{
			isStartCountTime = false;
		}
		
		protected override void playTimeUpAnswerInner()
		{
			// A timeout counts as a loss and starts the fly-out from the current moveIndex.
			isWin = false;
			m_gameResult = 0;
			moveOutShowBox();
		}

		private void startGame()
		{
			//游戏开始时要从配置读取相关参数
			ReloadConfig();
			isStartCountTime = false;
			// The boxes are destroyed before the list is cleared, so the clones from every round
			// don't pile up under this object.
			for(int i = 0; i < showBoxesList.Count; i++)
			{
				UISpriteWrapper box = showBoxesList[i];
				GameObject.Destroy(box.gameObject);
			}
			
			showBoxesList.Clear();
			ApplicationFacade.instance.SendNotification("CAMPUS_COUNTBOX_RESET_BTN");
			ApplicationFacade.instance.SendNotification("CAMPUS_COUNTBOX_UPDATE_BTN_LISTENER", true);
			countSecs = m_countSecs;
			answer = 0;
			moveIndex = 0;
			showCountBoxNum = 0;
			// Must run before randShowBoxes, because randFirstLayerPos reads and writes
			// posIndexAry.
			resetPosAry();
			randShowBoxes();
			
			moveShowBox();
		}
		
		private void resetPosAry()
		{
			for (int j = 0; j < BOX_ROW_NUM; j++)
			{
				for (int i = 0; i < BOX_COL_NUM; i++)
				{
					posIndexAry[j,i] = 0;
				}
			}
		}

		//检查下答题正确于否
		public void checkAnswer(int num)
		{
			// Clearing the flag first means a second press, a press during the fly-in, or the
			// timer can't resolve the round again.
			if(isStartCountTime)
			{
				isStartCountTime = false;
				
				if(num == answer)
				{
					isWin = true;
					m_gameResult = 1;
				}else
				{
					isWin = false;
					m_gameResult = 0;
				}
				tellServerResult(false);
				cacheTempLoopFlag();
				//先把结果发给服务器，方法通讯要保证按钮效果和跳转效果的显示
				moveOutShowBox();
			}
		}
		
		//随机显示的格子数
		private int[] randBoxNum()
		{
			int totalNum = 0;
			totalNum = getServerRandom();
			if(totalNum > 48)
			{
				int dif = 48 - 17;
				totalNum = (totalNum - 17) % dif + 17;
				if (DebugInfo.DEBUG){UnityEngine.Debug.LogError("随机数不对，检查下配置表的min,max字段，48位最大格子数");}
			}
			
			answer = totalNum;
			int r1 = getServerRandom();
			// The bottom layer gets about half the total, plus up to another quarter scaled by
			// r1/m_maxBoxNum. Integer division applies, so totalNum=20 with r1=0 gives 10. The second
			// layer then gets 5 and the third gets 5.
			int r1Num = (int)(totalNum/2 + 1.0f * r1 / m_maxBoxNum * (totalNum/4) );
			int r2 = getServerRandom();
			// The second layer takes half the remainder, plus up to another half scaled by
			// r2/m_maxBoxNum; for example, total 20 with r1Num 10 and r2 = 0 gives 5, leaving 5
			// for r3.
			int r2Num = (int)((totalNum - r1Num)/2 + 1.0f * r2 / m_maxBoxNum * ((totalNum - r1Num)/2));
			int r3Num = totalNum - r1Num - r2Num;
			r3Num = r3Num < 0 ? 0 : r3Num;

			// The swap keeps the second layer at least as large as the third, since third-layer
			// boxes can only sit on second-layer cells.
			if(r3Num > r2Num)
			{
				int t = r2Num;
				r2Num = r3Num;
				r3Num = t;
			}
			return new int[]{r1Num, r2Num, r3Num};
		}
		
		private void randShowBoxes()
		{
			int isBlueBox = getServerRandom() % 2;
			int[] numAry = randBoxNum();
			//第一层区域随机格子
			List<int> ar0 = randFirstLayerPos(numAry[0]);
			for(int i = 0; i < ar0.Count; i++)
			{
				showBoxesList.Add(createBoxes(ar0[i],0));
			}
			//第二长区域随机格子
			int col1 = numAry[1];
			List<int> ar1 = new List<int>();
			// Fixed scan order for the upper layers: layer 1 takes the first col1 cells in this
			// order that layer 0 occupies, and layer 2 takes the first col2 cells that layer 1
			// occupies.
			int[] orderPos = new int[]{12,13,8,4,9,14,15,10,5,0,1,6,11,7,2,3};
			for(int i = 0; i < orderPos.Length; i++)
			{
				if(ar0.Exists(t=>t == orderPos[i]))
				{
					if(ar1.Count >= col1)
					{
						break;
					}
					ar1.Add(orderPos[i]);
					showBoxesList.Add(createBoxes(orderPos[i],1));
				}
			}
			//第三长区域随机格子
			int col2 = numAry[2];
			List<int> ar2 = new List<int>();
			for(int i = 0; i < orderPos.Length; i++)
			{
				if(ar1.Exists(t=>t == orderPos[i]))
				{
					if(ar2.Count >= col2)
					{
						break;
					}
					ar2.Add(orderPos[i]);
					showBoxesList.Add(createBoxes(orderPos[i],2));
				}
			}
		}


        //生成文字格子
		private UISpriteWrapper createBoxes(int index, int layer)
		{
			// The name encodes layer_row_col and moveShowBox parses it back, so the format must
			// stay as it is.
			int j = index % 4;
			int i = index / 4;
			UISpriteWrapper box;
			box = (UISpriteWrapper)Instantiate(blueBoxes[layer]);
			//不用担心一直叠加，startGame会删除上次生成的box
			box.transform.parent = this.gameObject.transform;
			box.name = layer + "_" + i + "_" + j;
			//层级要小于答题界面的层级，否则格子会挡住答案,layer,index都锁定的话层级不会出现重迭
			//16是每层之间的层级递增数，4是上下排之间的层级递增数
			box.localDepth = 16 - i * 4 + j + layer *16 + 1;
			box.gameObject.transform.localPosition = startPos;
			box.gameObject.transform.localScale = new Vector3(scale, scale, 1);
			return box;
		}
		
		private List<int> randFirstLayerPos(int num)
		{
			// Grows one connected shape: the first cell is random, and each later cell is picked
			// at random among the free edge neighbours of all cells chosen so far.
			List<int> positions = new List<int>();
			List<int> ary = new List<int>();
			for(int i = 0; i < num; i++)
			{
				
				int len = positions.Count;
				if(len == 0)
				{
					//随机产生0-15的数
					//数字做下格式化：ret % 4 就是列数，ret / 4 就是行数
					int ret = getServerRandom() % 16;
					int col = ret % 4;
					int row = ret / 4;
					positions.Add(ret);
					posIndexAry[row,col] = 1;
				}else
				{
					//上次随机出来的格子中上下左右取

					//重置标记的区域数组
					int[,] singleBox = new int[4, 4];
					//清理下排序数组
					ary.Clear();
					int tmpLen = positions.Count;
					//按上次的格子算出来相应这4个方向的格子
					for(int j = 0; j < tmpLen; j++)
					{
						int col = positions[j] % 4;
						int row = positions[j] / 4;

						int minCol = col -1;
						int maxCol = col + 1;
						int minRow = row - 1;
						int maxRow = row + 1;
						
						//标记那些还没点亮，并且并没有被记录的格子，记录它
						if(minCol >= 0 && posIndexAry[row,minCol] != 1 && singleBox[row,minCol] != 1)
						{
							singleBox[row,minCol] = 1;
							  
							ary.Add(row * BOX_ROW_NUM + minCol);
						}
						if(maxCol < BOX_COL_NUM && posIndexAry[row,maxCol] != 1 && singleBox[row,maxCol] != 1)
						{
							singleBox[row,maxCol] = 1;
							ary.Add(row * BOX_ROW_NUM + maxCol);
						}
						if(minRow >= 0 && posIndexAry[minRow,col] != 1 && singleBox[minRow,col] != 1)
						{
							singleBox[minRow,col] = 1;
							ary.Add(minRow * BOX_ROW_NUM + col);
						}
						if(maxRow < BOX_ROW_NUM && posIndexAry[maxRow,col] != 1 && singleBox[maxRow,col] != 1)
						{
							singleBox[maxRow,col] = 1;
							ary.Add(maxRow * BOX_ROW_NUM + col);
						}
					}
					//从记录的相邻格子中随机点亮一个
					if(ary.Count == 0)
					{
						break;
					}
					int tmp = getServerRandom() % ary.Count;
					positions.Add(ary[tmp]);
					int tmpCol = ary[tmp] % 4;
					int tmpRow = ary[tmp] / 4;
					if(posIndexAry[tmpRow,tmpCol] == 1)
					{
						if(DebugInfo.DEBUG){DebugInfo.Log(string.Format("error\t{0} {1}",tmpRow, tmpCol));}
					}
					posIndexAry[tmpRow,tmpCol] = 1;
				}
			}
			return positions;
		}
		
		private void moveShowBox()
		{
			// When every box has landed, the countdown starts and answering is enabled.
			if(moveIndex >= showBoxesList.Count)
			{
				isStartCountTime = true;
				showDoingState();
				ApplicationFacade.instance.SendNotification("CAMPUS_COUNTBOX_UPDATE_BTN_LISTENER", false);
				return;
			}
			UISpriteWrapper box = (UISpriteWrapper)showBoxesList[moveIndex];
			
			string boxName = box.name;
			string[] boxNameSplit = boxName.Split(new char[]{'_'});
			
			int boxLayer = int.Parse(boxNameSplit[0]);
			int i = int.Parse(boxNameSplit[1]);
			int j = int.Parse(boxNameSplit[2]);
			
			if(boxLayer == 0)
			{
				moveBoxTween(box, firstPosAry[i,j]);
			}else if(boxLayer == 1)
			{
				moveBoxTween(box, secondPosAry[i,j]);
			}else if(boxLayer == 2)
			{
				moveBoxTween(box, thirdPosAry[i,j]);
			}
			//在moveBoxTween已经触发0.1延迟，这里用来显示下格子下来的过程
			moveIndex++;
			// Invoke is called by method name, so renaming moveShowBox breaks the chain; the 0.1 s
			// interval matches the tween duration.
			Invoke("moveShowBox", 0.1f);	
		}

		private void moveOutShowBox()
		{
			if(!stillSameLoop()) return;
			// Decrementing first means the first call removes the last-created box; with 5 boxes,
			// indices 4..0 fly out and the sixth call sees -1 and ends the round.
			moveIndex--;
			if(moveIndex < 0)
			{
				if(isWin)
				{
					AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
				}else
				{
					AppCC.instance.audioApplicationController().playUISound(audioId_lose, false, false);
				}
				Invoke("endGame",TIME_FROM_ANSWER2END);
				return;
			}
			AppCC.instance.audioApplicationController().playUISound(audioId_boxGo, false, false);
			UISpriteWrapper box = (UISpriteWrapper)showBoxesList[moveIndex];
			moveBoxTween(box, startPos);
			// The count grows by one per box removed, so the UI shows 1 through N.
			showCountBoxNum++;
			ApplicationFacade.instance.SendNotification("CAMPUS_COUNTBOX_COUNT_NUM", showCountBoxNum);
			Invoke("moveOutShowBox", 0.1f);
			
		}

		//通过调TweenPosition的添加组价
		private void moveBoxTween(UISpriteWrapper obj, Vector3 end)
		{
			//组件不存在时才添加，已存在就直接复用
			TweenPosition tween = (TweenPosition)obj.GetComponent(typeof(TweenPosition));
			// The tween component is reused across fly-in and fly-out, so each box carries at most
			// one.
			if(tween == null)
			{
				tween = obj.gameObject.AddComponent<TweenPosition>();
			}
			tween.style = UITweener.Style.Once;
			tween.to = end;
			tween.worldSpace = false;
			tween.duration = 0.1f;
			tween.PlayForward();
		}
	}
}
