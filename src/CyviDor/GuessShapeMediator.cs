/*
 * Runs a find-the-shapes round. 80 sprite clones (5 colors × 16 shapes) are built once, and each
 * round a shuffled 50 of them are tweened one by one into a 10-column, 5-row grid while a
 * scrolling question names the colored shapes to find. initBaseInner creates the clones and grid
 * positions. Update starts a round when m_isPlay is set, runs the countdown and scrolls the
 * question. onShapeClick checks each pick against the answer array and selectedAnswerMap, and
 * chained rotation, scale and Invoke callbacks play the results, the sound and endGame.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    public class GuessShapeMediator : BaseGameMediator
    {
        /// <summary>
        /// Parking position for sprites that are not in play; resetCellPos also writes it into
        /// GuessShape.index.
        /// </summary>
        private Vector3 defaultPos = Vector3.zero;//重新摆放位置

        private const int wCellNum = 10; //图片个数10  
        private const int hCellNum = 5;  //图片个数5
        private const int cellColorNum = 5;//颜色个数5
        private const int cellTypeNum = 16;   //图形个数16
        private const float cellWidth = 70f; //图形宽
        private const float cellHeight = 70f;//图形高
        private const float labelHeight = 80f;//label高

        /// <summary>
        /// Seconds left in the round; startGame reloads it from m_countSecs and Update lowers it by
        /// Time.deltaTime.
        /// </summary>
        private float countTime = 10f;//处理倒计值
        private bool isCountStart;//开始进行倒计

        /// <summary>
        /// Indexed [color, shape]. Each of the 80 clones is created once in initBaseInner and
        /// reused every round.
        /// </summary>
        private UISpriteWrapper[,] cells;//按照颜色、图片摆放

        /// <summary>
        /// Indexed [row, column] with 5 rows and 10 columns; randOrderCell fills it and the
        /// placement tweens read it.
        /// </summary>
        private UISpriteWrapper[,] showCells;//选取10x5个图片
        /// <summary>
        /// Flat values 0..79, each decoded as color = v / 16 and shape = v % 16.
        /// </summary>
        private int[] rand;//精灵随机索引
        /// <summary>
        /// 摆放位置数组
        /// </summary>
        private Vector3[,] cellPos;
        /// <summary>
        /// The clones that must be found, one per question; onShapeClick compares clicked names
        /// with theirs.
        /// </summary>
        private UISpriteWrapper[] answer;//按要求题目摆放答案位置数组
        private string question = string.Empty;
        private int answerSpriteX = -1;//答案图片X
        private int answerSrpiteY = -1;//答案图片Y
        /// <summary>
        /// Read from the game's shape config; it sets the length of answer and how many distinct
        /// correct picks win.
        /// </summary>
        private int m_questionNum;//问题个数
        private int loopTimes;
        private float paddingWidth = 300f;
        private float paddingHeight = 50f;

        /// <summary>
        /// Depths for the right/wrong result sprites: LAYER_HIDDEN hides them and LAYER_CELL shows
        /// them.
        /// </summary>
        private const int LAYER_HIDDEN = 0;
        private const int LAYER_BACK = 1;
        private const int LAYER_CELL = 2;

        private const float CELL_MOVE_SEC = 0.05f; //图形移动时间
        /// <summary>
        /// During placement moveColIndex is the row and moveRowIndex the column. Both advance in
        /// playCellMoveShow and run backwards in playCellMoveBack.
        /// </summary>
        private int moveRowIndex;//动画结束后重新摆放的行位置
        private int moveColIndex;//列位置

        private const float WORDS_TIME = 0.3f;//题目移动时间

        /// <summary>
        /// Gates clicks and question scrolling. It becomes true only when the placement chain ends,
        /// and a win, a wrong pick, a timeout or a new round clears it.
        /// </summary>
        private bool canChooseCell; //可以选中

        private int m_loopTimes;

        //每次选中的图片放在map字典中
        private Dictionary<string, int> selectedAnswerMap;

        /// <summary>
        /// Single shared result sprites: each pick moves one of them onto the picked cell.
        /// </summary>
        public UISpriteWrapper rightSprite; //正确动画结果
        public UISpriteWrapper wrongSprite; //错误动画结果
        /// <summary>
        /// Template that initBaseInner clones 80 times.
        /// </summary>
        public UISpriteWrapper tmpSprite;

        private int selectX;
        private int selectY;
        /// <summary>
        /// Cell whose spin is running. The rotation finish handlers act on this field rather than
        /// on the tween's own object.
        /// </summary>
        private UISpriteWrapper selectObject; //选中的图片

        private string wordsColor;
        private float moveWordsTime;
        /// <summary>
        /// Question split at spaces; playQuestionRun rotates it left one element at a time.
        /// </summary>
        private string[] questionAry;

        public string audioId_win = string.Empty;
        public string audioId_lose = string.Empty;

        void Start()
        {
            //初始化基类
            this.initBase();
        }
        /// <summary>
        /// 初始化
        /// </summary>
        protected override void initBaseInner()
        {
            //调用基类 初始化公用ui部分
            base.initBaseInner();
            // x and y are fixed; z copies the mediator's own local z.
            defaultPos = new Vector3(800f, 800f, this.gameObject.transform.localPosition.z);
            this.selectedAnswerMap = new Dictionary<string, int>();

            // Two lookups: the current game id selects a template config, and that config's own
            // game id selects the shape config that gives the question count.
            int gameGlobalId = AppCC.instance.campusApplicationcontroller().getGameId();
            CampusGameTempleteConfigData gameCtdata = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataId.configData_CampusGameTempleteConfigData, gameGlobalId);
            GameShapeConfigData shapeCData = (GameShapeConfigData)ConfigDataManagerCenter.getInstance().getData(ConfigDataManagerCenter.ConfigDataId.configData_GameShapeConfigData, gameCtdata.getGameId());
            this.m_questionNum = shapeCData.getShapeNum();
            this.answer = new UISpriteWrapper[m_questionNum];
            this.showCells = new UISpriteWrapper[cellColorNum, wCellNum];

            // One flat index per (color, shape) pair. randCellIndex shuffles this array in place
            // every round.
            rand = new int[cellColorNum * cellTypeNum];
            for (int i = 0; i < cellColorNum * cellTypeNum; ++i)
            {
                rand[i] = i;
            }
            //游戏可显示的图片保存一个数组，每次游戏中选中的图片保存一个数组
            this.cells = new UISpriteWrapper[cellColorNum, cellTypeNum];
            for (int i = 0; i < cellColorNum; i++)
            {
                for (int j = 0; j < cellTypeNum; j++)
                {
                    // Each clone gets spriteName "color_shape" and object name "cell_color_shape".
                    // onShapeClick parses the name back into cells indices, e.g. cell_2_5 →
                    // cells[2,5].
                    this.cells[i, j] = Instantiate(this.tmpSprite);
                    this.cells[i, j].spriteName = StringUtils.combine(i, "_", j);
                    this.cells[i, j].name = StringUtils.combine("cell_", i, "_", j);
                    // Clicks reach UIEventListener through a collider. A collider added here is
                    // sized to one 70 × 70 cell, while one already on the template keeps its own
                    // size.
                    BoxCollider boxColider = this.cells[i, j].GetComponent<BoxCollider>();
                    if (boxColider == null)
                    {
                        boxColider = this.cells[i, j].gameObject.AddComponent<BoxCollider>();
                        boxColider.size = new Vector3(cellWidth, cellHeight, 0f);
                    }

                    GuessShape scriptShape = this.cells[i, j].GetComponent<GuessShape>();
                    if (scriptShape == null)
                    {
                        scriptShape = this.cells[i, j].gameObject.AddComponent<GuessShape>();
                    }
                    // cellX keeps the color index; the result animations use it to build the
                    // sprite name ani_{color}_1 or ani_{color}_0.
                    scriptShape.cellX = i;

                    // All clones start parked at defaultPos; only the 50 picked each round move
                    // into the grid.
                    this.cells[i, j].transform.localPosition = defaultPos;
                    this.cells[i, j].transform.parent = this.gameObject.transform;
                    this.cells[i, j].scaleX = 1f;
                    this.cells[i, j].scaleY = 1f;
                    this.cells[i, j].snap();

                    UIEventListener UIGuess_Listener = UIEventListener.Get(this.cells[i, j].gameObject);
                    UIGuess_Listener.onClick = this.onShapeClick;

                }
            }

            //计算cell个数为10x5时每个图片位置
            this.cellPos = new Vector3[cellColorNum, wCellNum];
            //为了从中间向23边移动故将X方向和Y方向的中点设为0
            float x_array0 = GameCommonInfo.DEFAULT_GAME_WINDOW_WIDTH / 2;
            float y_array0 = GameCommonInfo.DEFAULT_GAME_WINDOW_HEIGHT / 2;
            paddingWidth = GameCommonInfo.DEFAULT_GAME_WINDOW_WIDTH - 700f;
            paddingHeight = GameCommonInfo.DEFAULT_GAME_WINDOW_HEIGHT - 465f;

            // paddingWidth is the window width minus 10 × 70, so x = (W − 700)/2 + (i + 0.5) × 70
            // − W/2 = −315 + 70i. Columns 0..9 therefore run from −315 to 315 around the center
            // whatever W is. Likewise y = H/2 − 410 + 70j, so rows step 70 apart from row 0.
            for (int i = 0; i < wCellNum; ++i)
            {
                for (int j = 0; j < cellColorNum; ++j)
                {
                    float x = paddingWidth / 2f + (i + 0.5f) * cellWidth - x_array0;
                    float y = paddingHeight + j * cellHeight - y_array0 + (cellHeight / 2f) + 20f;
                    // Stored as [row j, column i] to match showCells.
                    cellPos[j, i] = new Vector3(x, y, this.gameObject.transform.localPosition.z); 
                }
            }

            autoScaleBack();
        }

        /// <summary>
        /// 结果动画得到的选中的图片
        /// </summary>
        /// <param name="sprite"></param>
        private void onShapeClick(GameObject sprite)
        {
            // Clicks outside the guessing phase are ignored, including during placement and after
            // a result.
            if (canChooseCell)
            {
                //获取图片
                string selectCellName = sprite.name;
                if (!string.IsNullOrEmpty(selectCellName) && selectCellName.IndexOf('_') > 0)
                {
                    //取得x与y并设置
                    string[] cellSplit = selectCellName.Split('_');
                    // Only names of the form cell_a_b pass; a and b become selectX and selectY,
                    // the color and shape indices into cells.
                    if (cellSplit.Length == 3 && cellSplit[0] == "cell")
                    {
                        selectX = int.Parse(cellSplit[1]);
                        selectY = int.Parse(cellSplit[2]);
                        bool isFound = false;
                        //如果显示的图片与题目中相同
                        for (int i = 0; i < m_questionNum; ++i)
                        {
                            // Each clone is placed at most once per round and answer slots are
                            // distinct, so the names in answer differ and at most one entry
                            // matches.
                            if (selectCellName == this.answer[i].name)
                            {
                                isFound = true;
                                // The indexer overwrites an existing key, so picking the same
                                // answer twice does not raise Count; Count reaches m_questionNum
                                // only when every answer has been found.
                                selectedAnswerMap[selectCellName] = 1;   //map表中记录该值
                                // A correct pick that is not the last leaves canChooseCell and the
                                // countdown running, so the player keeps searching.
                                playShapeRotateAnimation(this.cells[selectX, selectY], true); // 图片选中时正确结果动画

                                //如果选择条数等于题目中的个数
                                if (selectedAnswerMap.Count == m_questionNum)
                                {
                                    // Once all answers are found, the timer stops and clicks are
                                    // blocked before endGame is scheduled.
                                    this.isCountStart = false;
                                    m_gameResult = CyviDorDef.GAME_RESULT_SUCCESS;
                                    this.canChooseCell = false;
                                    // checkLastTime comes from the base class. When it returns
                                    // false the game ends after 1 s; otherwise the result sprites
                                    // are reset and endGame waits 3 s.
                                    if (!checkLastTime())
                                    {
                                        Invoke("endGame", 1f);
                                        return;
                                    }
                                    resetRightAndWrongCell();
                                    Invoke("endGame", 3f);
                                    return;
                                }
                            }
                        }

                        //没有在正确结果里找到，说明选择错误
                        if (!isFound)
                        {
                            // Any click on a non-answer cell ends the round as a failure at once.
                            // The wrong spin's finish chain later reveals the remaining answers.
                            m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                            playShapeRotateAnimation(this.cells[selectX, selectY], false); //图片选中时错误结果动画
                            this.isCountStart = false;
                            //所有图片全部播放正确结果动画
                            this.canChooseCell = false;
                            // The 1.8 s or 4 s delay leaves room for the 0.8 s spin and 0.4 s
                            // scale before endGame.
                            if (!checkLastTime())
                            {
                                Invoke("endGame", 1.8f);
                            }
                            else
                            {
                                Invoke("endGame", 4f);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Override of a base hook for the time-up case: it reveals every answer not yet found,
        /// then ends the game now or, when checkLastTime is true, after 4 s.
        /// </summary>
        protected override void playTimeUpAnswerInner()
        {
            //所有图片全部播放正确结果动画
            playAllRightShapeAnimation();

            if (!checkLastTime())
            {
                endGame();
            }
            else
            {
                resetRightAndWrongCell();
                Invoke("endGame", 4f);
            }
        }
        /// <summary>
        /// Each frame runs three separate steps: the countdown, a one-shot round start when
        /// m_isPlay is set, and question scrolling while picks are allowed.
        /// </summary>
        private void Update()
        {
            if (this.isCountStart == true)
            {
                countTime -= Time.deltaTime;
                doCountTime(countTime);

                // At zero the round fails and the base class's time-over animation starts;
                // returning skips the rest of this frame.
                if (countTime <= 0f)
                {
                    isCountStart = false;
                    m_gameResult = CyviDorDef.GAME_RESULT_FAILED;
                    canChooseCell = false;
                    callPlayTimeOverAnimator();
                    return;
                }
            }

            if (m_isPlay == true)
            {
                // The flag is cleared before startGame, so each time it is set starts exactly one
                // round.
                m_isPlay = false;
                this.startGame();
            }

            if (canChooseCell == true)
            {
                playQuestionRun();
            }
        }

        //游戏开始
        private void startGame()
        {
            // Shows common string 882 in the question area and keeps picks disabled while the grid
            // is built.
            playShowLabelContent(false, LanguageConfig.instance.getCommonString(882));
            this.countTime = m_countSecs;

            //所有的列表数据重置
            if (this.selectedAnswerMap.Count > 0)
            {
                this.selectedAnswerMap.Clear();
            }
            // Order matters. Cells are parked and their GuessShape flags cleared before
            // randOrderCell sets isShow and isAnswer for the new round. The move indices must be
            // zero because randOrderCell starts the placement chain at showCells[0,0].
            resetRightAndWrongCell();
            resetRightWrongAnimatorPos();
            resetCellPos();

            moveRowIndex = 0;
            moveColIndex = 0;
            this.canChooseCell = false;
            randOrderCell();
        }

        /// <summary>
        /// 回答正确和错误动画隐藏
        /// </summary>
        private void resetRightAndWrongCell()
        {
            // Moves both result sprites back to the parking spot and hides them by depth.
            rightSprite.transform.localPosition = this.defaultPos;
            rightSprite.localDepth = LAYER_HIDDEN;
            wrongSprite.transform.localPosition = this.defaultPos;
            wrongSprite.localDepth = LAYER_HIDDEN;
        }

        private void setQuestionText(string question)
        {
            // The text goes out as a notification named CAMPUS_SHAPE_QUESTION_NOTI; this class
            // holds no label of its own.
            ApplicationFacade.instance.SendNotification("CAMPUS_SHAPE_QUESTION_NOTI", question);
        }

        private void playQuestionRun()
        {
            // Every 0.3 s the array shifts left by one and the first word moves to the end, giving
            // a marquee. For example, [a, b, c] becomes [b, c, a] and shows as "bca", because the
            // spaces used for splitting are not put back.
            if (Time.time - moveWordsTime > WORDS_TIME)
            {
                moveWordsTime = Time.time;
                int length = questionAry.Length;
                string firstWord = questionAry[0];
                for (int i = 0; i < length - 1; i++)
                {
                    questionAry[i] = questionAry[i + 1];
                }
                questionAry[length - 1] = firstWord;
                string quesText = string.Join(string.Empty, questionAry);
                setQuestionText(quesText);
            }
        }

        private void setAnswerText(string answer)
        {
            ApplicationFacade.instance.SendNotification("CAMPUS_SHAPE_ANSWER_NOTI", answer);
        }

        private void randOrderCell()
        {
            // The shuffled 80 indices; only the first 50 go on the board.
            int[] rand_cells_index = randCellIndex();
            int[] anw_x = new int[m_questionNum];
            int[] anw_y = new int[m_questionNum];
            // An answer is a grid slot, so the clone that lands on that slot in the layout below
            // becomes the answer.
            for (int i = 0; i < m_questionNum; ++i)
            {
                int index = getServerRandom();
                // A position already taken by an earlier question is drawn again, so every
                // question has its own slot and its own sprite.
                anw_x[i] = index % wCellNum;
                index = getServerRandom();
                anw_y[i] = index % cellColorNum;
                for (int k = 0; k < i; ++k)
                {
                    if (anw_x[k] == anw_x[i] && anw_y[k] == anw_y[i])
                    {
                        --i;
                        break;
                    }
                }
            }
            // Common string 883 starts the question. For each answer, string 884 is formatted with
            // the text so far plus the answer's color tag, color name, shape adjective and shape
            // name.
            question = LanguageConfig.instance.getCommonString(883);

            ConfigDataManagerCenter dataManager = ConfigDataManagerCenter.getInstance();
            for (int i = 0; i < wCellNum * hCellNum; ++i)
            {
                // Decodes a flat index: 37 gives color 37 / 16 = 2 and shape 37 % 16 = 5, i.e.
                // cells[2,5]. Board slot i = 23 is column 23 % 10 = 3, row 23 / 10 = 2.
                int index = rand_cells_index[i] / cellTypeNum;
                int shape_index = rand_cells_index[i] % cellTypeNum;
                int x = i % wCellNum;
                int y = i / wCellNum;

                showCells[y, x] = this.cells[index, shape_index];
                GuessShape cell = this.cells[index, shape_index].GetComponent<GuessShape>();
                // Stores (row, column) of the placed clone.
                cell.index = new Vector3(y, x, 0f);
                cell.isShow = true;

                // Answer positions are distinct, so a slot matches at most one ii.
                for (int ii = 0; ii < m_questionNum; ++ii)
                {
                    if(x == anw_x[ii] && y == anw_y[ii])
                    {
                        // Each answer gets its own word color, drawn with its color index as the
                        // offset.
                        GuessShapesColorConfigData shapeColor = (GuessShapesColorConfigData)dataManager.getData(ConfigDataManagerCenter.ConfigDataId.configData_GuessShapesColorConfigData, index);
                        GuessShapesConfigData shape = (GuessShapesConfigData)dataManager.getData(ConfigDataManagerCenter.ConfigDataId.configData_GuessShapesConfigData, shape_index);
                        //background color
                        wordsColor = randQuestionColor(index);
                        question = LanguageConfig.instance.getCommonString(884, question, wordsColor, 
                            shapeColor.getShapeColorName(), shape.getShapAdj(), shape.getShapeName());
                        // Answers are appended in board order as their slots are reached; the
                        // separator is left out only for the entry whose ii is last.
                        if(ii < m_questionNum - 1)
                        {
                            question = StringUtils.combine(question, " ， ");
                        }
                        answer[ii] = this.cells[index, shape_index];
                        if (DebugInfo.DEBUG)
                        {
                            DebugInfo.Log(string.Format("spriteY:\t{0}    spriteX:\t{1}\t{2}", index, shape_index, answer[ii].name));
                        }
                        cell.isAnswer = true;
                    }
                }
            }

            // Starts the placement chain. Its first step only tweens and schedules itself, so the
            // ending appended below is already in question when the final step shows it.
            playCellMoveShow();

            //题目结尾
            question = StringUtils.combine(question, " 。 。 。");
            // Split at spaces for the scrolling in playQuestionRun.
            questionAry = question.Split(' ');
        }

        //将所有的图形重置
        private void resetCellPos()
        {
            // Parks all 80 clones, not only the 50 shown, and clears their GuessShape round flags.
            for(int i = 0; i < cellColorNum; ++i)
            {
                for(int j = 0; j < cellTypeNum; ++j)
                {
                    this.cells[i, j].transform.localPosition = defaultPos;
                    GuessShape cell = this.cells[i, j].GetComponent<GuessShape>();
                    cell.index = defaultPos;
                    cell.isShow = false;
                    cell.isAnswer = false;
                }
            }
        }

        /// <summary>
        /// Only the depth is reset here; resetRightAndWrongCell also moves the sprites.
        /// </summary>
        private void resetRightWrongAnimatorPos()
        {
            wrongSprite.localDepth = LAYER_HIDDEN;
            rightSprite.localDepth = LAYER_HIDDEN;
        }

        //随机摆放图形
        private int[] randCellIndex()
        {
            // rand_copy refers to the same array as rand, so the shuffle works in place and each
            // round starts from the previous order. Each position i is swapped with a random
            // position in 0..79.
            int len = rand.Length;
            int[] rand_copy = this.rand;
            for (int i = 0; i < len; ++i)
            {
                int index = getServerRandom() % len;
                int tmp = rand_copy[index];
                rand_copy[index] = rand_copy[i];
                rand_copy[i] = tmp;
            }
            return rand_copy;
        }

        //可以选择摆放图形
        private void playShowLabelContent(bool canChoose, string content)
        {
            this.canChooseCell = canChoose;
            setQuestionText(content);
        }

        //还原摆放图形，从左到右从上到下
        private void playCellMoveBack()
        {
            // Walks the grid backwards, columns 9 to 0 in each row and rows 4 to 0, parking one
            // cell every 0.1 s. It starts from the (4, 9) values left by playCellMoveShow and
            // calls endGame after showCells[0,0].
            if (moveRowIndex < 0)
            {
                moveColIndex--;
                moveRowIndex = wCellNum - 1;
            }

            if (moveColIndex < 0)
            {
                moveColIndex = 0;
                moveRowIndex = 0;
                endGame();
            }
            else
            {
                tweenMove(showCells[moveColIndex, moveRowIndex].gameObject, this.defaultPos);
                moveRowIndex--;
                Invoke("playCellMoveBack", 0.1f);
            }
        }

        //逐条摆放
        private void playCellMoveShow()
        {
            //每条moveRowIndex加1，如果moveRowIndex＝10则说明每排摆放完毕，moveRowIndex调至0，moveColIndex加1
            if (moveRowIndex >= wCellNum)
            {
                moveColIndex++;
                moveRowIndex = 0;
            }

            //如果moveColIndex等于5则说明5排图片全部摆放完毕，moveColIndex及moveRowIndex全部置为最大
            if (moveColIndex >= hCellNum)
            {
                // Leaves the indices on the last cell (row 4, column 9), where playCellMoveBack
                // begins. Then the question is shown, picks are enabled and the countdown starts.
                moveColIndex = hCellNum - 1;
                moveRowIndex = wCellNum - 1;
                playShowLabelContent(true, question);

                this.isCountStart = true;
            }
            else
            {
                //每条摆放
                tweenMove(showCells[moveColIndex, moveRowIndex].gameObject, cellPos[moveColIndex, moveRowIndex]);
                moveRowIndex++;
                // One cell per 0.05 s, so the 50 placements take about 2.5 s; each tween lasts the
                // same CELL_MOVE_SEC.
                Invoke("playCellMoveShow", CELL_MOVE_SEC);
            }
        }

        //摆放动画
        public void tweenMove(GameObject obj, Vector3 pos)
        {
            // A TweenPosition already on the object is reused and restarted from the object's
            // current local position.
            TweenPosition tweenPos = obj.GetComponent<TweenPosition>();
            if (tweenPos == null)
            {
                tweenPos = obj.AddComponent<TweenPosition>();
            }
            tweenPos.from = obj.transform.localPosition;
            tweenPos.to = pos;
            tweenPos.style = UITweener.Style.Once;
            tweenPos.duration = CELL_MOVE_SEC;
            tweenPos.PlayForward();
        }

        //选择随机颜色
        private string randQuestionColor(int color)
        {
            //随机生成颜色，不能和背景颜色一样
            string[] color_code = GuessShapesColorConfigData.getColorCode();
            // Offsetting by the answer's own color index keeps the result in 0..len−1. With len 6,
            // a draw of 10 and color 3: 10 % 6 = 4, then (4 + 3) % 6 = 1.
            int len = color_code.Length;
            int index = getServerRandom();
            index = index % len;
            //去除背景颜色
            index = (index + color) % len;

            // Wrapped as [code] so it can sit in the question text as a color tag.
            string word_color = StringUtils.combine("[", color_code[index].ToString(), "]");
            return word_color;
        }

        //当选中时播放
        private void playShapeRotateAnimation(UISpriteWrapper cell, bool isRight)
        {
            // Set before the spin so the finish handler finds this cell.
            this.selectObject = cell;
            TweenRotation tweenRotation = cell.GetComponent<TweenRotation>();
            if (tweenRotation == null)
            {
                tweenRotation = cell.gameObject.AddComponent<TweenRotation>();
            }
            tweenRotation.from = Vector3.zero;
            tweenRotation.to = new Vector3(0f, 360f, 0f);
            //成功的情况
            if (isRight)
            {
                // SetOnFinished replaces earlier handlers on a reused tween, so each spin fires
                // only its own finish handler.
                tweenRotation.SetOnFinished(new EventDelegate(this, "playRightRotateAnimation"));
            }
            else
            {
                //失败的情况
                tweenRotation.SetOnFinished(new EventDelegate(this, "playWrongRotateAnimation"));
            }
            // A full 0.8 s turn about Y that ignores the time scale.
            tweenRotation.style = UITweener.Style.Once;
            tweenRotation.duration = 0.8f;
            tweenRotation.tweenGroup = 0;
            tweenRotation.ignoreTimeScale = true;
            tweenRotation.PlayForward();
        }
        //选择正确时播放
        private void playRightRotateAnimation()
        {
            GuessShape cell = selectObject.GetComponent<GuessShape>();
            // The result sprite ani_{color}_1 matches the picked cell's color. It is placed at the
            // cell's world position and shown, while the cell itself is parked and leaves the
            // board.
            rightSprite.spriteName = string.Format("ani_{0}_1", cell.cellX);
            rightSprite.transform.position = selectObject.transform.position;
            //可视
            rightSprite.localDepth = LAYER_CELL;

            //图形消失
            selectObject.transform.localPosition = this.defaultPos;
            //for rightSprite
            TweenScale tweenScale = rightSprite.gameObject.GetComponent<TweenScale>();
            if (tweenScale == null)
            {
                tweenScale = rightSprite.gameObject.AddComponent<TweenScale>();
            }
            // Grows from 5% width to full size over 0.4 s.
            tweenScale.from = new Vector3(0.05f, 1f, 1f);
            tweenScale.to = Vector3.one;
            tweenScale.duration = 0.4f;
            tweenScale.PlayForward();

            // The sound choice reads m_gameResult when it runs 0.5 s later.
            Invoke("playAudioSound", 0.5f);
        }
        //选择失败时播放
        private void playWrongRotateAnimation()
        {
            GuessShape cell = selectObject.GetComponent<GuessShape>();
            // Same steps as the right case, with ani_{color}_0.
            wrongSprite.spriteName = string.Format("ani_{0}_0", cell.cellX);
            wrongSprite.transform.position = selectObject.transform.position;
            //可视
            wrongSprite.localDepth = LAYER_CELL;

            //图形消失
            selectObject.transform.localPosition = this.defaultPos;
             //for wrongSprite
            TweenScale tweenScale = wrongSprite.gameObject.GetComponent<TweenScale>();
            if (tweenScale == null)
            {
                tweenScale = wrongSprite.gameObject.AddComponent<TweenScale>();
            }
            tweenScale.from = new Vector3(0.05f, 1f, 1f);
            tweenScale.to = Vector3.one;
            tweenScale.duration = 0.4f;
            // When the wrong sprite finishes scaling, every answer not yet found is spun as
            // correct.
            tweenScale.AddOnFinished(new EventDelegate(this, "playAllRightShapeAnimation"));
            tweenScale.PlayForward();

            Invoke("playAudioSound", 0.5f);
        }

        /// <summary>
        /// Plays the win sound when m_gameResult is success and the lose sound for any other value.
        /// </summary>
        private void playAudioSound()
        {
            //点击结果是成功时候的播放
            if (m_gameResult == CyviDorDef.GAME_RESULT_SUCCESS)
            {
                AppCC.instance.audioApplicationController().playUISound(audioId_win);
            }
            else
            {
                AppCC.instance.audioApplicationController().playUISound(audioId_lose);
            }
        }    

        //所有图片选中正确置动画
        private void playAllRightShapeAnimation()
        {
            // Each missing answer is added to selectedAnswerMap before its spin, so a second call
            // skips it. All spins start in the same frame, and selectObject is left pointing at
            // the last one started.
            foreach (UISpriteWrapper cell in answer)
            {
                if (!selectedAnswerMap.ContainsKey(cell.name))
                {
                    selectObject = cell;
                    selectedAnswerMap.Add(cell.name, 1);
                    playShapeRotateAnimation(selectObject, true);
                }
            }
        }

    }
}
