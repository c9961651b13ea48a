/*
 * Tags an expression operator with one OperatorType covering assignment, arithmetic, comparison,
 * random and command execution; None means no operator.
 */
using UnityEngine;

public class UIOperator
{
    public enum OperatorType
    {
        None = 0,
        Assign,
        Plus,
        Minus,
        Multiply,
        Divide,
        Mod,
        
        Equal,
        NotEqual,
        Greater,
        Less,
        GreaterEqual,
        LessEqual,

        Random,
        Execute,
    }
    public OperatorType type;

    public UIOperator(OperatorType vType)
    {
        type = vType;
    }
}
