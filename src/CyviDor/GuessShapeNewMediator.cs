/*
 * Runs one round of a shape-and-colour guessing game on a 5 by 10 grid. Initialisation builds all
 * 80 colour/shape items once, parks them off-screen and precomputes the 50 grid positions. When
 * m_isPlay is set, Update calls startGame, which resets state and shuffles items into the grid
 * using server-supplied random numbers. It also picks the answer items and composes the question
 * text. Cells then fly in one by one, and only after the last one lands do clicks count and the
 * countdown run. A click on an answer flips it and counts it, while any other click loses the
 * round; the win, loss and time-up paths each reveal results and call or schedule endGame.
 */
using System.Collections.Generic;
using System;
namespace CyviDor
{
    public partial class GuessShapeNewMediator : BaseGameMediator
    {
        /// <summary>
        /// Grid columns; together with hCellNum rows this gives the 50 visible slots that
        /// randOrderCell fills.
        /// </summary>
        private  const int wCellNum = 10;
        private  const int hCellNum = 5;
        private  const int cellColorNum = 5;
        /// <summary>
        /// Shape variants per colour; an item's pool number is colour * 16 + shape, so the pool
        /// holds 5 * 16 = 80 items.
        /// </summary>
        private  const int cellTypeNum = 16;
        /// <summary>
        /// Every item, indexed [colour, shape]; built once in initBaseInner and reused each round.
        /// </summary>
        private GuessShapeItem[,] cells ;
        /// <summary>
        /// Items currently on the grid, indexed [row, column]; filled by randOrderCell and walked
        /// by the move-in and move-out animations.
        /// </summary>
        private GuessShapeItem[,] showCells;
        /// <summary>
        /// Permutation of the pool numbers 0..79, reshuffled in place each round; only its first 50
        /// entries are placed.
        /// </summary>
        private int[] rand;
        private const float cellWidth = 70; //constant  cell width
        private const float cellHeight = 70;    //constant cell height
        /// <summary>
        /// Off-screen parking spot for hidden items and result markers; set in initBaseInner.
        /// </summary>
        private UnityEngine.Vector3 defaultPos = UnityEngine.Vector3.zero;
        /// <summary>
        /// Slot centres indexed [row, column], matching showCells.
        /// </summary>
        private UnityEngine.Vector3[,] cellPos;//cell cluster calculated position
        private bool isCountStart;
        private float countTime = 10.0f;
        /// <summary>
        /// Answer items, one per question slot; two slots can hold the same item, so they are
        /// compared by name or counted through distinctAnswerCount.
        /// </summary>
        private GuessShapeItem[] answer;
        private  const float labelHeight = 80f;
        private string question = string.Empty;
        private int answerSpriteX = -1;
        private int answerSrpiteY = -1;
        private int m_questionNum;
        public string audioId_win = string.Empty;
        public string audioId_lose = string.Empty;
        public string audioId_move = string.Empty;
        private const int LAYER_HIDDEN = 0;
        private const int LAYER_BACK = 1;
        private const int LAYER_CELL = 20;
        private float paddingWidth = 300;
        private float paddingHeight = 50;
        private int loopTimes;
        /// <summary>
        /// Walks the grid columns 0..9 during the move animations, paired with moveColIndex, which
        /// walks the rows 0..4.
        /// </summary>
        private int moveRowIndex = 0;
        private int moveColIndex = 0;
        private bool canChooseCell;
        private const float CELL_MOVE_SEC = 0.05f;
        private int m_loopTimes = 0;
        /// <summary>
        /// Names of answer items found or revealed so far; keyed by name, so the same item counts
        /// once however often it is clicked.
        /// </summary>
        private Dictionary<string, int> selectedAnswerMap;
        public List<UIWrapper> resultRightItem;
        public List<UISpriteWrapper> resultRightBg;
        public List<UIWrapper> resultWrongItem;
        public List<UISpriteWrapper> resultWrongBg;
        public GuessShapeItem tmpSprite;
        private int selectX;
        private int selectY;//selected cell x, y index
        /// <summary>
        /// Counts finished correct-flip animations and picks the next result marker in
        /// playRightRotateAnimation.
        /// </summary>
        private int m_whichWin;
        private GuessShapeItem selectObject;
        private const float WORDS_TIME = 0.3f;
        private string wordsColor = string.Empty;
        private float moveWordsTime = 0.0f;
        /// <summary>
        /// Question split on spaces; rotated in place by playQuestionRun for the marquee.
        /// </summary>
        private string[] questionAry;
        /// <summary>
        /// Correct items in the order their flips began, read in step with m_whichWin.
        /// </summary>
        System.Collections.Generic.List<GuessShapeItem> selectObjects = new System.Collections.Generic.List<GuessShapeItem>();
        public GuessShapeNewMediator()
        {
        }

        void Start()
        {
            initBase();
        }

        protected override void initBaseInner()
        {
            base.initBaseInner();
            // Parks items far outside the window while keeping this object's depth.
            defaultPos = new UnityEngine.Vector3(800,800,gameObject.transform.localPosition.z);
            selectedAnswerMap = new Dictionary<string, int>();
            int gameId = AppCC.instance.campusApplicationcontroller().getGameId();
            // Two-step config lookup: the template entry for the current game gives the id of the
            // shape config, which supplies how many shapes the question asks for.
            CampusGameTempleteConfigData gameConfigData = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(94, gameId);
            GameShapeConfigData dialectsConfigData = (GameShapeConfigData)ConfigDataManagerCenter.getInstance().getData(98, gameConfigData.getGameId());
            m_questionNum = dialectsConfigData.getShapeNum();
            answer = new GuessShapeItem[m_questionNum];
            showCells = new GuessShapeItem[hCellNum, wCellNum];
            rand = new int[80];
            for (int i = 0; i < 80; i++)
            {
                rand[i] = i;
            }
            cells = new GuessShapeItem[hCellNum, cellTypeNum];
            for (int i = 0; i < hCellNum; ++i)
            {
                for (int j = 0; j < cellTypeNum; ++j)
                {
                    if (i == 0 && j == 0)
                    {
                        // The template item itself becomes cell [0,0], so 79 clones are made
                        // rather than 80.
                        cells[i, j] = tmpSprite;
                    }
                    else
                    {
                        cells[i, j] = (GuessShapeItem)UnityEngine.Object.Instantiate(tmpSprite);
                    }
                    ((UISprite)cells[i, j].shapeSp).spriteName = StringUtils.combine("s_", j);
                    ((UISprite)cells[i, j].colorSp).spriteName = StringUtils.combine("c_", i);
                    // onShapeClick parses this "cell_colour_shape" name back into selectX and
                    // selectY, so it must stay three underscore-separated parts.
                    cells[i, j].name = StringUtils.combine("cell_", new object[] { i, "_", j });
                    
                    // A collider is needed for clicks to reach the listener; one sized to a cell
                    // is added only if the item has none.
                    UnityEngine.BoxCollider cellBC = cells[i, j].GetComponent<UnityEngine.BoxCollider>();
                    if (cellBC == null)
                    {
                        cellBC = cells[i, j].gameObject.AddComponent<UnityEngine.BoxCollider>();
                        cellBC.size = new UnityEngine.Vector3(cellWidth, cellHeight, 0);
                    }
                    // cellX keeps the colour index; the result animations build their "ani_"
                    // sprite name from it.
                    cells[i, j].cellX = i;
                    cells[i, j].transform.localPosition = defaultPos;
                    cells[i, j].transform.parent = base.gameObject.transform;
                    cells[i, j].scaleX = 1f;
                    cells[i, j].scaleY = 1f;
                    cells[i, j].shapeSp.snap();
                    cells[i, j].colorSp.snap();


                    UIEventListener listener = UIEventListener.Get(cells[i, j].gameObject);
                    listener.onClick = onShapeClick;
                }
            }
            cellPos = new UnityEngine.Vector3[hCellNum, wCellNum];
            float halfScreenWidth = GameCommonInfo.DEFAULT_GAME_WINDOW_WIDTH / 2;
            float halfScreenHeight = GameCommonInfo.DEFAULT_GAME_WINDOW_HEIGHT / 2;
            // 700 is the width of 10 cells of 70, so half the remaining width centres the grid
            // horizontally.
            paddingWidth = GameCommonInfo.DEFAULT_GAME_WINDOW_WIDTH - 700;
            paddingHeight = GameCommonInfo.DEFAULT_GAME_WINDOW_HEIGHT - 465;
            for (int i = 0; i < wCellNum; ++i)
            {
                for (int j = 0; j < hCellNum; ++j)
                {
                    // Example for column 0: (W - 700)/2 + 35 - W/2 = -315, and column 9 gives 315,
                    // so the grid is centred on x = 0.
                    float tempX = (paddingWidth * 0.5f) + (i + 0.5f) * cellWidth - halfScreenWidth;
                    // Rows rise by 70 from the bottom; row 0 sits at (H - 465) - H/2 + 35 + 20,
                    // the 35 being half of cellWidth, which equals cellHeight.
                    float tempY = paddingHeight + (j) * cellHeight - halfScreenHeight + (cellWidth * 0.5f) + 20;
                    cellPos[j, i] = new UnityEngine.Vector3(tempX, tempY, gameObject.transform.localPosition.z);
                }
            }
        }

        protected override void prepare4NewSetInner()
        {
            isCountStart = false;
        }

        void Update()
        {
            if (isCountStart)
            {
                // Decrements by frame time; on reaching zero the round is lost, input stops and
                // the time-over animator plays.
                countTime -= UnityEngine.Time.deltaTime;
                doCountTime(countTime, false);
               
                if (countTime <= 0.0f)
                {
                    isCountStart = false;
                    m_gameResult = 0;
                    canChooseCell = false;
                    callPlayTimeOverAnimator();
                    return;
                }
            }
            if (m_isPlay)
            {
                // Cleared before startGame so each request starts exactly one round.
                m_isPlay = false;
                startGame();
            }
            if(canChooseCell)
            {
                // The marquee runs only while clicks are accepted, that is after all cells have
                // landed.
                playQuestionRun();
            }

        }

        private void onShapeClick(UnityEngine.GameObject sprite)
        {
            if (canChooseCell)
            {
                // Both canChooseCell and the base check canBeOp must allow input before a click
                // counts.
                if (canBeOp())
                {
                    string name = sprite.name;
                    if (!string.IsNullOrEmpty(name) && name.IndexOf('_') > 0)
                    {
                        string[] data = name.Split('_');
                        if (data.Length == 3 && data[0] == "cell")
                        {
                            // Example: "cell_2_5" gives selectX 2 (colour) and selectY 5 (shape),
                            // which index cells directly.
                            selectX = int.Parse(data[1]);
                            selectY = int.Parse(data[2]);
                            bool isRight = false;
                            for (int i = 0; i < m_questionNum; ++i)
                            {

                                // All answer slots are checked, so a cell held by two slots is
                                // matched, and flipped, once for each.
                                if (name == answer[i].name)
                                {
                                    isRight = true;
                                    selectedAnswerMap[name] = 1;
                                    playShapeRotateAnimation(cells[selectX, selectY], true, i);
                                    // Win requires every distinct answer name; two answer slots
                                    // sharing a cell count as one.
                                    if (selectedAnswerMap.Count == distinctAnswerCount())
                                    {
                                        isCountStart = false;
                                        m_gameResult = 1;
                                        canChooseCell = false;
                                        // Win: timer and input stop, the sound is delayed 0.5 s,
                                        // and endGame waits 1 s, or 3 s after hiding the markers
                                        // when checkLastTime is true.
                                        Invoke("playAudioSound", 0.5f);
                                        tellServerResult(false);
                                        if (!checkLastTime())
                                        {
                                            Invoke("endGame", 1.0f);
                                        }
                                        else
                                        {
                                            resetRightAndWrongCell();
                                            Invoke("endGame", 3);
                                        }
                                        return;
                                    }
                                }
                            }
                            if (!isRight)
                            {
                                // Any non-answer click loses at once; the wrong flip then reveals
                                // the remaining answers through playWrongRotateAnimation.
                                m_gameResult = 0;
                                playShapeRotateAnimation(cells[selectX, selectY], false, 0);
                                isCountStart = false;
                                canChooseCell = false;
                                tellServerResult(false);
                                // The delays of 1.8 s or 4 s, longer than on a win, leave time for
                                // the wrong marker and the reveal flips.
                                if (!checkLastTime())
                                {
                                    Invoke("endGame", 1.8f);
                                }
                                else
                                {
                                    Invoke("endGame", 4);
                                }
                                return;
                            }
                        }
                    }
                }
            }
        }

        protected override void playTimeUpAnswerInner()
        {
            // Flips every answer not yet found, then ends the round now or, when checkLastTime is
            // true, hides the markers and waits 4 s.
            playAllRightShapeAnimation();
            if (!checkLastTime())
            {
                endGame();
            }
            else
            {
                resetRightAndWrongCell();
                Invoke("endGame", 4);
            }
        }

        private void startGame()
        {
            // Sent with canChoose false, so it goes out as a plain title notification and clicks
            // stay off.
            playShowLabelContent(false, LanguageConfig.instance.getCommonString(882));
            // The countdown is reloaded here but only starts running once the cells have landed.
            countTime = m_countSecs;
            
            if (selectedAnswerMap.Count > 0)
            {
                selectedAnswerMap.Clear();
            }
            m_whichWin = 0;
            selectObjects.Clear();
            resetRightAndWrongCell();
            resetRightWrongAnimatorPos();
            // Must run before randOrderCell: it clears isShow and isAnswer, which randOrderCell
            // then sets for this round.
            resetCellPos();
            // Restarts the move-in walk at the first row and column.
            moveRowIndex = 0;
            moveColIndex = 0;
            canChooseCell = false;
            randOrderCell();
        }

        private int distinctAnswerCount()
        {
            // Example: answers named A, B, A give a set of 2, so finding A and B wins.
            HashSet<string> names = new HashSet<string>();
            for (int i = 0; i < m_questionNum; ++i)
            {
                names.Add(answer[i].name);
            }
            return names.Count;
        }

        private void resetRightAndWrongCell()
        {
            // Unlike resetRightWrongAnimatorPos, this also parks the markers off-screen.
            for (int i = 0; i < resultRightItem.Count; i++)
            {
                resultRightItem[i].transform.localPosition = defaultPos;
                resultRightItem[i].hide();
            }
            for (int i = 0; i < resultWrongItem.Count; ++i)
            {
                resultWrongItem[i].transform.localPosition = defaultPos;
                resultWrongItem[i].hide();
            }
        }
        
        private void setQuestionText(string question)
        {

            // During play the text goes out with the question count in m_key and the shape config
            // id in m_value; otherwise as a bare title string.
            if (canChooseCell)
            {
                KeyValueVO valueVo = new KeyValueVO(0, 0);
                valueVo.m_param = question;
                valueVo.m_key = m_questionNum;
                CampusGameTempleteConfigData gameConfigData = (CampusGameTempleteConfigData)ConfigDataManagerCenter.getInstance().getData(94, m_gameId);
                GameShapeConfigData dialectsConfigData = (GameShapeConfigData)ConfigDataManagerCenter.getInstance().getData(98, gameConfigData.getGameId());
                valueVo.m_value = dialectsConfigData.getId();
                ApplicationFacade.instance.SendNotification("CAMPUS_SHAPE_QUESTION_NOTI", valueVo);
            }
            else
            {
                ApplicationFacade.instance.SendNotification("CAMPUS_SHAPE_TITLE_NOTI", question);
            }
            
        }

        private void setAnswerText(string answer)
        {
            ApplicationFacade.instance.SendNotification("CAMPUS_SHAPE_ANSWER_NOTI", answer);
        }
        
        private void randOrderCell()
        {
            int[] randit = randCellIndex();
            int[] randXIndex = new int[m_questionNum];
            int[] randYIndex = new int[m_questionNum];
            for (int i = 0; i < m_questionNum; ++i)
            {
                // Each question slot draws a grid slot: a column 0..9 and a row 0..4 from server
                // randoms.
                int randomValue = (getServerRandom()); 
                randXIndex[i] = randomValue % wCellNum;
                randomValue = (getServerRandom());
                randYIndex[i] = randomValue % hCellNum;
            }
            question = LanguageConfig.instance.getCommonString(883);
            ConfigDataManagerCenter ccdm = ConfigDataManagerCenter.getInstance(); 
            // Places the first 50 shuffled pool numbers in grid order, row by row.
            for(int i = 0 ; i < 50 ; ++i){
                int poolValue = randit[i];
                // Example: pool number 37 gives colour 37/16 = 2 and shape 37%16 = 5; at i = 23 it
                // lands in row 2, column 3.
                int spriteY = poolValue/cellTypeNum;
                int spriteX = poolValue%cellTypeNum;
                
                int cellIndex = i%wCellNum;
                int cellColorIndex = i/wCellNum;
                showCells[cellColorIndex, cellIndex] = cells[spriteY,spriteX];
                // index records the item's grid row and column.
                cells[spriteY,spriteX].index =  new UnityEngine.Vector3(cellColorIndex, cellIndex, 0);
                cells[spriteY,spriteX].isShow = true;
                
                for (int j = 0; j < m_questionNum; ++j)
                {
                    // Each grid slot is visited once, so every question slot whose drawn position
                    // is in range gets the item placed there; equal draws give two slots the same
                    // item.
                    if(cellIndex == randXIndex[j] && cellColorIndex == randYIndex[j]){
                        GuessShapesColorConfigData colorConfigData = (GuessShapesColorConfigData)ConfigDataManagerCenter.getInstance().getData(58, spriteY);
                        GuessShapesConfigData shapeConfigData = (GuessShapesConfigData)ConfigDataManagerCenter.getInstance().getData(59, spriteX);
                        // The phrase's text colour is drawn per answer and offset by its colour
                        // index.
                        wordsColor = randQuestionColor(spriteY);
                        question = LanguageConfig.instance.getCommonString(884, question, wordsColor, colorConfigData.getShapeColorName(), shapeConfigData.getShapAdj(), shapeConfigData.getShapeName());
                        // A separator follows every slot index except the last.
                        if (j < m_questionNum - 1)
                        {
                            question = StringUtils.combine(question, new object[]{" ， "});
                        }
                        answer[j] = cells[spriteY, spriteX];
                        if (DebugInfo.DEBUG)
                        {
                            DebugInfo.Log(string.Format("spriteY:\t{0}    spriteX:\t{1}\t{2}",spriteY, spriteX,answer[j].name));
                        }
                        cells[spriteY, spriteX].isAnswer = true;
                    }
                }
            }
            // The walk reads question only after its last step, which runs in later Invoke calls,
            // so the suffix appended below is still included.
            playCellMoveShow();
            question = StringUtils.combine(question, " 。 。 。");
            // Splitting on spaces gives the word units the marquee rotates.
            questionAry = question.Split(' ');
        }

        private void resetCellPos()
        {
            for (int i = 0; i < hCellNum; ++i)
            {
                for (int j = 0; j < cellTypeNum; ++j)
                {
                    // index is reset to defaultPos too, so a hidden item's index is not a grid
                    // position.
                    cells[i,j].transform.localPosition = defaultPos;
                    cells[i, j].index = defaultPos;
                    cells[i, j].isShow = false;
                    cells[i, j].isAnswer = false;
                }
            }
        }

        private void resetRightWrongAnimatorPos()
        {
            for (int i = 0; i < resultRightItem.Count; i++)
            {
                resultRightItem[i].hide();
            }
            for (int i = 0; i < resultWrongItem.Count; ++i)
            {
                resultWrongItem[i].hide();
            }
        }

        /// <summary>
        /// generate cell index
        /// </summary>
        /// <returns> cell index </returns>
        private int[] randCellIndex()
        {
            int itemsTotal = 80;
            // This is the same array as rand, so the shuffle is kept and reshuffled again next
            // round.
            int[] randit = rand;
            for (int i = 0; i < itemsTotal; ++i)
            {
                // Each step swaps two entries, so the result stays a permutation of 0..79.
                int rnd = getServerRandom() % itemsTotal;
                int temp = randit[rnd];
                randit[rnd] = randit[i];
                randit[i] = temp;
            }
            return randit; 
        }

        private void playShowLabelContent(bool canChoose, string content)
        {
            // Set before setQuestionText, which picks its notification by canChooseCell.
            canChooseCell = canChoose;
            if (canChooseCell)
            {
                showDoingState();
            }
            setQuestionText(content);
        }

        /// <summary>
        /// Walks the grid backwards from where playCellMoveShow leaves its cursors (row 4, column
        /// 9), sending one cell off-screen every 0.1 s and calling endGame after row 0, column 0.
        /// </summary>
        private void playCellMoveBack()
        {
            if (moveRowIndex < 0)
            {
                --moveColIndex;
                moveRowIndex = wCellNum - 1;
            }
            if (moveColIndex < 0)
            {
                moveColIndex = 0;
                moveRowIndex = 0;
                endGame();
                return;
            }
            tweenMove(showCells[moveColIndex, moveRowIndex].gameObject, defaultPos);
            --moveRowIndex;
            Invoke("playCellMoveBack", 0.1f);
        }

        /// <summary>
        /// Places one cell per call, column by column then row by row, every CELL_MOVE_SEC, so 50
        /// cells take about 2.5 s; after the last it parks the cursors on the final slot, enables
        /// clicks with the full question and starts the countdown.
        /// </summary>
        private void playCellMoveShow()
        {
            if(moveRowIndex >= wCellNum)
            {
                ++moveColIndex;
                moveRowIndex = 0;
            }
            if (moveColIndex >= hCellNum)
            {
                moveColIndex = 4;
                moveRowIndex = 9;
                playShowLabelContent(true, question);
                isCountStart = true;
                return;
            }
            AppCC.instance.audioApplicationController().playUISound(audioId_move, SoundTrack.PlayStyle.Common, false, false);
            tweenMove(showCells[moveColIndex, moveRowIndex].gameObject, cellPos[moveColIndex, moveRowIndex]);
            ++moveRowIndex;
            Invoke("playCellMoveShow", CELL_MOVE_SEC);
        }
        
        /// <summary>
        /// The tween lasts as long as the step interval, so each cell arrives as the next one
        /// starts; any existing TweenPosition is reused.
        /// </summary>
        public void tweenMove(UnityEngine.GameObject obj, UnityEngine.Vector3 pos)
        {
            TweenPosition tween = obj.GetComponent<TweenPosition>();
            if (tween == null)
            {
                tween = obj.AddComponent<TweenPosition>();
            }
            tween.from = obj.transform.localPosition;
            tween.to = pos;
            tween.style = UITweener.Style.Once;
            tween.duration = CELL_MOVE_SEC;
            tween.PlayForward();
        }

        /// <summary>
        /// Example with 5 codes, a random 7 and colour 3: 7 % 5 = 2, then (2 + 3) % 5 = 0, so code
        /// 0 is returned wrapped in square brackets.
        /// </summary>
        private string randQuestionColor(int color)
        {
            string[] colorAary = GuessShapesColorConfigData.getColorCode();
            int colorLen = colorAary.Length;
            int randColor = getServerRandom();
            randColor %= colorLen;
            randColor = (randColor + color) % colorLen;
            string colorCode = colorAary[randColor].ToString();
            colorCode = StringUtils.combine("[", StringUtils.combine(colorCode, "]"));
            return colorCode;
        }
        
        /// <summary>
        /// One full turn about Y in 0.8 s, unaffected by time scale; correct items are queued in
        /// selectObjects for their finish callback, a wrong one is read back through selectObject.
        /// </summary>
        private void playShapeRotateAnimation(GuessShapeItem cell, bool isRight, int which)
        {
            selectObject = cell;
            TweenRotation rotation = cell.GetComponent<TweenRotation>();
            if(rotation == null)
            {
                rotation = cell.gameObject.AddComponent<TweenRotation>();
            }
            rotation.from = new UnityEngine.Vector3(0, 0, 0);
            rotation.to = new UnityEngine.Vector3(0, 360, 0);
            if(isRight)
            {
                selectObjects.Add(selectObject);
                rotation.SetOnFinished(new EventDelegate(this, "playRightRotateAnimation"));
            }else
            {
                rotation.SetOnFinished(new EventDelegate(this, "playWrongRotateAnimation"));
            }
            // Rewound so a reused tween plays from 0 again.
            rotation.ResetToBeginning();
            rotation.style = UITweener.Style.Once;
            rotation.duration = 0.8f;
            rotation.tweenGroup = 0;
            rotation.ignoreTimeScale = true;
            rotation.PlayForward();
        }

        private void playRightRotateAnimation()
        {
            // The counter advances even when out of range, so the n-th finished flip pairs with
            // the n-th queued item and the n-th marker.
            int index = m_whichWin;
            m_whichWin++;
            if (index >= resultRightItem.Count || index >= selectObjects.Count)
            {
                return;
            }
            resultRightBg[index].spriteName = string.Format("ani_{0}", selectObjects[index].cellX);
            resultRightItem[index].show();
            // World position is copied, so the marker covers the cell whatever its parent.
            resultRightItem[index].transform.position = selectObjects[index].transform.position;
            resultRightItem[index].localDepth = LAYER_CELL;
            TweenScale scaleTween = resultRightItem[index].gameObject.GetComponent<TweenScale>();
            if (scaleTween == null)
            {
                scaleTween = resultRightItem[index].gameObject.AddComponent<TweenScale>();
            }
            // Starting thin on x makes the marker appear to open out.
            scaleTween.from = new UnityEngine.Vector3(0.05f, 1, 1);
            scaleTween.to = UnityEngine.Vector3.one;
            scaleTween.duration = 0.4f;
            scaleTween.ResetToBeginning();
            scaleTween.PlayForward();
        }

        private void playWrongRotateAnimation()
        {
            // A round allows only one wrong click, since input stops after it, so marker 0 is
            // always used.
            int index = 0;
            resultWrongBg[index].spriteName = string.Format("ani_{0}", selectObject.cellX);
            resultWrongItem[index].show();
            resultWrongItem[index].transform.position = selectObject.transform.position;
            resultWrongItem[index].localDepth = LAYER_CELL;
            // The wrong item leaves the grid and the marker takes its place.
            selectObject.transform.localPosition = defaultPos;
            TweenScale scaleTween = resultWrongItem[index].gameObject.GetComponent<TweenScale>();
            if (scaleTween == null)
            {
                scaleTween = resultWrongItem[index].gameObject.AddComponent<TweenScale>();
            }
            scaleTween.from = new UnityEngine.Vector3(0.05f, 1, 1);
            scaleTween.to = UnityEngine.Vector3.one;
            scaleTween.duration = 0.4f;
            scaleTween.ResetToBeginning();
            // When the marker finishes, the missing answers are revealed.
            scaleTween.AddOnFinished(new EventDelegate(this, "playAllRightShapeAnimation"));
            scaleTween.PlayForward();
        }

        private void playAudioSound()
        {
            // Chosen from m_gameResult at call time; the reveal paths run after it was set to 0,
            // so they play the lose sound.
            if (m_gameResult == 1)
            {
                AppCC.instance.audioApplicationController().playUISound(audioId_win, false, false);
            }else
            {
                AppCC.instance.audioApplicationController().playUISound(audioId_lose, false, false);
            }
        }

        private void playAllRightShapeAnimation()
        {
            int i = 0;
            foreach(GuessShapeItem item in answer)
            {
                // Skips answers already found; adding each revealed name also keeps a cell shared
                // by two slots from flipping twice.
                if (selectedAnswerMap.ContainsKey(item.name))
                {
                    i++;
                    continue;
                }
                else
                {
                    selectObject = item;
                    selectedAnswerMap.Add(item.name, 1);
                    playShapeRotateAnimation(selectObject, true, i);
                    i++;
                }
            }
            Invoke("playAudioSound", 0.5f);
        }

        private void playQuestionRun()
        {
            // Rotates the question one word to the left every WORDS_TIME seconds, moving the first
            // word to the end to make a marquee.
            if (questionAry == null || questionAry.Length == 0)
            {
                return;
            }
            // Steps at most once per WORDS_TIME, timed from the previous step.
            if (UnityEngine.Time.time - moveWordsTime > WORDS_TIME)
            {
                moveWordsTime = UnityEngine.Time.time;
                int length = questionAry.Length;
                string firstWord = questionAry[0];
                for (int i = 0; i < length - 1; i++)
                {
                    questionAry[i] = questionAry[i + 1];
                }
                questionAry[length - 1] = firstWord;
                // Words are joined without spaces; example: [A, B, C] shows as "BCA" after one
                // step.
                string quesText = string.Join(string.Empty, questionAry);
                setQuestionText(quesText);
            }
        }
    }
}
