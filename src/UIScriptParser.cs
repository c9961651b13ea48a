/*
 * Parses single lines of a UI script into variable definitions, control-flow state and expression
 * trees. parseSyntax handles #def and #defg lines, creating or updating UIVariable entries in the
 * local or global map. parseSyntaxStruct tracks an if/elif/else/end block through a step counter
 * and condition collection that the caller holds between lines. Conditions go through
 * parseExpressionCollisions, which splits on commas and passes each part to the recursive
 * parseExpression. That method tries, in order, assignment, comparisons, "do trigger[...]",
 * "random[...]", ++ and --, and finally a left-to-right arithmetic scan, resolving operands with
 * parseVariable. The only instance state is m_defineStr, which every define line overwrites.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Line-based parser for UI scripts. A directive line starts with "#", such as "#def name:int=5",
/// "#if cond", "#elif", "#else" and "#end". Conditions are comma-separated expressions that must
/// all hold.
/// </summary>
public class UIScriptParser
{
    public const char SYNTAX_SPLIT = ',';
    /// <summary>
    /// A directive must have "#" at position 0 after trimming, so leading spaces are allowed but "x
    /// #def" is not a directive.
    /// </summary>
    public const string SYNTAX_START = "#";
    public const string SYNTAX_END = "end";
    public const string SYNTAX_DEF_LOCAL = "def";
    public const string SYNTAX_DEF_GLOBAL = "defg";
    /// <summary>
    /// Separates a name from its type in both parseDefines and convertDefineStr; only the first
    /// colon in the text is considered.
    /// </summary>
    public const string SYNTAX_TYPE = ":";
    public const string SYNTAX_TYPE_INT = "int";
    public const string SYNTAX_TYPE_FLOAT = "float";
    public const string SYNTAX_TYPE_STRING = "string";
    public const string SYNTAX_TYPE_BOOL = "bool";
    public const string SYNTAX_IF_START = "if";
    public const string SYNTAX_IF_MIDDLE = "elif";
    public const string SYNTAX_IF_END = "else";
    //================
    public const string OPERATOR_EQUAL = "==";
    public const string OPERATOR_NOT_EQUAL = "!=";
    public const string OPERATOR_GREATER = ">";
    public const string OPERATOR_LESS = "<";
    public const string OPERATOR_GREATER_EQUAL = ">=";
    public const string OPERATOR_LESS_EQUAL = "<=";
    public const string OPERATOR_AND = "&&";
    public const string OPERATOR_OR = "||";
    public const string OPERATOR_NOT = "~";
    //================
    public const string OPERATOR_PLUS = "+";
    public const string OPERATOR_MINUS = "-";
    public const string OPERATOR_MULTIPLY = "*";
    public const string OPERATOR_DIVIDE = "/";
    public const string OPERATOR_MOD = "%";
    public const string OPERATOR_PLUS_DOUBLE = "++";
    public const string OPERATOR_MINUS_DOUBLE = "--";

    /// <summary>
    /// Also appears inside "==", "&lt;=", "&gt;=" and "!=", so it alone is not enough to mark an
    /// assignment.
    /// </summary>
    public const string OPERATOR_ASSIGN = "=";
    public const string OPERATOR_RANDOM = "random";
    //中括号表
    public const string OPERATOR_RANDOM_START = "[";
    public const string OPERATOR_RANDOM_END = "]";
    /// <summary>
    /// Separates the two bounds inside random[...]; only the first one splits.
    /// </summary>
    public const string OPERATOR_RANDOM_CENTER = "^";
    //执行方法
    public const string OPERATOR_DO_STH = "do ";
    public const string OPERATOR_DO_STH_TRIGGER = "trigger";
    public const string OPERATOR_DO_STH_START = "[";
    public const string OPERATOR_DO_STH_END = "]";
    /// <summary>
    /// Char form of "^" so it can be passed to string.Split for trigger arguments.
    /// </summary>
    public const char OPERATOR_DO_STH_SPLIT = '^';
    //大括号表
    public const string OPERATOR_PARENT_START = "{";
    public const string OPERATOR_PARENT_END = "}";
    //子母表
    public const string OPERATOR_CHILDREN = ".";

    /// <summary>
    /// Holds the text after "def" or "defg" from the latest define line; convertDefineStr strips
    /// its type in place before it is copied out through defineStr.
    /// </summary>
    private string m_defineStr = string.Empty;
    
    public UIScriptParser()
    {

    }

    /// <summary>
    /// Handles only #def and #defg lines and returns true for them; any other line returns false.
    /// The "defg" test must come first, since "def" is also its prefix.
    /// </summary>
    public bool parseSyntax(string content, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap, bool ignoreDefine, bool needDefineData, ref string defineStr)
    {
        content = content.Trim();
        if (string.IsNullOrEmpty(content)) return false;

        if (content.IndexOf(SYNTAX_START) == 0)
        {
            content = content.Substring(SYNTAX_START.Length);
            if (content.IndexOf(SYNTAX_DEF_GLOBAL) == 0)
            {
                // Example: "#defg score:int=5" leaves " score:int=5" here. parseDefines trims it,
                // and convertDefineStr turns it into " score=5" with the leading space kept.
                m_defineStr = content.Substring(SYNTAX_DEF_GLOBAL.Length);
                // ignoreDefine and needDefineData are independent, so a caller can get the
                // type-free text without creating or updating any variable.
                if (!ignoreDefine)
                {
                    parseDefines(m_defineStr, globalVarMap, true);
                }
                if (needDefineData)
                {
                    // defineStr is written only when the type can be stripped; on failure the
                    // caller's value stays as it was.
                    if (convertDefineStr(ref m_defineStr))
                    {
                        defineStr = m_defineStr;
                    }
                }
                // Returns true even when the define was skipped or its type was not recognised.
                return true;
            }
            else if (content.IndexOf(SYNTAX_DEF_LOCAL) == 0)
            {
                m_defineStr = content.Substring(SYNTAX_DEF_LOCAL.Length);
                if (!ignoreDefine)
                {
                    // Same steps as the global branch, but the variable goes into localVarMap with
                    // isGlobal false.
                    parseDefines(m_defineStr, localVarMap, false);
                }
                if (needDefineData)
                {
                    if (convertDefineStr(ref m_defineStr))
                    {
                        defineStr = m_defineStr;
                    }
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Removes the ":type" part, so "x:int=5" becomes "x=5". The type must directly follow the
    /// colon; the removal length always comes from the matched type.
    /// </summary>
    protected bool convertDefineStr(ref string defineStr)
    {
        int spliteIndex = defineStr.IndexOf(SYNTAX_TYPE);
        if (spliteIndex == -1)
        {
            // A define without a type has nothing to strip, so it counts as success and the text
            // is unchanged.
            return true;
        }
        // Searching from spliteIndex + 1 and requiring the match at that index means the type must
        // start right after the colon. For example, "x: int=5" fails all four tests because of the
        // space and returns false.
        int findIndex = defineStr.IndexOf(SYNTAX_TYPE_INT, spliteIndex + 1, System.StringComparison.Ordinal);
        if (findIndex == spliteIndex + 1)
        {
            defineStr = defineStr.Remove(spliteIndex, SYNTAX_TYPE_INT.Length + 1);
            return true;
        }
        findIndex = defineStr.IndexOf(SYNTAX_TYPE_FLOAT, spliteIndex + 1, System.StringComparison.Ordinal);
        if (findIndex == spliteIndex + 1)
        {
            // The removed count covers the colon plus the type, so "y:float=2.5" (colon at 1)
            // loses 6 characters and becomes "y=2.5".
            defineStr = defineStr.Remove(spliteIndex, SYNTAX_TYPE_FLOAT.Length + 1);
            return true;
        }
        findIndex = defineStr.IndexOf(SYNTAX_TYPE_STRING, spliteIndex + 1, System.StringComparison.Ordinal);
        if (findIndex == spliteIndex + 1)
        {
            defineStr = defineStr.Remove(spliteIndex, SYNTAX_TYPE_STRING.Length + 1);
            return true;
        }
        findIndex = defineStr.IndexOf(SYNTAX_TYPE_BOOL, spliteIndex + 1, System.StringComparison.Ordinal);
        if (findIndex == spliteIndex + 1)
        {
            defineStr = defineStr.Remove(spliteIndex, SYNTAX_TYPE_BOOL.Length + 1);
            return true;
        }
        // An unrecognised type returns false, and parseSyntax then leaves the caller's defineStr
        // untouched.
        return false;
    }
    /// <summary>
    /// step is -1 outside a block, 0 after #if, and rises by one for each #elif or #else. A #end
    /// line resets step to -1 and collisions to null.
    /// </summary>
    public bool parseSyntaxStruct(ref int step, ref UIExpressionCollisions collisions, string content, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
    {
        content = content.Trim();
        if (string.IsNullOrEmpty(content)) return false;
        if (content.IndexOf(SYNTAX_START) == 0)
        {
            content = content.Substring(SYNTAX_START.Length);
            // Outside a block the method returns before the #end test, so only #if is accepted
            // there. A lone #end, #elif or #else returns false.
            if (step < 0)
            {
                // This is a prefix test with no word boundary, so "#ifx>1" is read as "#if" with
                // the condition "x>1".
                if (content.IndexOf(SYNTAX_IF_START) == 0)
                {
                    content = content.Substring(SYNTAX_IF_START.Length);
                    step = 0;
                    // Text after "#if" that is blank gives null collisions.
                    collisions = parseExpressionCollisions(content, globalVarMap, localVarMap);
                    return true;
                }
                return false;
            }
            else if (step >= 0)
            {
                // "else" is tested before "elif", and "elif" does not start with "else", so the
                // two cannot match the same line.
                if (content.IndexOf(SYNTAX_IF_END) == 0)
                {
                    content = content.Substring(SYNTAX_IF_END.Length);
                    // Branch numbers count up in order: #if is 0, a following #elif is 1 and #else
                    // is 2. #else may still carry conditions, and with none its collisions are
                    // null.
                    step += 1;
                    collisions = parseExpressionCollisions(content, globalVarMap, localVarMap);
                    return true;
                }
                else if (content.IndexOf(SYNTAX_IF_MIDDLE) == 0)
                {
                    content = content.Substring(SYNTAX_IF_MIDDLE.Length);
                    step += 1;
                    collisions = parseExpressionCollisions(content, globalVarMap, localVarMap);
                    return true;
                }
            }
            // Reached both inside and outside a block, so #end is accepted in either state.
            if (content.IndexOf(SYNTAX_END) == 0)
            {
                step = -1;
                collisions = null;
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// An unknown name without a type is ignored. An existing name is only reassigned from
    /// varValue, and any type given then is ignored.
    /// </summary>
    protected void parseDefines(string content, Dictionary<string, UIVariable> varMap, bool isGlobal)
    {
        content = content.Trim();
        if (string.IsNullOrEmpty(content)) return;

        // Splits at the first "=", so "s:string=a=b" gets the value "a=b".
        int index = content.IndexOf(OPERATOR_ASSIGN);
        //当为null的时候必须初始化int，float，bool，string的初始值；
        string varType = string.Empty;
        string varName = string.Empty;
        string varValue = string.Empty;
        if (index != -1)
        {
            varName = content.Substring(0, index);
            varValue = content.Substring(index + OPERATOR_ASSIGN.Length);
        }
        else
        {
            varName = content;
        }
        // The name part may still hold ":type", which is split off here.
        index = varName.IndexOf(SYNTAX_TYPE);
        if (index != -1)
        {
            varType = varName.Substring(index + SYNTAX_TYPE.Length);
            varName = varName.Substring(0, index);
        }

        // Trimming all three parts lets "x : int = 5" give name "x", type "int" and value "5".
        varName = varName.Trim();
        varType = varType.Trim();
        varValue = varValue.Trim();
        if (!varMap.ContainsKey(varName))
        {
            if (string.IsNullOrEmpty(varType))
            {
                return;
            }
            // Type names are compared exactly, so "Int" or any other unknown type adds nothing.
            if (varType.Equals(SYNTAX_TYPE_INT))
            {
                UIIntVariable newVar = new UIIntVariable();
                newVar.isGlobal = isGlobal;
                newVar.name = varName;
                newVar.parseValue(varValue);
                varMap.Add(varName, newVar);
            }
            else if (varType.Equals(SYNTAX_TYPE_FLOAT))
            {
                UIFloatVariable newVar = new UIFloatVariable();
                newVar.isGlobal = isGlobal;
                newVar.name = varName;
                newVar.parseValue(varValue);
                varMap.Add(varName, newVar);
            }
            else if (varType.Equals(SYNTAX_TYPE_STRING))
            {
                UIStringVariable newVar = new UIStringVariable();
                newVar.isGlobal = isGlobal;
                newVar.name = varName;
                newVar.parseValue(varValue);
                varMap.Add(varName, newVar);
            }
            else if (varType.Equals(SYNTAX_TYPE_BOOL))
            {
                UIBoolVariable newVar = new UIBoolVariable();
                newVar.isGlobal = isGlobal;
                newVar.name = varName;
                newVar.parseValue(varValue);
                varMap.Add(varName, newVar);
            }
        }
        else
        {
            // A repeated define with no "=" calls parseValue with an empty string.
            UIVariable var = varMap[varName];
            var.parseValue(varValue);
        }
    }
    /// <summary>
    /// Splits on ',' into expressions that all must be true. Blank parts are dropped, so
    /// "a&gt;1,,b&lt;2" gives two expressions.
    /// </summary>
    public UIExpressionCollisions parseExpressionCollisions(string content, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
    {
        content = content.Trim();
        // Blank text gives null rather than an empty collection, which is what "#else" with no
        // conditions hands back.
        if (string.IsNullOrEmpty(content)) return null;
        string[] contents = content.Split(SYNTAX_SPLIT);
        if (contents == null || contents.Length <= 0) return null;
        UIExpressionCollisions collisions = new UIExpressionCollisions();
        collisions.globalVarMap = globalVarMap;
        collisions.localValMap = localVarMap;
        UIExpression expression = null;
        // Commas are split without regard to brackets, so no single expression, including a
        // trigger list, can contain a comma.
        for (int i = 0, size = contents.Length; i < size; ++i)
        {
            expression = parseExpression(contents[i], globalVarMap, localVarMap);
            // parseExpression returns null only for blank text, which is how empty parts such as
            // those from ",," are dropped.
            if (expression != null)
            {
                collisions.trueExpressions.Add(expression);
            }
        }
        return collisions;
    }

    /// <summary>
    /// True only for a lone "=". Returns false when the first "=" belongs to "==", "&lt;=", "&gt;="
    /// or "!=".
    /// </summary>
    protected bool canParseAssignExpression(string content)
    {
        // Only the first "=" is examined; "a=b==c" has it at index 1 while "==" first appears at
        // 3, so it counts as an assignment.
        int index = content.IndexOf(OPERATOR_ASSIGN);
        if (index == -1) return false;
        int compareIndex = content.IndexOf(OPERATOR_EQUAL);
        if (compareIndex != -1 && compareIndex == index) return false;
        compareIndex = content.IndexOf(OPERATOR_LESS_EQUAL);
        // For "a<=b" the "=" is at 2 and "<=" at 1, which is index - 1, so this is a comparison.
        if (compareIndex != -1 && compareIndex == index - 1) return false;
        compareIndex = content.IndexOf(OPERATOR_GREATER_EQUAL);
        if (compareIndex != -1 && compareIndex == index - 1) return false;
        compareIndex = content.IndexOf(OPERATOR_NOT_EQUAL);
        if (compareIndex != -1 && compareIndex == index - 1) return false;
        return true;
    }

    public UIExpression parseExpression(string content, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
    {
        content = content.Trim();
        if (string.IsNullOrEmpty(content)) return null;
        UIExpression expression = new UIExpression();
        // Computed before the test and reused inside the assignment branch as the split point.
        int index = content.IndexOf(OPERATOR_ASSIGN);
        // Assignments split at the first "=", and the right side is parsed recursively, so "a = b
        // + 1" assigns the value of "b + 1".
        if (canParseAssignExpression(content))
        {
            // The left side goes straight to parseVariable, so a known name yields a clone from
            // the maps, not a sub-expression.
            expression.addLeft(parseVariable(content.Substring(0, index), globalVarMap, localVarMap));
            expression.setCenter(new UIOperator(UIOperator.OperatorType.Assign));
            expression.addRight(parseExpression(content.Substring(index + OPERATOR_ASSIGN.Length), globalVarMap, localVarMap));
        }
        else
        {
            bool isSucess = true;
            // Two-character operators are tried before ">" and "<", so ">=" is not split as ">"
            // followed by "=".
            isSucess = parseCompareOperator(ref content, ref expression, OPERATOR_EQUAL, UIOperator.OperatorType.Equal, globalVarMap, localVarMap);
            if (!isSucess)
                isSucess = parseCompareOperator(ref content, ref expression, OPERATOR_NOT_EQUAL, UIOperator.OperatorType.NotEqual, globalVarMap, localVarMap);
            if (!isSucess)
                isSucess = parseCompareOperator(ref content, ref expression, OPERATOR_GREATER_EQUAL, UIOperator.OperatorType.GreaterEqual, globalVarMap, localVarMap);
            if (!isSucess)
                isSucess = parseCompareOperator(ref content, ref expression, OPERATOR_LESS_EQUAL, UIOperator.OperatorType.LessEqual, globalVarMap, localVarMap);
            if (!isSucess)
                isSucess = parseCompareOperator(ref content, ref expression, OPERATOR_GREATER, UIOperator.OperatorType.Greater, globalVarMap, localVarMap);
            if (!isSucess)
                isSucess = parseCompareOperator(ref content, ref expression, OPERATOR_LESS, UIOperator.OperatorType.Less, globalVarMap, localVarMap);
            if (!isSucess)
            {
                // "do " is checked before "random", so a trigger command whose items include the
                // word random is still read as a trigger.
                index = content.IndexOf(OPERATOR_DO_STH);
                if (index != -1)
                {
                    //触发
                    string listenerFuncList = content.Substring(index + OPERATOR_DO_STH.Length);
                    index = listenerFuncList.IndexOf(OPERATOR_DO_STH_TRIGGER);
                    // A "do " line with no "trigger" word or with malformed brackets adds nothing
                    // and leaves the expression empty.
                    if (index != -1)
                    {
                        // Searched in the full content, so the "[" must come after the trigger
                        // word's offset within the text after "do ". Items between the brackets
                        // are split on '^', and each becomes one command argument.
                        int rStartIndex = content.IndexOf(OPERATOR_RANDOM_START);
                        if (rStartIndex > index)
                        {
                            int rEndIndex = content.IndexOf(OPERATOR_RANDOM_END);
                            if (rEndIndex > rStartIndex)
                            {
                                // Example: "do trigger[open^panel]" has "[" at 10 and "]" at 21,
                                // so center is "open^panel" and splits into "open" and "panel".
                                string center = content.Substring(rStartIndex + 1, rEndIndex - (rStartIndex + 1));
                                string[] contents = center.Split(OPERATOR_DO_STH_SPLIT);
                                if (contents != null && contents.Length > 0)
                                {
                                    expression.addLeft(new UIStringVariable(OPERATOR_DO_STH_TRIGGER));
                                    expression.setCenter(new UIOperator(UIOperator.OperatorType.Execute));
                                    for (int i = 0, size = contents.Length; i < size; ++i)
                                    {
                                        if (string.IsNullOrEmpty(contents[i])) continue;
                                        // Empty items from "^^" are skipped, and the rest become
                                        // string literals without trimming or variable lookup.
                                        expression.addRight(new UIStringVariable(contents[i]));
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    //random
                    index = content.IndexOf(OPERATOR_RANDOM);
                    if (index != -1)
                    {
                        // "random[a^b]" becomes a Random expression between a and b; any part
                        // malformed leaves the expression empty.
                        int rStartIndex = content.IndexOf(OPERATOR_RANDOM_START);
                        if (rStartIndex > index)
                        {
                            int rEndIndex = content.IndexOf(OPERATOR_RANDOM_END);
                            if (rEndIndex > rStartIndex)
                            {
                                string center = content.Substring(rStartIndex + 1, rEndIndex - (rStartIndex + 1));
                                int centerIndex = center.IndexOf(OPERATOR_RANDOM_CENTER);
                                if (centerIndex != -1)
                                {
                                    UIVariable leftVar = parseVariable(center.Substring(0, centerIndex), globalVarMap, localVarMap);
                                    UIVariable rightVar = parseVariable(center.Substring(centerIndex + 1), globalVarMap, localVarMap);
                                    expression.addLeft(leftVar);
                                    expression.setCenter(new UIOperator(UIOperator.OperatorType.Random));
                                    expression.addRight(rightVar);
                                }
                            }
                        }
                    }
                    else
                    {
                        //++ --
                        index = content.IndexOf(OPERATOR_PLUS_DOUBLE);
                        // Checked before the arithmetic scan, which would otherwise read "x++" as
                        // two "+" operators. Only the text before "++" is used, and anything after
                        // it is dropped.
                        if (index != -1)
                        {
                            // "x++" becomes x = x + 1. The same variable object is used on both
                            // sides.
                            UIVariable var = parseVariable(content.Substring(0, index), globalVarMap, localVarMap);
                            expression.addLeft(var);
                            expression.setCenter(new UIOperator(UIOperator.OperatorType.Assign));
                            expression.addRight(var);
                            expression.addRight(new UIOperator(UIOperator.OperatorType.Plus));
                            // The increment is always the int literal 1, placed after the operator
                            // on the right side.
                            expression.addRight(new UIIntVariable(1));
                        }
                        else
                        {
                            index = content.IndexOf(OPERATOR_MINUS_DOUBLE);
                            if (index != -1)
                            {
                                UIVariable var = parseVariable(content.Substring(0, index), globalVarMap, localVarMap);
                                expression.addLeft(var);
                                expression.setCenter(new UIOperator(UIOperator.OperatorType.Assign));
                                expression.addRight(var);
                                expression.addRight(new UIOperator(UIOperator.OperatorType.Minus));
                                expression.addRight(new UIIntVariable(1));
                            }
                            else
                            {
                                //+ - * / %
                                string cacheContent = string.Empty;
                                // Scans one character at a time, collecting operand text until an
                                // operator starts at the current position.
                                while (content.Length > 0)
                                {
                                    // Example "6/2+1": "/" follows 6, and at "+" the operand 2 is
                                    // flushed and folded into (6/2). "+" is then added, and 1 is
                                    // flushed at the end, giving (6/2) + 1.
                                    if (parseOperator(ref content, ref cacheContent, ref expression, OPERATOR_PLUS, UIOperator.OperatorType.Plus, globalVarMap, localVarMap))
                                    {
                                    }
                                    else if (parseOperator(ref content, ref cacheContent, ref expression, OPERATOR_MINUS, UIOperator.OperatorType.Minus, globalVarMap, localVarMap))
                                    {
                                    }
                                    else if (parseOperator(ref content, ref cacheContent, ref expression, OPERATOR_MULTIPLY, UIOperator.OperatorType.Multiply, globalVarMap, localVarMap))
                                    {
                                    }
                                    else if (parseOperator(ref content, ref cacheContent, ref expression, OPERATOR_DIVIDE, UIOperator.OperatorType.Divide, globalVarMap, localVarMap))
                                    {
                                    }
                                    else if (parseOperator(ref content, ref cacheContent, ref expression, OPERATOR_MOD, UIOperator.OperatorType.Mod, globalVarMap, localVarMap))
                                    {
                                    }
                                    else
                                    {
                                        // Spaces are collected too; parseVariable trims each
                                        // operand when it is flushed.
                                        cacheContent = string.Format("{0}{1}", cacheContent, content[0]);
                                        content = content.Substring(1);
                                    }
                                }
                                // Flushes the final operand after the scan has used up all of the
                                // text.
                                parseCacheContentVariable(ref cacheContent, content, expression, globalVarMap, localVarMap);
                            }
                        }
                    }
                }
            }
        }
        return expression;
    }
    /// <summary>
    /// Converts the pending text into an operand. If the last operator is *, / or %, that operator
    /// is folded with its left operand into a sub-expression, so "a + b * c" is stored as a + (b *
    /// c).
    /// </summary>
    protected void parseCacheContentVariable(ref string cacheContent, string content, UIExpression expression, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
    {
        // An empty cache, such as before a leading "-" in "-3", gives a null operand that is not
        // stored, so the left list becomes Minus followed by 3.
        UIVariable var = parseVariable(cacheContent, globalVarMap, localVarMap);

        // Only the most recently stored item is checked, so folding joins at most one pending *, /
        // or % with the new operand.
        UIOperator optMod = (expression.left.Count <= 0 ? null : expression.left[expression.left.Count - 1] as UIOperator);
        //一些二次处理
        if (optMod != null)
        {
            if(optMod.type == UIOperator.OperatorType.Mod || optMod.type == UIOperator.OperatorType.Multiply
                || optMod.type == UIOperator.OperatorType.Divide)
            {//使用算法的优先级来提前
                // Folding needs a UIVariable just before the operator; for "*3" there is none, and
                // 3 is appended on its own.
                UIVariable optLeftVar = (expression.left.Count <= 1 ? null : expression.left[expression.left.Count - 2] as UIVariable);
                if (optLeftVar != null)
                {
                    UIExpression optExpression = new UIExpression();
                    optExpression.addLeft(optLeftVar);
                    optExpression.setCenter(optMod);
                    optExpression.addRight(var);
                    // The first RemoveAt drops the operator and the second drops its left operand,
                    // before the combined sub-expression takes their place.
                    expression.left.RemoveAt(expression.left.Count - 1);
                    expression.left.RemoveAt(expression.left.Count - 1);

                    expression.addLeft(optExpression);
                    // Cleared so the operand, already inside the sub-expression, is not appended a
                    // second time.
                    var = null;
                }
            }
        }

        if (var != null)
            expression.addLeft(var);
        // Resetting through the ref parameter lets the scan in parseExpression start the next
        // operand empty.
        cacheContent = string.Empty;
    }

    /// <summary>
    /// Resolution order: int, float, true/false, local variable, global variable, text containing
    /// "{", plain string. "3" is therefore int 3 and "3.5" is float 3.5. Variables are cloned so
    /// evaluation does not write into the maps.
    /// </summary>
    protected UIVariable parseVariable(string content, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
    {
        content = content.Trim();
        if (string.IsNullOrEmpty(content)) return null;
        int intValue = 0;
        // Whole numbers are tried first, so "3" becomes int 3. Values out of int range, such as
        // "3000000000", fall through to float.
        if (int.TryParse(content, out intValue))
        {
            return new UIIntVariable(intValue);
        }
        float floatValue = 0f;
        // The invariant culture makes "." the decimal separator on any device locale.
        // AllowThousands means "1,000" would parse as 1000, though conditions have already been
        // split on commas.
        if (float.TryParse(content, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out floatValue))
        {
            return new UIFloatVariable(floatValue);
        }
        else if (content.Equals("true"))
        {
            return new UIBoolVariable(true);
        }

        if (content.Equals("false"))
        {
            return new UIBoolVariable(false);
        }
        // The local map is checked first, so a local name hides a global one of the same name.
        if (localVarMap.ContainsKey(content))
        {
            return localVarMap[content].clone();
        }
        if (globalVarMap.ContainsKey(content))
        {
            return globalVarMap[content].clone();
        }
        int index = content.IndexOf(OPERATOR_PARENT_START);
        if (index != -1)
        {
            return new UIAgentVariable(content);
        }
        // Any unknown name falls back to a string of its own text, so a misspelled variable is
        // compared as text instead of causing an error.
        return new UIStringVariable(content);
    }

    protected bool parseOperator(ref string content, ref string cacheContent, ref UIExpression expression, string optName, UIOperator.OperatorType optType, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
    {
        // Matches only at the start of the remaining text; the caller advances one character at a
        // time until an operator lines up here.
        if (content.IndexOf(optName) == 0)
        {
            // The operand collected before this operator is stored first, so operands and
            // operators stay in source order.
            parseCacheContentVariable(ref cacheContent, content, expression, globalVarMap, localVarMap);

            expression.addLeft(new UIOperator(optType));
            // The operator's own characters are consumed so the scan continues with the next
            // operand.
            content = content.Substring(optName.Length);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Splits at the first occurrence of the operator and parses both sides recursively.
    /// </summary>
    protected bool parseCompareOperator(ref string content, ref UIExpression expression, string optName, UIOperator.OperatorType optType, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
    {
        // Splitting at the first occurrence nests to the right: "a<b<c" gives left "a" and right
        // "b<c", parsed again recursively. Because ">" is tried before "<", "a<b>c" splits at ">"
        // into "a<b" and "c".
        int index = content.IndexOf(optName);
        if (index != -1)
        {
            expression.addLeft(parseExpression(content.Substring(0, index), globalVarMap, localVarMap));
            expression.setCenter(new UIOperator(optType));
            expression.addRight(parseExpression(content.Substring(index + optName.Length), globalVarMap, localVarMap));
            // This only drops optName.Length characters from the front of the text; the caller
            // only checks the return value after this.
            content = content.Substring(optName.Length);
            return true;
        }
        return false;
    }
}
