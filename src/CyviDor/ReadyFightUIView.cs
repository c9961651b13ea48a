/*
 * Adds no fields or behavior to UIWrapper beyond an empty constructor.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
/// <summary>
///队伍PvP准备界面
/// </summary>
public class ReadyFightUIView : UIWrapper
{
    public ReadyFightUIView()
    {

    }
}
}
