/*
 * Holds a condition: expressions that must all evaluate true, plus expressions taken from other
 * collisions' true lists that must all evaluate false, read against shared global and local
 * variable maps. isRight checks the false list first, then the true list, stopping at the first
 * failure, and passes the current frame so cached results are reused within a frame. execute
 * re-runs every true expression with no frame, so each is recomputed.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIExpressionCollisions
{
    public List<UIExpression> trueExpressions = new List<UIExpression>();
    public List<UIExpression> falseExpressions = new List<UIExpression>();

    public Dictionary<string, UIVariable> globalVarMap;
    public Dictionary<string, UIVariable> localValMap;

    public UIExpressionCollisions()
    {

    }

    public void addTrueExpression(UIExpression expression)
    {
        trueExpressions.Add(expression);
    }
    public void addFalseExpressions(List<UIExpressionCollisions> expression)
    {
        if (expression.Count <= 0) return;
        for (int i = 0, size = expression.Count; i < size; ++i)
        {
            addFalseExpressions(expression[i]);
        }
    }
    /// <summary>
    /// Copies references, not expressions, so a shared UIExpression and its frame cache serve both
    /// collisions.
    /// </summary>
    public void addFalseExpressions(UIExpressionCollisions expression)
    {
        if (expression.trueExpressions.Count <= 0) return;
        for (int i = 0, size = expression.trueExpressions.Count; i < size; ++i)
        {
            falseExpressions.Add(expression.trueExpressions[i]);
        }
    }

    public bool isRight()
    {
        if (falseExpressions.Count > 0)
        {
            int frameCount = TrueUIControllerCenter.instance.getFrameCount();
            UIVariable var = null;
            for (int i = 0, size = falseExpressions.Count; i < size; ++i)
            {
                var = falseExpressions[i].calculate(globalVarMap, localValMap, frameCount);
                // Only a UIBoolVariable holding false passes; a true value, a null result or any
                // other variable type fails the whole check.
                if (var is UIBoolVariable && !(var as UIBoolVariable).value)
                {
                    continue;
                }
                return false;
            }
        }
        if (trueExpressions.Count > 0)
        {
            int frameCount = TrueUIControllerCenter.instance.getFrameCount();
            UIVariable var = null;
            for (int i = 0, size = trueExpressions.Count; i < size; ++i)
            {
                var = trueExpressions[i].calculate(globalVarMap, localValMap, frameCount);
                // Here only a UIBoolVariable holding true passes.
                if (var is UIBoolVariable && (var as UIBoolVariable).value)
                {
                    continue;
                }
                return false;
            }
        }
        return true;
    }

    public void execute()
    {
        for (int i = 0, size = trueExpressions.Count; i < size; ++i)
        {
            trueExpressions[i].calculate(globalVarMap, localValMap);
        }
    }
}
