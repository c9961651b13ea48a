/*
 * Evaluates one parsed expression, left operator right, where each side is a list of variables,
 * operators and nested expressions folded left to right. calculate reduces both sides with the
 * protected list overload and combines them by the center operator; an Execute operator instead
 * sends a named command through TrueUIControllerCenter. The result is kept in m_result for
 * getResult and for frame caching.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIExpression
{
    public List<object> left = new List<object>();
    public UIOperator center;
    public List<object> right = new List<object>();

    private UIVariable m_result;
    /// <summary>
    /// Frame of the cached result; stays -1 until a positive frame arrives while a result already
    /// exists.
    /// </summary>
    private int m_lastCalFrame = -1;

    public UIExpression()
    {

    }

    /// <summary>
    /// Null members are skipped so the lists hold only real operands and operators.
    /// </summary>
    public void addLeft(object member)
    {
        if (member == null) return;
        left.Add(member);
    }

    public void setCenter(UIOperator opt)
    {
        center = opt;
    }

    public void addRight(object member)
    {
        if (member == null) return;
        right.Add(member);
    }

    public UIVariable getResult()
    {
        return m_result;
    }

    /// <summary>
    /// The cache needs an earlier result and calFrame &gt; 0, and the frame is recorded only once a
    /// result exists: with frame 12, the first call computes without recording, the second records
    /// 12 and recomputes, and later calls in frame 12 return m_result unchanged.
    /// </summary>
    public UIVariable calculate(Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap, int calFrame = -1)
    {
        if (m_result != null && calFrame > 0)
        {
            if (m_lastCalFrame == calFrame)
            {
                return m_result;
            }
            m_lastCalFrame = calFrame;
        }
        // Execute leaves m_result untouched, so getResult keeps whatever an earlier evaluation
        // stored, or null.
        if (center != null && center.type == UIOperator.OperatorType.Execute)
        {
            if (left.Count > 0)
            {
                UIVariable method = left[0] as UIVariable;
                if (method != null && right.Count > 0)
                {
                    for (int i = 0, size = right.Count; i < size; ++i)
                    {
                        if ((right[i] as UIVariable) != null)
                        {
                            TrueUIControllerCenter.instance.executeCMD(method.getStringValue(globalVarMap, localVarMap), (right[i] as UIVariable).getValue(globalVarMap, localVarMap));
                        }
                    }
                }
            }
        }
        else
        {
            // If the right side is empty or yields null, the left value alone becomes the result,
            // so a single operand works as a whole expression.
            UIVariable leftValue = calculate(left, globalVarMap, localVarMap);
            UIVariable rightValue = calculate(right, globalVarMap, localVarMap);
            if (leftValue != null && rightValue != null)
            {
                m_result = leftValue.calculateWith(rightValue, center.type, globalVarMap, localVarMap);
            }
            else
            {
                m_result = leftValue;
            }
        }
        return m_result;
    }
    /// <summary>
    /// Folds left to right: the first operand seeds the value and each later one is combined with
    /// it by the most recent operator, so [a, Plus, b, Minus, c] yields (a + b) - c. A later
    /// operand with no operator, or None, makes the list null.
    /// </summary>
    protected UIVariable calculate(List<object> list, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
    {
        if (list.Count > 0)
        {
            UIVariable var = null;
            UIOperator opt = null;
            for (int i = 0, size = list.Count; i < size; ++i)
            {
                if (list[i] is UIOperator)
                {
                    opt = list[i] as UIOperator;
                }
                else if (list[i] is UIVariable)
                {
                    if (var == null)
                    {
                        var = list[i] as UIVariable;
                        // Non-constant variables are refreshed by copying the matching map entry
                        // into them; a name missing from its map keeps its previous contents.
                        if (!var.isConst)
                        {
                            if (var.isGlobal)
                            {
                                if (globalVarMap.ContainsKey(var.name))
                                {
                                    globalVarMap[var.name].copyTo(var);
                                }
                            }
                            else
                            {
                                if (localVarMap.ContainsKey(var.name))
                                {
                                    localVarMap[var.name].copyTo(var);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (opt == null || opt.type == UIOperator.OperatorType.None)
                        {
                            var = null;
                            break;
                        }
                        var = var.calculateWith(list[i] as UIVariable, opt.type, globalVarMap, localVarMap);
                    }
                }
                else if (list[i] is UIExpression)
                {
                    if (var == null)
                    {
                        var = (list[i] as UIExpression).calculate(globalVarMap, localVarMap);
                    }
                    else
                    {
                        if (opt == null || opt.type == UIOperator.OperatorType.None)
                        {
                            var = null;
                            break;
                        }
                        var = var.calculateWith((list[i] as UIExpression).calculate(globalVarMap, localVarMap), opt.type, globalVarMap, localVarMap);
                    }
                }
            }
            return var;
        }
        return null;
    }
}
