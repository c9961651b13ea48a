/*
 * Click sound categories used by playClickAudio, where Default and None are handled specially.
 */
using UnityEngine;

public class UIButtonWrapperDefine
{
    public enum ButtonType
    {
        Default = 0,
        None,
        Close,
        Ok,
        Cancel,
        System,
        Custom,
        FuncChange,
        TabChange
    }
}
