/*
 * Generic void callback delegates taking one, two or three typed parameters.
 */
using UnityEngine;

namespace UIStatic
{
    public delegate void UIDelegate<T>(T param);
    public delegate void UIDelegate<TA, TB>(TA paramA, TB paramB);
    public delegate void UIDelegate<TA, TB, TC>(TA paramA, TB paramB, TC paramC);
}
