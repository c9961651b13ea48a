using UnityEngine;

/// <summary>
/// 函数委托
/// </summary>
public delegate void DelegateFunction();
/// <summary>
/// 整形参数委托
/// </summary>
/// <param name="param">整形参数</param>
public delegate void DelegateintFrame(int param);
/// <summary>
/// 布尔参数委托
/// </summary>
/// <param name="param">布尔参数</param>
public delegate void DelegateBoolFrame(bool param);

/// <summary>
/// 空的
/// </summary>
public delegate void DelegateEmptyFrame();
/// <summary>
/// 浮点参数委托
/// </summary>
/// <param name="param">浮点参数</param>
public delegate void DelegateFloatFrame(float param);
/// <summary>
/// 整形 2 参数委托
/// </summary>
/// <param name="param">整型参数</param>
/// <param name="time">浮点参数</param>
public delegate void Delegateint2Frame(int param, float time);
/// <summary>
/// String参数委托
/// </summary>
/// <param name="param">String参数</param>
public delegate void DelegateStringFrame(string param);
/// <summary>
/// 动画事件参数委托
/// </summary>
/// <param name="param">动画事件</param>
public delegate void DelegateFrame(AnimationEvent param);
