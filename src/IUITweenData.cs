/*
 * Tween data contract that takes expression conditions and data and a variable map id, reports
 * availability, and refreshes complex data, optionally from global and local variable maps.
 */
using System.Collections.Generic;

public interface IUITweenData
{
    void setExpressionCondition(UIExpressionCollisions exp);
    void setExpressionData(UIExpressionCollisions exp);
    bool isAvailable();

    void setVarMapId(int value);

    void refreshComplexData();
    void refreshComplexData(Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap);
}
