/*
 * Runs a shell-game round on a 3-row by 4-column grid of hiding boards: two ninja sprites hop
 * between boards, and the player must click the board that hides the yellow one before a countdown
 * ends. Update drives the phases. When m_isPlay is set, startGame schedules replaceNinjiaPos,
 * which re-invokes itself with server-random moves until loopTimes reaches zero. It then marks the
 * yellow ninja's board and raises every board, and Update starts the countdown. A click or a
 * timeout sets m_gameResult, and a chain of Invoke callbacks plays the shot, reveal and fade
 * before endGame, with most callbacks returning early when stillSameLoop fails.
 */
using UnityEngine;
using System;
namespace CyviDor
{
    public class NinjiaNightMediator : BaseGameMediator
    {
        //===================================
        private const int  LAYER_HIDE           = 0;
        private const int  LAYER_SCENE_BACK     = 1;
        private const int  LAYER_NINJIA         = 5;
        private const int  LAYER_ANIMATOR         = 6;
        //===================================
        private const int TOTAL_PLAY_TIMES      = 4;
        /// <summary>
        /// Only the starting value of loopTimes; startGame and afterAnsweredSetting overwrite
        /// loopTimes with the configured m_moveTimes.
        /// </summary>
        private const int TOTAL_LOOP_TIMES      = 8;

        //===================================
        private const int X_POS_NUM             = 4;
        private const int Y_POS_NUM             = 3;
        //===================================
        private const string NAME_START_BTN     = "start_btn";
        /// <summary>
        /// The first shot on the clicked board passes 0 to playAnimator, and the replay on the
        /// answer board passes this value instead; SHOOT_SHOWNINJIA_TIME is the delay in seconds
        /// between starting the shot and revealing a ninja.
        /// </summary>
        private const float SHOOT_ANIMATOR_PERCENT= 0.5f;
        private const float SHOOT_SHOWNINJIA_TIME= 0.83f;
        //===================================

        //==========================忍者===============================
        public Ninjia ninjiaY;
        public Ninjia ninjiaP;
        

        //==========================场景===============================
        public GameObject   hideboardSpotContainer;
        public GameObject   hideObject;
        /// <summary>
        /// Filled by initScene; ninjiaPoses keeps each board's local x and y so that ninjaMove can
        /// drop a ninja exactly onto a board by index.
        /// </summary>
        private  GameObject[,]   sceneHideBoards = null;
        private Vector2[,]  ninjiaPoses = null;

        //==========================这次的设定=========================
        public  string  audioId_move = string.Empty;
        public  string  audioId_feibiao = string.Empty;
        public  string  audioId_win = string.Empty;
        public  string  audioId_lose = string.Empty;
        public  string  audioId_openBack = string.Empty;
        /// <summary>
        /// Remaining shuffle moves: replaceNinjiaPos decrements it after each scheduled move, and
        /// Update ends the shuffle phase once it is zero and no move is pending.
        /// </summary>
        private  int     loopTimes = TOTAL_LOOP_TIMES;            //几次迭代
        private bool   isStart = false;             //游戏开始标记
        private bool    isCountStart = false;       //倒计时开始标记
        /// <summary>
        /// Counts down by frame time during the countdown; startGame and afterAnsweredSetting reset
        /// it to m_countSecs, so 10 only holds until the first round.
        /// </summary>
        private float   countTime = 10.0f;          //默认倒计时为10秒
        private string  hideboardScene = "0,0,1,-447,144|0,1,5,-164,163|0,2,5,132,142|0,3,5,460,126|1,0,4,-440,-7|1,1,2,-128,-2|1,2,3,185,-10|1,3,5,456,-28|2,0,3,-403,-157|2,1,2,-142,-178|2,2,4,180,-176|2,3,5,422,-168";
        /// <summary>
        /// Read from the config in initBaseInner and copied into loopTimes at the start of each
        /// round.
        /// </summary>
        private int m_moveTimes = 0; //ninjiaYeXing.ID move times
        /// <summary>
        /// Seconds, converted from the millisecond values in the config; replaceNinjiaPos uses both
        /// to compute the delay between moves.
        /// </summary>
        private float playBaseTime;
        private float playIncTime;

        // Use this for initialization
        //==================================
        void Start()
        {
        }
        // Update is called once per frame
        //===================================
        public GameObject background;

        //倒计时帧涌现时调用
        //======================================
        void Update()
        {
            if (isStart)
            {
                // Moves are exhausted and the last one has landed, its call having marked the
                // answer board, so the phase switches from the shuffle to the countdown; isStart
                // is cleared so this branch runs once.
                if (loopTimes <= 0 && !IsInvoking("replaceNinjiaPos"))
                {
                    isCountStart = true;
                    isStart = false;
                    this.showDoingState();
                }
                else
                {
                    isCountStart = false;
                }
            }

            // The countdown reports each frame through doCountTime; on reaching zero the round is
            // lost, and the return skips the m_isPlay check for that frame.
            if (isCountStart)
            {
                countTime -= Time.deltaTime;
                doCountTime(countTime, false);
                if (countTime <= 0)
                {
                    isCountStart = false;
                    isStart = false;
                    m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                    callPlayTimeOverAnimator();
                    return;
                }
            }
            if (m_isPlay)
            {
                // Cleared before startGame so that a single request starts exactly one round.
                m_isPlay = false;
                startGame();
            }
        }

        /// <summary>
        /// Clicks count only during the countdown and when canBeOp allows them. A board wins only
        /// if hasNinjia is set, which replaceNinjiaPos does for the yellow ninja's board alone. The
        /// result goes to the server before any animation plays, and cacheTempLoopFlag is called
        /// before the animation callbacks are scheduled, as startGame does before the shuffle,
        /// since those callbacks check stillSameLoop.
        /// </summary>
        private void onNinjiaClick(GameObject obj)
        {
            if (isCountStart && canBeOp())
            {
                NinjiaHideBoard board = obj.GetComponent<NinjiaHideBoard>();
                if (board != null)
                {
                    isStart = false;
                    if (board.hasNinjia)
                    {
                        m_gameResult = CyviDorDef.GAME_RESULT_SUCCESS;
                    }
                    else
                    {
                        m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                    }
                    tellServerResult(false);
                    isCountStart = false;
                    cacheTempLoopFlag();
                    playShootAnimation(board);

                }
            }

        }

        private GameObject  animator_HideBoard;
        public    UIEffectHookWrapper   ninjiaShootAnimator;
        /// <summary>
        /// Plays the throw sound and shows the shot effect 10 units below the clicked board. On
        /// success, the yellow ninja is revealed after 0.83 s. On failure, the shot replays on the
        /// answer board after 1.5 s, and the decoy is also shown at 0.83 s if the click hit its
        /// board. The open-back sound fires at 0.5 s and, on failure, again at 1.5 s.
        /// </summary>
        private void playShootAnimation(NinjiaHideBoard board)
        {
            AppCC.instance.audioApplicationController().playUISound(audioId_feibiao, false);
            Invoke("playOpenBackSound", 0.5f);

            Vector3 pos = sceneHideBoards[board.indexY, board.indexX].transform.localPosition;
            ninjiaShootAnimator.transform.localPosition = new Vector3(pos.x, pos.y - 10, pos.z);
            ninjiaShootAnimator.localDepth = LAYER_ANIMATOR;
            this.playAnimator(ninjiaShootAnimator, "01", 0f);
            if (m_gameResult == CyviDorDef.GAME_RESULT_SUCCESS)
            {
                Invoke("playAnswerNinjiaAnimation", SHOOT_SHOWNINJIA_TIME);
            }
            else
            {
                Invoke("playShowAnswerAnimation", 1.5f);
                Invoke("playOpenBackSound", 1.5f);
                if (board.indexY == ninjiaP.indexY && board.indexX == ninjiaP.indexX)
                {
                    Invoke("playShowPNinjiaAnimation", SHOOT_SHOWNINJIA_TIME);
                }
            }
        }

        private void playOpenBackSound()
        {
            AppCC.instance.audioApplicationController().playUISound(audioId_openBack, false);
        }

        /// <summary>
        /// Also the time-up path through playTimeUpAnswerInner. It uses world positions, unlike the
        /// local position used for the clicked board, and reveals the yellow ninja 0.1 s after the
        /// replay starts.
        /// </summary>
        private void playShowAnswerAnimation()
        {
            if(!stillSameLoop())
            {
                return;
            }
            Vector3 pos = sceneHideBoards[ninjiaY.indexY, ninjiaY.indexX].transform.position;
            ninjiaShootAnimator.transform.position = pos;
            ninjiaShootAnimator.localDepth = LAYER_ANIMATOR;
            this.playAnimator(ninjiaShootAnimator, "01", SHOOT_ANIMATOR_PERCENT);
            Invoke("playAnswerNinjiaAnimation", 0.1f);
        }

        /// <summary>
        /// afterAnsweredSetting runs first so that the answer mark is cleared and the counters are
        /// reset before the boards are lowered; the yellow ninja then fades in at the board depth,
        /// and the win or lose sound follows m_gameResult.
        /// </summary>
        private void playAnswerNinjiaAnimation()
        {
            if (!stillSameLoop())
            {
                return;
            }
            this.afterAnsweredSetting();
            disappearHideBoard();
            ninjiaY.GetComponent<UISpriteWrapper>().localDepth = LAYER_NINJIA;
            ninjiaY.fadeShowNinjia(0.6f);
            if (m_gameResult == CyviDorDef.GAME_RESULT_SUCCESS)
            {
                AppCC.instance.audioApplicationController().playUISound(audioId_win, false);
            }
            else
            {
                AppCC.instance.audioApplicationController().playUISound(audioId_lose, false);
            }
            Invoke("callNinjiaYFadeOut", 1.5f);
        }

        /// <summary>
        /// When checkLastTime returns true, endGame waits 2.5 s so the final reveal can finish;
        /// otherwise it is called at once.
        /// </summary>
        private void callNinjiaYFadeOut()
        {
            if (!stillSameLoop())
            {
                return;
            }
            this.ninjiaY.fadeHideNinjia(0.6f);
            if (this.checkLastTime())
            {
                this.Invoke("callend", 2.5f);
            }
            else
            {
                this.callend();
            }
        }

        /// <summary>
        /// Shows the decoy for one second before its fade-out starts.
        /// </summary>
        private void playShowPNinjiaAnimation()
        {
            ninjiaP.fadeShowNinjia(0.6f);
            Invoke("playHidePNinjiaAnimation", 1.0f);
        }

        private void playHidePNinjiaAnimation()
        {
            ninjiaP.fadeHideNinjia(0.6f);
        }

        private void callend()
        {
            this.endGame();
        }



        private void hideNanjia()
        {
            // Depth 0 is the LAYER_HIDE value.
            ninjiaP.GetComponent<UISpriteWrapper>().localDepth = 0;
            ninjiaY.GetComponent<UISpriteWrapper>().localDepth = 0;
        }

        /// <summary>
        /// Builds the board grid from the children of hideboardSpotContainer. Each child name is
        /// split on '_', and fields 1, 2 and 3 give the row, column and type, so a child named
        /// "spot_1_2_3" becomes cell [1,2] with type 3. Names with fewer than four fields, which
        /// can include the container itself, are skipped. Non-numeric fields make int.Parse throw,
        /// and showHideBoard and disappearHideBoard touch all 12 cells, so each cell needs a
        /// matching child.
        /// </summary>
        private void initScene()
        {
            sceneHideBoards = new GameObject[Y_POS_NUM, X_POS_NUM];
            ninjiaPoses = new Vector2[Y_POS_NUM, X_POS_NUM];
            Transform[] boards = hideboardSpotContainer.GetComponentsInChildren<Transform>();
            foreach (Transform tran in boards)
            {
                string name = tran.name;
                string[] xyt = name.Split('_');
                if (xyt.Length < 4)
                {
                    continue;
                }
                int Yi = int.Parse(xyt[1]);
                int Xi = int.Parse(xyt[2]);
                int type = int.Parse(xyt[3]);
                float x = tran.localPosition.x;
                float y = tran.localPosition.y;

                // Each board is a clone of hideObject parented here, keeps hideObject's z and
                // starts at LAYER_HIDE with unit scale; it gets a collider, a NinjiaHideBoard with
                // its grid indices and type, and onNinjiaClick as its click handler.
                sceneHideBoards[Yi, Xi] = (GameObject)Instantiate(hideObject);
                sceneHideBoards[Yi, Xi].transform.parent = this.transform;
                sceneHideBoards[Yi, Xi].transform.localPosition = new Vector3(x, y, hideObject.transform.localPosition.z);
                sceneHideBoards[Yi, Xi].GetComponent<UISpriteWrapper>().localDepth = LAYER_HIDE;
                sceneHideBoards[Yi, Xi].GetComponent<UISpriteWrapper>().scaleX = 1;
                sceneHideBoards[Yi, Xi].GetComponent<UISpriteWrapper>().scaleY = 1;
                addBoardCollide(sceneHideBoards[Yi, Xi], type);
                NinjiaHideBoard nib = sceneHideBoards[Yi, Xi].AddComponent<NinjiaHideBoard>();
                nib.indexX = Xi;
                nib.indexY = Yi;
                nib.type = type;
                UIEventListener listener = UIEventListener.Get(sceneHideBoards[Yi, Xi]);
                listener.onClick = onNinjiaClick;

                FadeTo(sceneHideBoards[Yi, Xi], 0.01f);

                ninjiaPoses[Yi, Xi] = new Vector2(x, y);
            }
        }

        /// <summary>
        /// Same construction as initScene, but driven by hideboardScene: entries are separated by
        /// '|' and each holds "row,column,type,x,y", with the position taken from the string
        /// instead of from a child transform.
        /// </summary>
        private void initScene_old()
        {
            sceneHideBoards = new GameObject[Y_POS_NUM, X_POS_NUM];
            ninjiaPoses = new Vector2[Y_POS_NUM, X_POS_NUM];
            string[] hideboardList = hideboardScene.Split('|');
            foreach (string s in hideboardList)
            {
                string[] xyt = s.Split(',');
                int Yi = int.Parse(xyt[0]);
                int Xi = int.Parse(xyt[1]);
                int type = int.Parse(xyt[2]);
                float x = float.Parse(xyt[3]);
                float y = float.Parse(xyt[4]);


                sceneHideBoards[Yi, Xi] = (GameObject)Instantiate(hideObject);
                sceneHideBoards[Yi, Xi].transform.parent = this.transform;
                sceneHideBoards[Yi, Xi].transform.localPosition = new Vector3(x, y, hideObject.transform.localPosition.z);
                sceneHideBoards[Yi, Xi].GetComponent<UISpriteWrapper>().localDepth = LAYER_HIDE;
                sceneHideBoards[Yi, Xi].GetComponent<UISpriteWrapper>().scaleX = 1;
                sceneHideBoards[Yi, Xi].GetComponent<UISpriteWrapper>().scaleY = 1;
                addBoardCollide(sceneHideBoards[Yi, Xi], type);
                NinjiaHideBoard nib = sceneHideBoards[Yi, Xi].AddComponent<NinjiaHideBoard>();
                nib.indexX = Xi;
                nib.indexY = Yi;
                nib.type = type;
                UIEventListener listener = UIEventListener.Get(sceneHideBoards[Yi, Xi]);
                listener.onClick = onNinjiaClick;

                FadeTo(sceneHideBoards[Yi, Xi], 0.01f);

                ninjiaPoses[Yi, Xi] = new Vector2(x, y);
            }
        }

        /// <summary>
        /// Every board gets the same 100 by 100 box collider whatever its type, which gives the
        /// click listener an area to hit.
        /// </summary>
        private void addBoardCollide(GameObject obj, int type)
        {
            Vector3 v3 = new Vector3(100, 100, 0);
            BoxCollider box = obj.AddComponent<BoxCollider>();

            box.size = v3;
        }

        /// <summary>
        /// Self-rescheduling shuffle step. Each call moves both ninjas and schedules the next call
        /// after a delay that shrinks as loopTimes falls. With playBaseTime 0.5, playIncTime 0.1
        /// and 8 moves, the delays run 1.3, 1.2 … 0.6 s. The call that finds loopTimes at zero
        /// marks the yellow ninja's board, raises the boards and lowers both ninjas; Update sees
        /// the count at zero and no pending invoke, and starts the countdown.
        /// </summary>
        private void replaceNinjiaPos()
        {
            if (!stillSameLoop())
            {
                return;
            }
            if (loopTimes <= 0)
            {
                //移动结束：标记忍者所在的答案栏，显示答案栏，隐藏忍者
                setBoardHasNinjia(sceneHideBoards[ninjiaY.indexY, ninjiaY.indexX], true);
                showHideBoard();
                ninjiaY.GetComponent<UISpriteWrapper>().localDepth = LAYER_HIDE;
                ninjiaP.GetComponent<UISpriteWrapper>().localDepth = LAYER_HIDE;
                return;
            }
            else
            {
                //按设定的次数换位置
                AppCC.instance.audioApplicationController().playUISound(audioId_move, false);
                // Passes the current indices; randNinjiaPos treats -1 in any of them as having no
                // previous position.
                Vector4 vec4 = randNinjiaPos(ninjiaY.indexX, ninjiaY.indexY, ninjiaP.indexX, ninjiaP.indexY);
                int yposX = (int)vec4.x;
                int yposY = (int)vec4.y;
                int pposX = (int)vec4.z;
                int pposY = (int)vec4.w;
                Vector2 newYPos = new Vector2(yposX, yposY);
                Vector2 newPPos = new Vector2(pposX, pposY);
                float delayTime = playBaseTime + loopTimes * playIncTime;
                // Both ninjas get the same delay, which ninjiaBeforeMove relies on because it
                // keeps a single shared tmpInvokeTime.
                ninjiaBeforeMove(ninjiaY, newYPos , delayTime);
                ninjiaBeforeMove(ninjiaP, newPPos , delayTime);

                loopTimes--;

                //invoke
                Invoke("replaceNinjiaPos", delayTime);
            }
        }

        /// <summary>
        /// Fades the ninja out over a quarter of the interval and then moves it. The indices change
        /// at once, so later reads see the target cell before the sprite arrives. With a 1.2 s
        /// interval, the ninja fades out for 0.3 s, jumps at 0.3 s, then fades in for another 0.3
        /// s.
        /// </summary>
        private void ninjiaBeforeMove(Ninjia ninjia, Vector2 toPosIndex, float invokeTime)
        {
            ninjia.GetComponent<UISpriteWrapper>().localDepth = 5;
            tmpInvokeTime = invokeTime;
            //hide 1/4 invoketime
            float fadeOutTime = invokeTime / 4;
            ninjia.fadeHideNinjia(fadeOutTime);
            ninjia.indexX = (int)toPosIndex.x;
            ninjia.indexY = (int)toPosIndex.y;
            if (ninjia.isYellow)
            {
                this.Invoke("ninjiaYMove", fadeOutTime);
            }
            else
            {
                this.Invoke("ninjiaPMove", fadeOutTime);
            }

        }

        private float tmpInvokeTime;
        private void ninjiaPMove()
        {
            ninjiaMove(this.ninjiaP);
        }

        private void ninjiaYMove()
        {
            ninjiaMove(this.ninjiaY);
        }

        /// <summary>
        /// Reads the fade-in time from tmpInvokeTime, which the last ninjiaBeforeMove call set, and
        /// places the ninja at the stored board position with z = 0.
        /// </summary>
        private void ninjiaMove(Ninjia ninjia)
        {
            float fadeInTime = tmpInvokeTime / 4;
            int indexY = ninjia.indexY;
            int indexX = ninjia.indexX;
            ninjia.transform.localPosition = new Vector3(ninjiaPoses[indexY, indexX].x, ninjiaPoses[indexY, indexX].y, 0);
            ninjia.fadeShowNinjia(fadeInTime);
        }

        /// <summary>
        /// Raises all 12 boards to LAYER_NINJIA once the shuffle ends, so they cover the ninjas and
        /// take clicks.
        /// </summary>
        private void showHideBoard()
        {
            for (int i = 0; i < Y_POS_NUM; ++i)
            {
                for (int j = 0; j < X_POS_NUM; ++j)
                {
                    sceneHideBoards[i, j].GetComponent<UISpriteWrapper>().localDepth = LAYER_NINJIA;
                }
            }
        }

        /// <summary>
        /// Drops every board back to LAYER_HIDE so the revealed ninja shows.
        /// </summary>
        private void disappearHideBoard()
        {
            for (int i = 0; i < Y_POS_NUM; ++i)
            {
                for (int j = 0; j < X_POS_NUM; ++j)
                {
                    sceneHideBoards[i, j].GetComponent<UISpriteWrapper>().localDepth = LAYER_HIDE;
                }
            }
        }

        /// <summary>
        /// Board type 1 tilts the ninja to 320°, type 5 to 60°, and every other type resets it to
        /// 0°.
        /// </summary>
        private void rotateNinjia(Ninjia obj, GameObject board)
        {
            NinjiaHideBoard nib = board.GetComponent<NinjiaHideBoard>();
            int ty = nib.type;
            if (ty == 1)
            {
                obj.transform.rotation = Quaternion.Euler(0, 0, 320);
            }
            else if (ty == 5)
            {
                obj.transform.rotation = Quaternion.Euler(0, 0, 60);
            }
            else 
            {
                obj.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        }

		/// <summary>
		/// Clears the answer mark when the yellow ninja has valid indices, and restores countTime
		/// and loopTimes for the next round.
		/// </summary>
		void afterAnsweredSetting(){
            if(this.ninjiaY.indexX >= 0 && this.ninjiaY.indexY >= 0){
			    setBoardHasNinjia(sceneHideBoards[this.ninjiaY.indexY, this.ninjiaY.indexX], false);
            }
            this.countTime = this.m_countSecs;
			this.loopTimes = m_moveTimes;
		}
        //设置答案栏状态
        private void setBoardHasNinjia(GameObject obj, bool hasNinjia)
        {
            NinjiaHideBoard nib = obj.GetComponent<NinjiaHideBoard>();
            nib.hasNinjia = hasNinjia;
        }

        /// <summary>
        /// Returns (yellow x, yellow y, decoy x, decoy y). If any previous index is -1, all four
        /// are drawn fresh. Otherwise each coordinate moves by a non-zero offset, with a remainder
        /// of 0 bumped to 1, so every axis changes each move. For example, a yellow x of 3 with a
        /// random value of 6 gives an offset of 2 and a new x of (3+2)%4 = 1.
        /// </summary>
        private Vector4 randNinjiaPos(int lastYposX, int lastYposY, int lastPposX, int lastPposY)
        {
            int yposX, yposY, pposX, pposY;
            if (lastYposX == -1 || lastYposY == -1 || lastPposX == -1 || lastPposY == -1)
            {
                int ff = getServerRandom();
                yposX = ff % X_POS_NUM;
                ff = getServerRandom();
                yposY = ff % Y_POS_NUM;
                ff = getServerRandom();
                pposX = ff % X_POS_NUM;
                ff = getServerRandom();
                pposY = ff % Y_POS_NUM;
            }
            else 
            {
                int ff = getServerRandom();
                int tmpX = ff % X_POS_NUM;
                tmpX = tmpX == 0 ? 1 : tmpX;
                yposX = (lastYposX + tmpX) % X_POS_NUM;

                ff = getServerRandom();
                int tmpY = ff % Y_POS_NUM;
                tmpY = tmpY == 0 ? 1 : tmpY;
                yposY = (lastYposY + tmpY) % Y_POS_NUM;

                ff = getServerRandom();
                tmpX = ff % X_POS_NUM;
                tmpX = tmpX == 0 ? 1 : tmpX;
                pposX = (lastPposX + tmpX) % X_POS_NUM;

                ff = getServerRandom();
                tmpY = ff % Y_POS_NUM;
                tmpY = tmpY == 0 ? 1 : tmpY;
                pposY = (lastPposY + tmpY) % Y_POS_NUM;
            }
            
            // If both ninjas land on one cell, the decoy is placed relative to the yellow ninja
            // with non-zero offsets on both axes, which always gives a different cell.
            if (pposX == yposX && pposY == yposY)
            {
                int ff = getServerRandom();
                int tmpX = ff % X_POS_NUM;
                tmpX = tmpX == 0 ? 1 : tmpX;
                pposX = (yposX + tmpX) % X_POS_NUM;

                ff = getServerRandom();
                int tmpY = ff % Y_POS_NUM;
                tmpY = tmpY == 0 ? 1 : tmpY;
                pposY = (yposY + tmpY) % Y_POS_NUM;
            }
            return new Vector4(yposX, yposY, pposX, pposY);
        }

        //========================================
        sealed protected override void initBaseInner()
        {

            base.initBaseInner();


            int gameId = AppCC.instance.campusApplicationcontroller().getGameId();
            CampusGameTempleteConfigData campusTempleteConfig = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.ConfigDataTemplateTable, gameId);
            int incId = m_winSetCount * campusTempleteConfig.getGameIdInc();
            GameNinjiaConfigData  configData = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.NINJIA_GAME, campusTempleteConfig.getGameId() + incId) as GameNinjiaConfigData;
            
            if(configData == null){
				m_winSetCount = 0;
				incId = m_winSetCount * campusTempleteConfig.getGameIdInc();
				configData =  ConfigDataManagerCenter.getInstance().getData((int)ConfigDataType.NINJIA_GAME, campusTempleteConfig.getGameId() + incId) as GameNinjiaConfigData;
			}
			
            m_moveTimes = configData.getMoveTimes();
            int _playBaseTime = configData.getPlayBaseTime();
            int _playIncTime = configData.getPlayIncTime();
            playBaseTime = (float)_playBaseTime / 1000f;
            playIncTime = (float)_playIncTime / 1000f;
            


            this.initScene();
			
			autoScaleBack();
        }

        /// <summary>
        /// Clearing both flags stops Update from ending the shuffle or running the countdown for a
        /// stale round.
        /// </summary>
        override sealed protected void prepare4NewSetInner()
        {
            this.isStart = false;
            this.isCountStart = false;
        }

        /// <summary>
        /// Resets the counters, sets ninja colours and hides the ninjas and the shot effect, then
        /// starts the shuffle after one second; cacheTempLoopFlag is called before the first move
        /// is scheduled.
        /// </summary>
        private void startGame()
        {
            initBase();
            this.isStart = true;
			this.loopTimes = m_moveTimes;
		    this.countTime = m_countSecs;

            ninjiaY.isYellow = true;
            ninjiaY.GetComponent<UISpriteWrapper>().localDepth = LAYER_HIDE;

            ninjiaP.isYellow = false;
            ninjiaP.GetComponent<UISpriteWrapper>().localDepth = LAYER_HIDE;

            this.ninjiaShootAnimator.hide();
            this.cacheTempLoopFlag();
			this.Invoke("replaceNinjiaPos", 1);
        }
        
         /// <summary>
         /// On timeout, shows the answer directly through the failure reveal path.
         /// </summary>
         override sealed protected void playTimeUpAnswerInner()
        {
            this.playShowAnswerAnimation();
        }
        //========================================

        //========================================
        
    }
}
