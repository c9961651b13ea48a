/*
 * Runs a timed round in which the player must find a five-icon sequence on a 6-by-10 grid of icon
 * cells. setPlayStatInner resets the shared lists and dirty marks and calls startGame. startGame
 * draws the answer ids and plants copies of the sequence, and of its shorter prefixes, into free
 * horizontal or vertical runs. It fills every other cell from a pool that excludes the first two
 * answer ids, then shuffles the answer cells for a short animation. When the shuffle ends, the
 * real answers are shown and m_bRun is set, which lets Update count countTime down and lets
 * onCellClick accept one click. A click sets m_gameResult, calls tellServerResult, highlights
 * cells and schedules endGame through Invoke; a time-out marks the round failed and calls
 * callPlayTimeOverAnimator.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    internal class FindIconListMediator : BaseGameMediator
    {
        /// <summary>
        /// Number of columns, the second index of every grid array (0..9).
        /// </summary>
        private const int M_WIDTH_NUM = 10;

        /// <summary>
        /// Number of rows, the first index of every grid array (0..5); the arrays are allocated
        /// with a literal 6 that must stay equal to this.
        /// </summary>
        private const int M_HEIGHT_NUM = 6;

        /// <summary>
        /// Count of icon ids 0..7 used for answers and filler; it is also the number of answer slot
        /// positions laid out in initBaseInner.
        /// </summary>
        private const int ICON_NUM = 8;

        /// <summary>
        /// Length of the answer sequence and of full planted runs; every match check reads
        /// m_answerIdList[0..4].
        /// </summary>
        private const int ANSWER_NUM = 5;

        /// <summary>
        /// Prefab cloned for every grid cell and answer cell; each clone is read through its
        /// FindIconGroup component.
        /// </summary>
        public GameObject m_icon;

        public string audioId_win = string.Empty;

        public string audioId_lose = string.Empty;

        public string audioId_animation = string.Empty;

        /// <summary>
        /// True only from the end of the shuffle animation until the first accepted click or the
        /// time-out; it gates both the countdown and click handling.
        /// </summary>
        private bool m_bRun;

        /// <summary>
        /// Seconds left in the round; set from m_countSecs in setPlayStatInner and reduced each
        /// frame in updateTime.
        /// </summary>
        private float countTime;

        private Vector3[,] m_iconPos;

        private Vector3[] m_answerPos;

        private GameObject[] m_answerAry;

        private GameObject[,] m_iconAry;

        /// <summary>
        /// A 1 marks a cell already taken by a planted run; free cells (0) are the only ones
        /// offered for new runs and the only ones given filler icons.
        /// </summary>
        private int[,] m_dirtyPosAry;

        /// <summary>
        /// Shuffle frames left; playRandAnimation decrements it on each call and restores it to 20
        /// when the animation finishes.
        /// </summary>
        private int m_answer_animation_time = 20;

        /// <summary>
        /// Direction codes from config; each planting picks one uniformly by index, so a code
        /// listed twice is twice as likely.
        /// </summary>
        private List<int> m_configLookList;

        /// <summary>
        /// Entry k is the number of runs of length ANSWER_NUM - k to plant, so entry 0 counts the
        /// full answer runs.
        /// </summary>
        private List<int> m_configSameList;

		/// <summary>
		/// The five answer ids in display order; planted cells copy them, and click checks compare
		/// each cell's index with them.
		/// </summary>
		List<int> m_answerIdList;

        /// <summary>
        /// Filler pool: ids 0..7 minus the first two answer ids.
        /// </summary>
        List<int> m_randList;

        /// <summary>
        /// Boxed Vector2 values (first index, second index) for every cell of a full-length planted
        /// run; a click on any of them wins.
        /// </summary>
        private ArrayList m_cellAnswerPos;

        private void Start()
        {
            // Start does nothing except call initBase.
            this.initBase();
        }

        protected override void initBaseInner()
        {
            this.m_iconPos = new Vector3[6, M_WIDTH_NUM];
            this.m_iconAry = new GameObject[6, M_WIDTH_NUM];
            // The template config found by m_gameId supplies the game id used to fetch the icon
            // list config.
            var campusGameTempleteConfigData = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(94, this.m_gameId);
            var campusIconListConfigData =
                (CampusIconListConfigData)ConfigDataManagerCenter.getInstance().getData(124, campusGameTempleteConfigData.getGameId());
            // When there is no icon list config, setup stops here, leaving the lists, answer
            // arrays and dirty array unassigned and autoScaleBack uncalled.
            if (campusIconListConfigData == null)
            {
                return;
            }
            m_bRun = false;
            m_configLookList = campusIconListConfigData.getRandLookToList();
            m_configSameList = campusIconListConfigData.getSameIconsList();
            FindIconGroup findIconGroup = this.m_icon.GetComponent<FindIconGroup>();
            var buttonWidth = findIconGroup.m_btn_bg.width;
            var buttonHeight = findIconGroup.m_btn_bg.height;
            var screenWidth = GameCommonInfo.DEFAULT_GAME_WINDOW_WIDTH;
            var screenHeight = GameCommonInfo.DEFAULT_GAME_WINDOW_HEIGHT;
            var halfScreenWidth = screenWidth / 2;
            var halfScreenHeight = screenHeight / 2;
            // With a window 1280 wide and cells 100 wide: (1280 - 1000) / 2 + 50 - 640 = -450, so
            // the columns sit at x = -450, -350, … 450, centred on the origin.
            var startOffsetPosX = (screenWidth - buttonWidth * M_WIDTH_NUM) / 2 + buttonWidth / 2 - halfScreenWidth;
            // The rows are centred in the same way and then moved 38 units lower. With a window
            // 720 high and cells 100 high: (720 - 600) / 2 + 50 - 360 - 38 = -288, and y grows by
            // buttonHeight as i grows.
            var startOffsetPosY = (screenHeight - buttonHeight * M_HEIGHT_NUM) / 2 + buttonHeight / 2 - halfScreenHeight - 38;
            for (int i = 0; i < M_HEIGHT_NUM; i++)
            {
                for (int j = 0; j < M_WIDTH_NUM; j++)
                {
                    // Every cell keeps this object's local z, so only x and y vary across the
                    // grid.
                    m_iconPos[i, j] = new Vector3(startOffsetPosX + j * buttonWidth, startOffsetPosY + i * buttonHeight,
                        base.gameObject.transform.localPosition.z);
                }
            }
            this.m_answerPos = new Vector3[M_WIDTH_NUM];
            // The slots start two cell widths left of centre at y = 210. Of the eight slots laid
            // out, only the first five are read, which with cells 100 wide gives x = -200, -100,
            // 0, 100, 200.
            var answerOffsetPosX = -2 * buttonWidth;
            for (int i = 0; i < ICON_NUM; i++)
            {
                m_answerPos[i] = new Vector3(answerOffsetPosX + i * buttonWidth, 210,
                  base.gameObject.transform.localPosition.z);
            }
			this.m_answerIdList = new List<int>();
            this.m_cellAnswerPos = new ArrayList();
            this.m_randList = new List<int>();
            // The five answer cells are created lazily by randAnswerAry and reused in later
            // rounds.
            this.m_answerAry = new GameObject[ANSWER_NUM];
            this.m_dirtyPosAry = new int[6, M_WIDTH_NUM];
            this.autoScaleBack();
        }

        private void Update()
        {
            this.updateTime();
        }

        protected override void prepare4NewSetInner()
        {
            m_bRun = false;
        }

        private void updateTime()
        {
            // The countdown only runs while the round is live, so it is paused during the shuffle
            // and after a click.
            if (!this.m_bRun)
            {
                return;
            }
            countTime -= Time.deltaTime;
            doCountTime(countTime,false);
            // At zero, the round is stopped and marked failed before the time-over animator
            // starts.
            if (countTime <= 0f)
            {
                m_bRun = false;
                m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                this.callPlayTimeOverAnimator();
                return;
            }

        }

        protected override void playTimeUpAnswerInner()
        {
            base.playTimeUpAnswerInner();
           // notifyFailed sets the failed result first, so playAnswerAnimation paints the planted
           // answer cells with cell_0.
           this.notifyFailed();
            this.playAnswerAnimation(m_cellAnswerPos);
            AppCC.instance.audioApplicationController().playUISound(audioId_lose, false, false);
            // endGame runs 2 seconds later through Invoke on either branch.
            if (this.checkLastTime())
            {
                Invoke("endGame", 2f);
            }
            else
            {
                Invoke("endGame", 2f);
            }
        }

        private void startGame()
        {
            // The result stays failed unless a click later proves a match.
            m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
            this.resetCellBg();
            // Answers must be drawn before randIconAry, which copies m_answerIdList into the
            // planted runs and removes its first two ids from the filler pool.
            this.randAnswerAry();
            this.randIconAry();
            // Clicks and the countdown stay off until this animation finishes and sets m_bRun.
            this.playRandAnimation();
        }

        private void resetCellBg()
        {
            for (var i = 0; i < M_HEIGHT_NUM; i++)
            {
                for (var j = 0; j < M_WIDTH_NUM; j++)
                {
                    if (m_iconAry[i, j] != null)
                    {
                        FindIconGroup findIconGroup = m_iconAry[i, j].GetComponent<FindIconGroup>();
                        findIconGroup.m_btn_bg.spriteName = "cell_1";
                    }
                }
            }
        }

        protected override void endGameInner()
        {
            m_bRun = false;
        }

        private void doReset()
        {
            for (int i = 0; i < M_HEIGHT_NUM; i++)
            {
                for (int j = 0; j < M_WIDTH_NUM; j++)
                {
                    m_dirtyPosAry[i, j] = 0;
                }
            }
            m_answerIdList.Clear();
        }

        private void resetAnswerCell()
        {
            for (int i = 0; i < ANSWER_NUM; i++)
            {
                FindIconGroup findIconGroup = m_answerAry[i].GetComponent<FindIconGroup>();
                findIconGroup.m_btn_bg.spriteName = "cell_answer";
                findIconGroup.m_btn_bg.snap();
                findIconGroup.m_btn.spriteName = string.Format("icon{0}",m_answerIdList[i]);
                findIconGroup.m_btn.snap();
                findIconGroup.index = m_answerIdList[i];
                m_answerAry[i].transform.localPosition = m_answerPos[i];
            }
        }

        private void playRandAnimation()
        {
            // Finishing branch: stop the loop sound, make the round live, and rearm the counter
            // for the next round.
            if (m_answer_animation_time < 0)
            {
                AppCC.instance.audioApplicationController().stopUISound(audioId_animation);
                m_bRun = true;
                m_answer_animation_time = 20;
                // Shuffle frames overwrite the answer cells' sprites and index, so the real
                // answers are written back from m_answerIdList.
                this.resetAnswerCell();
                this.showDoingState();
                return;
            }
            AppCC.instance.audioApplicationController().playUISound(audioId_animation, SoundTrack.PlayStyle.Common, true, false);
            
            m_answer_animation_time--;
            // Uses the same draw as randAnswerAry but leaves m_answerIdList untouched, so these
            // frames only change the display.
            int[] idList = {0, 1, 2, 3, 4, 5, 6, 7};
            var doHaveList = toDynamicList(idList);
            var tmpListLength = idList.Length;
            int lastStepIndex = 0;
            for (int i = 0; i < ANSWER_NUM; i++)
            {
                tmpListLength = doHaveList.Count;
                int id = getServerRandom();
                int randomRe = id % tmpListLength;
                randomRe = (randomRe + lastStepIndex) % tmpListLength;
                if (randomRe == lastStepIndex)
                {
                    randomRe = (lastStepIndex + 1) % tmpListLength;
                }
                lastStepIndex = randomRe;

                if (DebugInfo.DEBUG)
                {
                    Debug.Log(randomRe + "\t" + lastStepIndex);
                }

                FindIconGroup findIconGroup = m_answerAry[i].GetComponent<FindIconGroup>();
				findIconGroup.m_btn.spriteName = string.Format("icon{0}",idList[randomRe]);
                findIconGroup.m_btn.snap();
                findIconGroup.index = doHaveList[randomRe];
                m_answerAry[i].transform.localPosition = m_answerPos[i];
                if(i==0)
                    doHaveList.RemoveAt(randomRe);
            }
            // The method re-schedules itself every 0.1 s. Counter values 20 down to 0 each animate
            // a frame, so about 21 frames (about 2.1 s) are shown before the call at -1 finishes.
            Invoke("playRandAnimation", 0.1f);
        }

        protected List<int> toDynamicList(int[] arr)
        {
            // A null array gives an empty list.
            List<int> values = new List<int>();
            if (arr != null)
            {
                var length = arr.Length;
                for (int i = 0; i < length; i++)
                {
                    values.Add(arr[i]);
                }
            }
            return values;
        }

        /// <summary>
        /// Draws five answer ids so that neighbouring ids always differ. Example: with random
        /// values 13, 20, 9 and lastStepIndex 0: 13 % 8 = 5 gives id 5 and removes index 5; then
        /// length 7: 20 % 7 = 6, (6 + 5) % 7 = 4 gives id 4; then 9 % 7 = 2, (2 + 4) % 7 = 6 gives
        /// id 6.
        /// </summary>
        private void randAnswerAry()
        {
            int[] idList = {0, 1, 2, 3, 4, 5, 6, 7};
            // Fresh filler pool holding all eight ids; randIconAry removes two of them later.
            m_randList = toDynamicList(idList);
            var doHaveList = toDynamicList(idList);
            var tmpListLength = idList.Length;
            int lastStepIndex =0;
            for (int i = 0; i < ANSWER_NUM; i++)
            {
                if (m_answerAry[i] == null)
                {
                    m_answerAry[i] = NGUITools.AddChild(gameObject, m_icon);
                    m_answerAry[i].name = "answer_" + i;
                }
                tmpListLength = doHaveList.Count;
                int id = getServerRandom();
                int randomRe = id % tmpListLength;
                randomRe = (randomRe + lastStepIndex) % tmpListLength;
                // Adding lastStepIndex and bumping any repeat by one means randomRe never equals
                // the previous index. For example, last 4 with random 7 and length 7: 0 + 4 = 4,
                // which is bumped to 5.
                if (randomRe == lastStepIndex)
                {
                    randomRe = (lastStepIndex + 1) % tmpListLength;
                }
                lastStepIndex = randomRe;
                if (DebugInfo.DEBUG)
                {
                    Debug.Log(randomRe + "\t" + lastStepIndex);
                }
                FindIconGroup findIconGroup = m_answerAry[i].GetComponent<FindIconGroup>();
                findIconGroup.m_btn_bg.spriteName = "cell_answer";
                findIconGroup.m_btn_bg.snap();
                findIconGroup.m_btn.spriteName = string.Format("icon{0}",idList[randomRe]);
                findIconGroup.m_btn.snap();
                findIconGroup.index = doHaveList[randomRe];
                m_answerAry[i].transform.localPosition = m_answerPos[i];
                // This appends to the list, so it relies on setPlayStatInner clearing
                // m_answerIdList first; otherwise the indexes 0..4 used elsewhere would read an
                // earlier round's ids.
                m_answerIdList.Add(idList[randomRe]);
                // Only the first pick is removed, so the list length is 8 for the first draw and 7
                // for the rest.
                if(i==0)
                doHaveList.RemoveAt(randomRe);
            }
        }

        private void randIconAry()
        {
            // Plants runs copied from the answer sequence, then fills and positions every grid
            // cell and wires its click handler.
            var lineOffsetIdx = ANSWER_NUM;
            for (int randCountIdx = 0; randCountIdx < m_configSameList.Count; randCountIdx++)
            {
                var lengthRandNum = m_configSameList[randCountIdx];
                // Entry 0 plants runs of 5, entry 1 runs of 4, and so on; an entry at index 5 or
                // beyond gives length 0 or less, and its loops plant nothing.
                var lineLength = lineOffsetIdx - randCountIdx;
                // Only full-length runs are recorded as answers; shorter runs are prefixes of the
                // answer, e.g. for answers 3,1,6,2,5 a length-4 run holds 3,1,6,2.
                var addAnswer = lineLength == lineOffsetIdx;
                for (int j = 0; j < lengthRandNum; j++)
                {
                    var lookIndex = getServerRandom() % m_configLookList.Count;
                    var randDirIndex = m_configLookList[lookIndex];
                    if (randDirIndex == GameCommonInfo.RANDOM_LIST_TYPE_COL || randDirIndex == GameCommonInfo.RANDOM_LIST_TYPE_COL_SAME)
                    {
                        // Starts are (first index, second index) pairs where lineLength free cells
                        // extend along the first index; each planted run marks its cells dirty, so
                        // runs never overlap.
                        var randColList = getCanRandColIndexlist(lineLength);
                        if (randColList.Count == 0)
                        {
                            // When no free run of this length remains, planting of this length
                            // stops and the filler pass below still runs.
                            break;
                        }
                        var randIndex = getServerRandom() % randColList.Count;
                        var pos = randColList[randIndex];
                        if (randDirIndex == GameCommonInfo.RANDOM_LIST_TYPE_COL)
                        {
                            for (int k = 0; k < lineLength; k++)
                            {
                                // Forward vertical run: the cell at the start offset k gets answer
                                // id k.
                                var tmpI = (int)pos.x + k;
                                if (m_iconAry[tmpI, (int)pos.y] == null)
                                {
                                    m_iconAry[tmpI, (int)pos.y] = NGUITools.AddChild(gameObject, m_icon);
                                    m_iconAry[tmpI, (int)pos.y].name = tmpI + "_" + pos.y;
                                }
                                if (addAnswer)
                                    m_cellAnswerPos.Add(new Vector2(tmpI, (int)pos.y));
                                m_dirtyPosAry[tmpI, (int)pos.y] = 1;
                                FindIconGroup findIconGroup = m_iconAry[tmpI, (int)pos.y].GetComponent<FindIconGroup>();
                                findIconGroup.m_btn.spriteName =string.Format("icon{0}",m_answerIdList[k]);
                                findIconGroup.m_btn.snap();
                                findIconGroup.index =(m_answerIdList[k]);
                            }
                        }
                        else
                        {

                            for (int k = 0; k < lineLength; k++)
                            {
                                // Reversed vertical run: answer id 0 lands at the far end. For
                                // example, a length-5 run starting at first index 1 holds answer
                                // ids 4,3,2,1,0 at first indexes 1..5.
                                var tmpI = (int)pos.x + lineLength - 1 - k;
                                if (m_iconAry[tmpI, (int)pos.y] == null)
                                {
                                    m_iconAry[tmpI, (int)pos.y] = NGUITools.AddChild(gameObject, m_icon);
                                    m_iconAry[tmpI, (int)pos.y].name = tmpI + "_" + pos.y;
                                }
                                if (addAnswer)
                                    m_cellAnswerPos.Add(new Vector2(tmpI, pos.y));
                                m_dirtyPosAry[tmpI, (int)pos.y] = 1;
                                FindIconGroup findIconGroup = m_iconAry[tmpI, (int)pos.y].GetComponent<FindIconGroup>();
                                findIconGroup.m_btn.spriteName = string.Format("icon{0}",m_answerIdList[k]);
                                findIconGroup.m_btn.snap();
                                findIconGroup.index = (m_answerIdList[k]);
                            }
                        }
                    }
                    else
                    {
                        // Horizontal runs: the same rules along the second index; when no free
                        // start remains, planting of this length stops as in the vertical case.
                        var randLineList = getCanRandLineIndexlist(lineLength);
                        if (randLineList.Count == 0)
                        {
                            break;
                        }
                        var randIndex = getServerRandom() % randLineList.Count;
                        var pos = randLineList[randIndex];
                        if (randDirIndex == GameCommonInfo.RANDOM_LIST_TYPE_LINE)
                        {
                            for (int k = 0; k < lineLength; k++)
                            {
                                var tmpJ = (int)pos.y + k;
                                if (m_iconAry[(int)pos.x, tmpJ] == null)
                                {
                                    m_iconAry[(int)pos.x, tmpJ] = NGUITools.AddChild(gameObject, m_icon);
                                    m_iconAry[(int)pos.x, tmpJ].name = pos.x + "_" + tmpJ;
                                }
                                if (addAnswer)
                                    m_cellAnswerPos.Add(new Vector2(pos.x, tmpJ));
                                m_dirtyPosAry[(int)pos.x, tmpJ] = 1;
                                FindIconGroup findIconGroup = m_iconAry[(int)pos.x, tmpJ].GetComponent<FindIconGroup>();
								findIconGroup.m_btn.spriteName = string.Format("icon{0}",m_answerIdList[k]);
                                findIconGroup.m_btn.snap();
                                findIconGroup.index = (m_answerIdList[k]);
                            }
                        }
                        else
                        {
                            for (int k = 0; k < lineLength; k++)
                            {
                                var tmpJ = (int)pos.y + lineLength - 1 - k;
                                if (m_iconAry[(int)pos.x, tmpJ] == null)
                                {
                                    m_iconAry[(int)pos.x, tmpJ] = NGUITools.AddChild(gameObject, m_icon);
                                    m_iconAry[(int)pos.x, tmpJ].name = pos.x + "_" + tmpJ;
                                }
                                if (addAnswer)
                                    m_cellAnswerPos.Add(new Vector2(pos.x, tmpJ));
                                m_dirtyPosAry[(int)pos.x, tmpJ] = 1;
                                FindIconGroup findIconGroup = m_iconAry[(int)pos.x, tmpJ].GetComponent<FindIconGroup>();
								findIconGroup.m_btn.spriteName = string.Format("icon{0}",m_answerIdList[k]);
                                findIconGroup.m_btn.snap();
                                findIconGroup.index = (m_answerIdList[k]);
                            }
                        }
                    }
                }
            }
            // Each id occurs once in m_randList, and answer ids 0 and 1 always differ, so this
            // leaves six filler ids. For answers 3,1,6,2,5 the filler draws from 0,2,4,5,6,7, and
            // no filler cell can show either of the first two answer ids.
            m_randList.Remove(m_answerIdList[0]);
            m_randList.Remove(m_answerIdList[1]);
            for (int i = 0; i < M_HEIGHT_NUM; i++)
            {
                for (int j = 0; j < M_WIDTH_NUM; j++)
                {
                    // Only cells not taken by a planted run get a filler icon; the steps after
                    // this block run for every cell.
                    if (m_dirtyPosAry[i, j] != 1)
                    {
                        if (m_iconAry[i, j] == null)
                        {
                            m_iconAry[i, j] = NGUITools.AddChild(gameObject, m_icon);
                            m_iconAry[i, j].name = i + "_" + j;
                        }
                        var iconIndex = getServerRandom() % m_randList.Count;
                        FindIconGroup findIconGroup = m_iconAry[i, j].GetComponent<FindIconGroup>();
                        findIconGroup.m_btn.spriteName = string.Format("icon{0}",m_randList[iconIndex]);
                        findIconGroup.m_btn.snap();
                        // The filler stores the icon id. The match checks compare index with
                        // answer ids.
                        findIconGroup.index = (m_randList[iconIndex]);
                    }
                    m_iconAry[i, j].transform.localPosition = m_iconPos[i, j];
                    FindIconGroup cellGroup = m_iconAry[i, j].GetComponent<FindIconGroup>();
                    // col receives the first index (0..5) and row the second (0..9); onCellClick
                    // and the check methods index m_iconAry[col, row] in that order.
                    cellGroup.col = i;
                    cellGroup.row = j;
                    var uIEventListener = UIEventListener.Get(m_iconAry[i, j].gameObject);
                    // Assigning, rather than adding, replaces any handler from an earlier round,
                    // so reused cells never stack click handlers.
                    uIEventListener.onClick = onCellClick;
                }
            }
        }

        private void onCellClick(GameObject obj)
        {
            if (!m_bRun || !canBeOp())
            {
                return;
            }
            // Clearing the flag at once accepts only one click per round and also stops the
            // countdown.
            m_bRun = false;
            FindIconGroup findIconGroup = obj.GetComponent<FindIconGroup>();
            if (findIconGroup == null)
            {
                return;
            }
            var col = findIconGroup.col;
            var row = findIconGroup.row;
            ArrayList matchedCells = new ArrayList();
            // A click anywhere inside a full-length planted run wins, and the whole recorded
            // answer set is highlighted.
            for (int i = 0; i < m_cellAnswerPos.Count; i++)
            {
                Vector2 answerCell = (Vector2)m_cellAnswerPos[i];
                if ((int)answerCell.x == col && (int)answerCell.y == row)
                {
                    m_gameResult = CyviDorDef.GAME_RESULT_SUCCESS;
                    tellServerResult(false);
                    playChooseAnswerAnimation(m_cellAnswerPos, col, row);
                    AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
                    return;
                }
            }
            // This requires m_cellAnswerPos to be non-empty; reading element 0 of an empty
            // ArrayList throws.
            var targetPos = (Vector2)m_cellAnswerPos[0];
            if ((int)targetPos.x == col && (int)targetPos.y == row)
            {
                m_gameResult = CyviDorDef.GAME_RESULT_SUCCESS;
                tellServerResult(false);
                playChooseAnswerAnimation(m_cellAnswerPos, col, row);
                AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
                return;
            }
            var checkReturn = false;
            // Tries every horizontal forward window that could contain the clicked cell, leftmost
            // start first. For example, a click at row 6 tests starts 2, 3, 4, 5, 6, and
            // check2RightArray rejects starts past 5.
            for (int i=ANSWER_NUM-1;i>=0;--i)
            {
                checkReturn = check2RightArray(row - i, col);
                if (checkReturn)
                {
                    m_gameResult = CyviDorDef.GAME_RESULT_SUCCESS;
                    tellServerResult(false);
                    playChooseAnswerAnimation(m_cellAnswerPos, col, row-i);
                    AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
                    return;
                }
            }

            // m_gameResult is reused as the pass flag for each directional scan: it is set to
            // success, then failed on the first out-of-range step or mismatched id.
            m_gameResult = CyviDorDef.GAME_RESULT_SUCCESS;
            for (var i = 0; i < ANSWER_NUM; i++)
            {
                if (row + i >= M_WIDTH_NUM)
                {
                    m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                    break;
                }
                // Forward horizontal scan: the clicked cell must hold answer id 0, and the cells
                // to its right must hold the rest in order.
                FindIconGroup findCell = m_iconAry[col, row + i].GetComponent<FindIconGroup>();
                if (m_answerIdList[i] != findCell.index)
                {
                    m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                    break;
                }
                matchedCells.Add(new Vector2(col, row + i));
            }
            if (m_gameResult == CyviDorDef.GAME_RESULT_SUCCESS)
            {
                tellServerResult(false);
                playChooseAnswerAnimation(matchedCells, col, row);
                AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
                return;
            }
            matchedCells.Clear();
            m_gameResult = CyviDorDef.GAME_RESULT_SUCCESS;
            for (var i = 0; i < ANSWER_NUM; i++)
            {
                if (row - i < 0)
                {
                    m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                    break;
                }
                // Backward horizontal scan, which matches a reversed line run when its answer-id-0
                // end is clicked.
                FindIconGroup findCell = m_iconAry[col, row - i].GetComponent<FindIconGroup>();
                if (m_answerIdList[i] != findCell.index)
                {
                    m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                    break;
                }
                matchedCells.Add(new Vector2(col, row - i));
            }
            if (m_gameResult == CyviDorDef.GAME_RESULT_SUCCESS)
            {
                tellServerResult(false);
                playChooseAnswerAnimation(matchedCells, col, row);
                AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
                return;
            }
            matchedCells.Clear();
            m_gameResult = CyviDorDef.GAME_RESULT_SUCCESS;
            for (var i = 0; i < ANSWER_NUM; i++)
            {
                if (col + i >= M_HEIGHT_NUM)
                {
                    m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                    break;
                }
                // Forward vertical scan, which matches a forward column run clicked at its start.
                FindIconGroup findCell = m_iconAry[col + i, row].GetComponent<FindIconGroup>();
                if (m_answerIdList[i] != findCell.index)
                {
                    m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                    break;
                }
                matchedCells.Add(new Vector2(col + i, row));
            }
            if (m_gameResult == CyviDorDef.GAME_RESULT_SUCCESS)
            {
                tellServerResult(false);
                playChooseAnswerAnimation(matchedCells, col, row);
                AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
                return;
            }
            matchedCells.Clear();
            m_gameResult = CyviDorDef.GAME_RESULT_SUCCESS;
            for (var i = 0; i < ANSWER_NUM; i++)
            {
                if (col - i < 0)
                {
                    m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                    break;
                }
                // Backward vertical scan, which matches a reversed column run clicked at its
                // answer-id-0 end.
                FindIconGroup findCell = m_iconAry[col - i, row].GetComponent<FindIconGroup>();
                if (m_answerIdList[i] != findCell.index)
                {
                    m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                    break;
                }
                matchedCells.Add(new Vector2(col - i, row));
            }
            if (m_gameResult == CyviDorDef.GAME_RESULT_SUCCESS)
            {
                tellServerResult(false);
                playChooseAnswerAnimation(matchedCells, col, row);
                AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
                return;
            }
            // No scan matched: the loss is reported and the planted answer cells are revealed in
            // the failure style.
            m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
            tellServerResult(false);
            AppCC.instance.audioApplicationController().playUISound(audioId_lose, false, false);
            playChooseAnswerAnimation(m_cellAnswerPos, col, row);
        }

        private bool check2RightArray(int startR, int startC)
        {
            // startC is a first index (0..5) and startR a second index (0..9); the two names are
            // swapped relative to the grid's rows and columns.
            if (startC < 0 || startC >= M_HEIGHT_NUM)
            {
                return false;
            }

            // The whole five-cell window must fit in the row: startR can only be 0..5, so startR =
            // 6 fails because 6 + 4 = 10.
            if (startR < 0 || startR + ANSWER_NUM - 1 >= M_WIDTH_NUM)
            {
                return false;
            }
            for (var i = 0; i < ANSWER_NUM; i++)
            {
                FindIconGroup findCell = m_iconAry[startC, startR + i].GetComponent<FindIconGroup>();
                if (m_answerIdList[i] != findCell.index)
                {
                    return false;
                }
            }
            return true;
        }

        private void playResultSound()
        {
            // Picks the win or lose sound from the current m_gameResult.
            if (m_gameResult == CyviDorDef.GAME_RESULT_SUCCESS)
            {
                AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
            }
            else
            {
                AppCC.instance.audioApplicationController().playUISound(audioId_lose, false, false);
            }
        }

        private void playChooseAnswerAnimation(ArrayList answerPos, int touchCol, int touchRow)
        {
            // The touched cell gets the cell_2 background first; playAnswerAnimation then repaints
            // it if it is also in answerPos, which after a loss turns it to cell_0.
            FindIconGroup findCell = m_iconAry[touchCol, touchRow].GetComponent<FindIconGroup>();
			findCell.m_btn_bg.spriteName = "cell_2";
            playAnswerAnimation(answerPos);
            // The round ends 1 second after the highlight, through Invoke.
            Invoke("endGame", 1f);
        }

        private void playAnswerAnimation(ArrayList answerPos)
        {
            // Each element is a boxed Vector2 whose x is the first grid index and y the second;
            // any other element type would fail the cast.
            foreach (Vector2 col in answerPos)
            {
                FindIconGroup findCell = m_iconAry[(int)col.x, (int)col.y].GetComponent<FindIconGroup>();
                if (m_gameResult == CyviDorDef.GAME_RESULT_SUCCESS)
                {
					findCell.m_btn_bg.spriteName = "cell_2";
                }
                else
                {
					findCell.m_btn_bg.spriteName = "cell_0";
                }
            }
        }



        /// <summary>
        /// Lists every (first index, second index) start from which aryLength free cells extend
        /// along the second index. For example, with aryLength 5 and a dirty cell at j = 3, starts
        /// 0..3 are skipped and starts 4 and 5 are kept, while 6 fails because 6 + 4 &gt; 9.
        /// </summary>
        private List<Vector2> getCanRandLineIndexlist(int aryLength)
        {
            List<Vector2> runStarts = new List<Vector2>();
            for (var i = 0; i < M_HEIGHT_NUM; i++)
            {
                for (var j = 0; j < M_WIDTH_NUM; j++)
                {
                    var canUse = true;
                    for (var length = 0; length < aryLength; length++)
                    {
                        // 9 is the last second index, so this literal must track M_WIDTH_NUM.
                        if (j + length > 9)
                        {
                            canUse = false;
                            break;
                        }
                        if (m_dirtyPosAry[i, j + length] == 1)
                        {
                            canUse = false;
                            // No start up to and including the blocked cell can work, so the scan
                            // skips past it. The loop's own j++ supplies the last step.
                            j += length;
                            break;
                        }
                    }
                    if (canUse)
                    {
                        runStarts.Add(new Vector2(i, j));
                    }
                }
            }
            return runStarts;
        }

        /// <summary>
        /// The vertical counterpart: the outer loop walks the second index and the inner loop the
        /// first, so with aryLength 5 only starts 0 and 1 of each column can qualify.
        /// </summary>
        private List<Vector2> getCanRandColIndexlist(int aryLength)
        {
            List<Vector2> runStarts = new List<Vector2>();
            for (var i = 0; i < M_WIDTH_NUM; i++)
            {
                for (var j = 0; j < M_HEIGHT_NUM; j++)
                {
                    var canUse = true;
                    for (var length = 0; length < aryLength; length++)
                    {
                        // 5 is the last first index, so this literal must track M_HEIGHT_NUM.
                        if (j + length > 5)
                        {
                            canUse = false;
                            break;
                        }
                        if (m_dirtyPosAry[j + length, i] == 1)
                        {
                            canUse = false;
                            j += length;
                            break;
                        }
                    }
                    if (canUse)
                    {
                        // The arguments are swapped so that x is the first grid index, matching
                        // what randIconAry reads from pos.x.
                        runStarts.Add(new Vector2(j, i));
                    }
                }
            }
            return runStarts;
        }

        private void filterColInsertIndexAry()
        {

        }

        private void notifySuccess()
        {
            m_gameResult = CyviDorDef.GAME_RESULT_SUCCESS;
            endGameInner();
        }

        private void notifyFailed()
        {
            m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
            endGameInner();
        }
      

        protected override void setPlayStatInner()
        {
            // Each round restarts from a full timer with empty answer lists and a cleared filler
            // pool, because randAnswerAry and randIconAry append to them.
            if (m_isPlay)
            {
                countTime = m_countSecs;
                m_answerIdList.Clear();
                m_cellAnswerPos.Clear();
                m_randList.Clear();
                // A fresh array clears every dirty mark, so the whole grid is free for planting
                // again.
                m_dirtyPosAry = new int[6, M_WIDTH_NUM];
                startGame();
            }
        }
    }
}
