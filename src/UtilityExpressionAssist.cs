using System;
using CyviDor;

public class UtilityExpressionAssist
{
    /// <summary>
    /// Operator characters are matched literally and spaces are not skipped, so the final fold
    /// depends on markers and operators strictly alternating.
    /// </summary>
    public const char EXPRESSION_FROM					= '(';
    public const char EXPRESSION_TO						= ')';
    public const char EXPRESSION_AND					= '&';
    public const char EXPRESSION_OR						= '|';
    public const char EXPRESSION_NOT					= '~';
		
    public const char EXPRESSION_PARAM_FROM				= '[';
    public const char EXPRESSION_PARAM_TO				= ']';
    public const string EXPRESSION_PARAM_KEY_GUIDE		= "g";//[g新手引导ID]

    public const string EXPRESSION_PARAM_KEY_SYSTEM     = "s"; //["1":表示新手引导是否结束]
    public const string EXPRESSION_PARAM_KEY_TASK_DOING	= "td";
    public const string EXPRESSION_PARAM_KEY_TASK_FINISH= "tf";
    public const string EXPRESSION_PARAM_KEY_TASK_COMMIT= "tc";
    public const string EXPRESSION_PARAM_KEY_TASK_ALL	= "task";
    public const string EXPRESSION_PARAM_KEY_TASK_CAN_ACCEPT = "tj";

    public const string EXPRESSION_PARAM_KEY_COPY_NOT_OPEN = "cno";
    public const string EXPRESSION_PARAM_KEY_COPY_OPEN = "cop";
    public const string EXPRESSION_PARAM_KEY_COPY_FINISH="cfi";

    public bool isExpression3Right(bool left, char center, bool right)
    {
        // Only '&' is tested; '|' and any other character in operator position are treated as OR.
        if (center.Equals(EXPRESSION_AND))
        {
            return left && right;
        }
        else
        {
            return left || right;
        }
    }

    public virtual bool isExpressionParamRight(string exp)
    {
        // The base class judges every parameter false, so without an override every bracketed term
        // is false.
        return false;
    }
        
    public bool isExpressionRight(string exp)
    {
        // A null or empty condition counts as satisfied.
        if (string.IsNullOrEmpty(exp))
        {
            return true;
        }
			
        int start = exp.IndexOf(EXPRESSION_FROM);
        int end;
        if (start != -1)
        {
            end = exp.IndexOf(EXPRESSION_TO, start);
            if (end != -1)
            {
                // Searching back from the first ')' for the nearest '(' picks an innermost group,
                // so "(a&(b))" resolves "(b)" first. A '(' with no later ')' makes the whole
                // expression false.
                start = exp.LastIndexOf(EXPRESSION_FROM, end);
                if (isExpressionRight(exp.Substring(start + 1, end - start - 1)))
                {
                    exp = exp.Substring(0, start) + '\uFFFF' + exp.Substring(end + 1);
                }
                else
                {
                    exp = exp.Substring(0, start) + '\0' + exp.Substring(end + 1);
                }
                return isExpressionRight(exp);
            }
            return false;
        }

        start = exp.IndexOf(EXPRESSION_PARAM_FROM);
        bool find = true;
        while (start != -1)
        {
            // Each pass takes the first ']' in the string, and a '[' with no ']' makes the result
            // false.
            end = exp.IndexOf(EXPRESSION_PARAM_TO);
            if (end != -1)
            {
                if (isExpressionParamRight(exp.Substring(start + 1, end - start - 1)))
                {
                    exp = exp.Substring(0, start) + '\uFFFF' + exp.Substring(end + 1);
                }
                else
                {
                    exp = exp.Substring(0, start) + '\0' + exp.Substring(end +  1);
                }
                start = exp.IndexOf(EXPRESSION_PARAM_FROM);
            }
            else
            {
                find = false;
                break;
            }
        }
        if (!find)
        {
            return false;
        }
            

        start = exp.IndexOf(EXPRESSION_NOT);
        while (start != -1)
        {
            // '~' inverts the marker after it: a true marker becomes false, and anything else,
            // including a false marker, becomes true.
            char value = exp[start + 1];
            if (value.Equals('\uFFFF'))
            {
                exp = exp.Substring(0, start) + '\0' +  exp.Substring(start + 2);
            }
            else
            {
                exp = exp.Substring(0, start) + '\uFFFF' + exp.Substring(start + 2);
            }
            start = exp.IndexOf(EXPRESSION_NOT);
        }

        if (exp.Length > 0)
        {
            // A single operand, possibly followed by a dangling operator, gives that operand's
            // value.
            if (exp.Length <= 2)
            {
                char value = exp[0];
                return value.Equals('\uFFFF');
            }
            else
            {
                bool result = true;
                int max = exp.Length;
                // Operands sit at even positions and operators at odd ones, evaluated without
                // precedence. With T and F as the markers, "T&F|T" is (T&F)|T, which is true,
                // while "T|T&F" is (T|T)&F, which is false.
                for (int i = 1; i < max; i += 2)
                {
                    if (i + 1 < max)
                    {
                        if (i == 1)
                        {
                            result = isExpression3Right(exp[0].Equals('\uFFFF'), exp[i], exp[i + 1].Equals('\uFFFF'));
                        }
                        else 
                        {
                            result = isExpression3Right(result, exp[i], exp[i + 1].Equals('\uFFFF'));
                        }
                    }
                }
                return result;
            }
        }
        return false;
    }
}
