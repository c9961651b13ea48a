/*
 * Turns tween script text into a UITweenDataQueue that plays its items in order, and resolves
 * agent names used inside script expressions. Lines beginning with "common" set shared defaults
 * and the final play style. Variable-syntax lines become expression tweens. Conditional structure
 * lines build nested branch queues carrying expression conditions. All other lines become
 * animation or expression tweens. One lazily created instance registers itself with UIVariablePool
 * so expressions can read positions of the player, the team captain or scene script agents.
 */
using UnityEngine;
using System.Collections.Generic;
using CyviDor;

/// <summary>
/// 动画脚本解析器（ 逻辑控制处理部分） 
/// </summary>
public class UITweenAdvParser
{
    /// <summary>
    /// 脚本解析模块
    /// </summary>
    private UIScriptParser m_scriptParser = new UIScriptParser();

    /// <summary>
    /// Registering the handler here means agent lookups work once the singleton exists. The
    /// instance property creates it on first access.
    /// </summary>
    public UITweenAdvParser()
    {
        UIVariablePool.instance.setAgentValueHandler(onGetAgentValue);
    }

    private static UITweenAdvParser m_instance = null;
    public static UITweenAdvParser instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new UITweenAdvParser();
            return m_instance;
        }
    }

    /// <summary>
    /// hostPlayer is replaced only when the team has at least two members and the captain is not
    /// the local user. It then takes whatever the battle controller returns for the captain's ID.
    /// In every other case it is left unchanged.
    /// </summary>
    protected void tryGetTeamLeader(ref IPlayer hostPlayer)
    {
        int tmc = ApplicationControllerCenter.getInstance().teamController.getMyTeamMemberCount();
        if (tmc > 0)
        {
            if (tmc > 1)
            {
                int captain = ApplicationControllerCenter.getInstance().teamController.getTeamCaptain();
                if (captain != GameCommonInfo.MY_UID)
                {
                    hostPlayer = ApplicationControllerCenter.getInstance().battleApplicationController().getPlayerByID(captain);
                }
            }
        }
    }

    /// <summary>
    /// Agent names work as follows. "host" uses the player's position and "host_g" the player's
    /// ground position; in sync-key mode either may switch to the team captain. Any other name is
    /// read as a numeric agent id, optionally followed by "_g" for a ground-snapped position. If
    /// nothing resolves, the position stays zero, so the result is 0.
    /// </summary>
    protected float onGetAgentValue(string agentName, string childName)
    {
        Vector3 pos = Vector3.zero;
        if (agentName.Equals("host"))
        {
            IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            if (ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
                tryGetTeamLeader(ref player);
            if (player != null)
                pos = player.getPosition3();
        }
        else if (agentName.Equals("host_g"))
        {
            IPlayer player = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
            if (ApplicationControllerCenter.getInstance().battleApplicationController().isSyncKeyMode())
                tryGetTeamLeader(ref player);
            if (player != null)
                pos = player.getGroundPosition3();
        }
        else
        {
            // Numeric agents can only be found when the current scene part is a CopyPartConfigData
            // with character data. Otherwise the position stays zero.
            CopyPartConfigData part = ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScenePartConfigData() as CopyPartConfigData;
            if (part != null && part.copyCharacterData != null)
            {
                bool isg = false;
                int findindex = -1;
                int indexval = 0;
                // Parsing examples: "103" gives index 103. "103_g" gives 103 with ground snapping.
                // "103_x" gives 103 without snapping. "abc" leaves findindex at -1.
                if(int.TryParse(agentName, out indexval))
                {
                    findindex = indexval;
                }
                else
                {
                    int idx = agentName.IndexOf("_");
                    if (idx != -1)
                    {
                        string nstr = agentName.Substring(0, idx);
                        if (int.TryParse(nstr, out indexval))
                        {
                            findindex = indexval;
                            string gstr = agentName.Substring(idx + 1);
                            if (gstr.Equals("g"))
                                isg = true;
                        }
                    }
                }

                if (findindex != -1)
                {
                    // Ids are offset by 100, so "103" reads slot 3 of scriptAgentList. Ids below
                    // 100, ids past the end of the list and null slots leave the position at zero.
                    findindex -= 100;
                    if (findindex >= 0 && findindex < part.copyCharacterData.scriptAgentList.Count)
                    {
                        if (part.copyCharacterData.scriptAgentList[findindex] != null)
                        {
                            pos = part.copyCharacterData.scriptAgentList[findindex].transform.position;
                            if (isg)
                            {
                                RaycastHit hit;
                                // The ray starts 2.5 units above the agent and reaches 5 units
                                // down, so it finds ground within 2.5 units above or below. If it
                                // hits nothing, the agent's own y is kept.
                                if (Physics.Raycast(pos + new Vector3(0f, 2.5f, 0f), Vector3.down, out hit, 5f, GameCommonInfo.getHitAvailableLayers()))
                                    pos.y = hit.point.y;
                            }
                        }
                    }
                }
            }
        }

        // The component is picked case-insensitively: "y" or "z" return those axes, and anything
        // else, including null or empty, returns x.
        if (!string.IsNullOrEmpty(childName))
        {
            childName = childName.ToLower();
            if (childName.Equals("y"))
            {
                return pos.y;
            }
            if (childName.Equals("z"))
            {
                return pos.z;
            }
        }
        return pos.x;
    }

    /// <summary>
    /// 解析动画中表达式节点（用于动画定义中,需要将表达式返回才能使用）
    /// </summary>
    public UIExpression parseTweenExpression(string content, int varMapId)
    {
        // The expression is parsed against the global variables and the local scope selected by
        // varMapId, and is returned to the caller instead of being queued.
        Dictionary<string, UIVariable> globalVarMap = UIVariablePool.instance.getGlobalMap();
        Dictionary<string, UIVariable> localVarMap = UIVariablePool.instance.getLocalMap(varMapId);
        return m_scriptParser.parseExpression(content, globalVarMap, localVarMap);
    }
    /// <summary>
    /// 动画脚本定义解析
    /// </summary>
    public void parseTweenScriptDefine(string script, int varMapId)
    {
        script.Trim();
        // trimTweenScript rewrites the script by reference. A script that is empty after trimming
        // defines nothing.
        UITweenParser.instance.trimTweenScript(ref script);
        if (string.IsNullOrEmpty(script))
            return;
        string[] lines = script.Split('\n');
        if (lines != null && lines.Length > 0)
        {
            string scriptSyntax = string.Empty;
            Dictionary<string, UIVariable> globalVarMap = UIVariablePool.instance.getGlobalMap();
            Dictionary<string, UIVariable> localVarMap = UIVariablePool.instance.getLocalMap(varMapId);
            int lineNum = lines.Length;
            for (int i = 0; i < lineNum; ++i)
            {
                // Lines starting with "common" are skipped. Every other line goes to parseSyntax,
                // and its effect on the variable maps is the only result, since nothing is
                // returned.
                if (lines[i].IndexOf("common") == 0)
                {
                    continue;
                }
                else if (m_scriptParser.parseSyntax(lines[i], globalVarMap,
                    localVarMap, false, false, ref scriptSyntax))
                {
                    continue;
                }
            }
        }
    }

    /// <summary>
    /// 解析动画脚本;返回解析后的UITweenData最终队列;脚本文件中只允许有单并行集合
    /// </summary>
    /// <param name="extendTarget">动画的最终目标对象</param>
    /// <param name="varMapId">需要保留的脚本变量作用域ID</param>
    public UITweenDataQueue parseTweenScript(string script, int varMapId, bool worldSpace, bool ignoreTimeScale,
        UnityEngine.GameObject extendTarget, bool canPause = false, bool ignoreDefines = false)
    {
        script.Trim();
        UITweenParser.instance.trimTweenScript(ref script);
        // An empty script after trimming yields null rather than an empty queue.
        if (string.IsNullOrEmpty(script))
            return null;
        string[] lines = script.Split('\n');
        if (lines != null && lines.Length > 0)
        {
            Dictionary<string, UIVariable> globalVarMap = UIVariablePool.instance.getGlobalMap();
            Dictionary<string, UIVariable> localVarMap = UIVariablePool.instance.getLocalMap(varMapId);
            // The top-level queue receives every parsed item unless a conditional branch is open.
            // It shares the caller's variable scope and pause flag.
            UITweenDataQueue queue = new UITweenDataQueue();
            queue.setVarMapId(varMapId);
            queue.setQueueType(UITweenDataQueue.QueueType.Order);
            queue.setCanPause(canPause);

            // queueForDoubtItems holds a whole conditional chain, while preQueueForDoubtItems is
            // the branch currently being filled. As long as a branch is set, new items go into it
            // instead of the top-level queue.
            UITweenDataQueue queueForDoubtItems = null;//识别逻辑表达式分类片段的队列
            UITweenDataQueue preQueueForDoubtItems = null;
            int lineNum = lines.Length;
            UITweenData commonData = null;
            IUITweenData iTweenData = null;
            //相互关系意义为：将表达式条件与执行块的表达式语句进行关联
            int exprBlockId = -1;
            UIExpressionCollisions exprCollision = null;
            List<UIExpressionCollisions> exprCollisionsFalseQueue = null;

            string scriptSntax = string.Empty;
            for (int i = 0; i < lineNum; ++i)
            {
                // A "common" line must start at index 0. The parsed data becomes the defaults
                // passed to later animation lines, and the last such line also decides the queue
                // style. It closes any open block id.
                if (lines[i].IndexOf("common") == 0)
                {
                    //非条件化公共节点
                    exprBlockId = -1;
                    commonData = UITweenParser.instance.parseTweenScriptSingle(lines[i], null, worldSpace, ignoreTimeScale, extendTarget, canPause, true, varMapId);
                    if (commonData != null)
                        commonData.setVarMapId(varMapId);
                    continue;
                }

                //动画中变量定义解析模块
                scriptSntax = string.Empty;
                // A recognized syntax line may leave residual syntax text. That text is turned
                // into an expression tween and queued like any other item.
                if (m_scriptParser.parseSyntax(lines[i], globalVarMap,
                    localVarMap, ignoreDefines,true, ref scriptSntax))
                {
                    if (!string.IsNullOrEmpty(scriptSntax))
                    {
                        iTweenData = parseTweenScriptSyntax(scriptSntax, globalVarMap, localVarMap);
                        if (iTweenData != null)
                        {
                            iTweenData.setVarMapId(varMapId);
                            if (preQueueForDoubtItems != null)
                                preQueueForDoubtItems.addData(iTweenData);
                            else
                                queue.addData(iTweenData);
                        }
                    }
                    exprBlockId = -1;
                }
                //表达式分类解析队列额外处理
                else if (m_scriptParser.parseSyntaxStruct(ref exprBlockId, ref exprCollision, lines[i], globalVarMap, localVarMap))
                {
                    // Ending a chain appends the whole chain queue to the top-level queue as a
                    // single item, then clears the branch state.
                    if (exprBlockId == -1)
                    {
                        exprCollisionsFalseQueue = null;
                        if (queueForDoubtItems != null)
                            queue.addData(queueForDoubtItems);
                        preQueueForDoubtItems = null;
                        queueForDoubtItems = null;
                    }
                    else
                    {
                        // Block 0 starts a fresh chain: it gets an empty list of earlier
                        // conditions and a new ordered queue to hold the branches.
                        if (exprBlockId == 0)
                        {
                            if (exprCollisionsFalseQueue != null)
                            {
                                exprCollisionsFalseQueue.Clear();
                            }
                            else
                            {
                                exprCollisionsFalseQueue = new List<UIExpressionCollisions>();
                            }
                            queueForDoubtItems = new UITweenDataQueue();
                            queueForDoubtItems.setVarMapId(varMapId);
                            queueForDoubtItems.setQueueType(UITweenDataQueue.QueueType.Order);
                            queueForDoubtItems.setCanPause(canPause);
                        }
                        // A branch is created only for a block id not yet seen. Its condition
                        // first receives the conditions of the earlier branches through
                        // addFalseExpressions, so block 0 gets none, block 1 gets block 0's and
                        // block 2 gets both. A repeated id keeps filling the current branch.
                        if (exprCollisionsFalseQueue.Count <= exprBlockId)
                        {
                            exprCollision.addFalseExpressions(exprCollisionsFalseQueue);
                            exprCollisionsFalseQueue.Add(exprCollision);
                            preQueueForDoubtItems = new UITweenDataQueue();
                            preQueueForDoubtItems.setVarMapId(varMapId);
                            preQueueForDoubtItems.setQueueType(UITweenDataQueue.QueueType.Order);
                            preQueueForDoubtItems.setCanPause(canPause);
                            preQueueForDoubtItems.setExpressionCondition(exprCollision);
                            queueForDoubtItems.addData(preQueueForDoubtItems);
                        }
                    }
                }
                else
                {
                    //动画并行定义解析模块
                    if (isAnimationSyntax(lines[i]))
                        iTweenData = UITweenParser.instance.parseTweenScriptAbreast(lines[i], commonData,
                        worldSpace, ignoreTimeScale, extendTarget, canPause, true, varMapId);
                    else
                        iTweenData = parseTweenScriptSyntax(lines[i],globalVarMap,localVarMap);
                    if (iTweenData != null)
                    {
                        iTweenData.setVarMapId(varMapId);
                        if (preQueueForDoubtItems != null)
                            preQueueForDoubtItems.addData(iTweenData);
                        else
                            queue.addData(iTweenData);
                    }
                }
            }

            //获取最后解析的tween类型
            if (commonData != null)
                queue.setStyle(commonData.style);
            else
                queue.setStyle(UITweener.Style.Once);
            return queue;
        }
        return null;
    }
    /// <summary>
    /// 判定是否为动画语法
    /// </summary>
    protected bool isAnimationSyntax(string content)
    {
        // The comparison is case-sensitive and looks only at the text before the first comma. For
        // example, "alpha,0,1" matches, while "Alpha,0,1" and a line with no comma do not.
        content = content.Trim();
        int cmp = content.IndexOf(',');
        if (cmp == -1)
            return false;
        string type = content.Substring(0, cmp);
        if (type.Equals("common")) return true;
        if (type.Equals("behavior")) return true;
        if (type.Equals("position")) return true;
        if (type.Equals("alpha")) return true;
        if (type.Equals("scale")) return true;
        if (type.Equals("rotation")) return true;
        if (type.Equals("pause")) return true;
        if (type.Equals("event")) return true;
        if (type.Equals("positioncurve")) return true;
        if (type.Equals("positioncircle")) return true;
        if (type.Equals("size")) return true;
        if (type.Equals("percent")) return true;
        if (type.Equals("positionspeed")) return true;
        if (type.Equals("generate")) return true;
        return false;
    }

    /// <summary>
    /// 解析动画中语法,变量定义语法解析
    /// </summary>
    protected UITweenData parseTweenScriptSyntax(string content,
        Dictionary<string, UIVariable> globalVarMap,
        Dictionary<string, UIVariable> localVarMap)
    {
        // A parsed expression is wrapped in an Expression-type tween. When the parser returns
        // null, no tween is produced and the caller queues nothing.
        UIExpressionCollisions expr = m_scriptParser.parseExpressionCollisions(content, globalVarMap,
            localVarMap);
        if (expr != null)
        {
            UITweenData tweenData = new UITweenData(UITweenData.TweenType.Expression);
            tweenData.setExpressionData(expr);
            return tweenData;
        }
        return null;
    }
}
