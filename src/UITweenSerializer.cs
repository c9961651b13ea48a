/*
 * Parses one line of comma-separated tween text into a UITweenData. decodeTweenScript splits the
 * line, chooses a decoder by the lower-cased first field, and then applies the caller's pause,
 * world-space, target and time-scale flags to the result. Each decoder reads its fields by fixed
 * position. From, to and apex parts become plain numbers, source tags such as {host} or {1}, or,
 * when complex is on, expressions built by UITweenAdvParser for varMapId. When commonData is
 * given, most decoders take the reverse mark from it, and the easing method too when the line
 * leaves it out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ICSharpCode.SharpZipLib.Zip;


/// <summary>
/// This class turns comma-separated tween commands into UITweenData. It is used through the lazily
/// created instance, which is not thread-safe, although the public constructor still allows other
/// copies.
/// </summary>
public class UITweenSerializer
{
    public UITweenSerializer()
    {
    }

    private static Dictionary<string, int> ck;

    #region Singleton


    private static UITweenSerializer m_instance = null;

    public static UITweenSerializer instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UITweenSerializer();
            }
            return m_instance;
        }
    }
    #endregion


    /// <summary>
    /// The script is a comma list whose first field picks the tween kind, matched
    /// case-insensitively. An unknown kind returns null and skips the flags below. Commas inside
    /// expressions would split the fields, so expressions cannot contain them.
    /// </summary>
    public UITweenData decodeTweenScript(string script, UITweenData commonData, bool worldSpace, bool ignoreTimeScale, GameObject extendTarget, bool canPause, bool complex, int varMapId)
    {
        // Trim removes only the outer whitespace, so spaces around inner commas stay in the
        // fields; a first field written as "Position " matches no case. A null script throws here.
        script = script.Trim();
        string[] lines;
        // `","[0]` is the single char ','. An empty script still gives one empty field, which
        // matches no case, so the result is null.
        lines = script.Split(","[0]);

        string first = lines[0];
        first = first.ToLower();
        UITweenData tweenData = null;
        switch (first)
        {
            case "behavior":
                {
                    decodeBehaviorTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
            case "position":
                {
                    decodePositionTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
            case "alpha":
                {
                    decodeAlphaTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
            case "scale":
                {
                    decodeScaleTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
            case "rotation":
                {
                    decodeRotationTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
            case "positioncurve":
                {
                    decodePositionCurveTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
            case "pause":
                {
                    decodePauseTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
            case "common":
                {
                    // Common and Event get neither complex nor varMapId, so none of their fields
                    // can become an expression.
                    decodeCommonTweenScript(ref tweenData, lines, commonData);
                }
                break;
            case "event":
                {
                    decodeEventTweenScript(ref tweenData, lines, commonData);
                }
                break;
            case "positioncircle":
                {
                    decodePositionCircleTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
            case "size":
                {
                    decodeSizeTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
            case "percent":
                {
                    decodePercentTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
            case "positionspeed":
                {
                    decodePositionSpeedTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
            case "generate":
                {
                    decodeGenerateTweenScript(ref tweenData, lines, commonData, complex, varMapId);
                }
                break;
        }
        // These flags come from the caller and are applied after decoding, so they override
        // anything a decoder might set. Common and Event results receive them too.
        if (tweenData != null)
        {
            tweenData.setCanPause(canPause);
            tweenData.worldSpace = worldSpace;
            tweenData.extendTarget = extendTarget;
            tweenData.ignoreTimeScale = ignoreTimeScale;
        }
        return tweenData;
    }

    //Behavior,xx,1,0,0
    protected void decodeBehaviorTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // Layout: kind, behaviour name, duration, delay, style, method, and every field after the
        // kind is optional. For example, "Behavior,xx,1,0,0" sets behaviour xx, duration 1, delay
        // 0 and style 0, and takes the method from commonData.
        tweenData = new UITweenData(UITweenData.TweenType.Behavior);
        tweenData.type = UITweenData.TweenType.Behavior;
        if (values.Length > 1)
        {
            tweenData.behavior = values[1];
        }
        if (values.Length > 2)
        {
            // With no duration field the duration keeps the UITweenData default, whereas most
            // vector decoders set it to zero.
            parseValueWithComplex(values[2], ref tweenData.duration, ref tweenData.durationValueExpression, complex, varMapId);
        }

        if (values.Length > 3)
        {
            // Delay, style and method are plain parses with no expression support. Malformed text
            // throws FormatException, and an out-of-range int still casts into the enum without
            // error.
            tweenData.delay = float.Parse(values[3]);
        }

        if (values.Length > 4)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[4]);
        }

        // The method falls back to commonData only when its field is absent; with no commonData
        // either, it keeps the constructor's value.
        if (values.Length > 5)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[5]);
        }
        else if (commonData != null)
        {
            tweenData.method = commonData.method;
        }

        // reverseMark has no field of its own in this layout. It always comes from commonData, so
        // without commonData it is false.
        if (commonData != null)
        {
            tweenData.reverseMark = commonData.reverseMark;
        }
        else
        {
            tweenData.reverseMark = false;
        }
    }

    //Position,0,20,0,30,10,10,0.5,5
    protected void decodePositionTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // Layout: kind, fromX, fromY, fromZ, toX, toY, toZ, then optional duration, delay, style
        // and method. Fields 1 to 6 are read without a length check, so a line with fewer than 7
        // fields throws IndexOutOfRangeException. For example, "Position,0,20,0,30,10,10,0.5,5"
        // gives from (0,20,0), to (30,10,10), duration 0.5 and delay 5.
        tweenData = new UITweenData(UITweenData.TweenType.Position);
        tweenData.type = UITweenData.TweenType.Position;
        Vector3 valueVector = Vector3.zero;

        // Each component has its own source type, index and expressions, so X can follow the host
        // while Y stays a literal. For example, "{host}3" for fromX gives source Host with value
        // 3.
        tweenData.fromCurrentX = parseSelfValueWithIndex(values[1], ref valueVector.x, ref tweenData.fromXIndex, ref tweenData.fromXIndexExpression, ref tweenData.fromXValueExpression, complex, varMapId);
        tweenData.fromCurrentY = parseSelfValueWithIndex(values[2], ref valueVector.y, ref tweenData.fromYIndex, ref tweenData.fromYIndexExpression, ref tweenData.fromYValueExpression, complex, varMapId);
        tweenData.fromCurrentZ = parseSelfValueWithIndex(values[3], ref valueVector.z, ref tweenData.fromZIndex, ref tweenData.fromZIndexExpression, ref tweenData.fromZValueExpression, complex, varMapId);
        // Only the literal parts go into setFrom; a tagged or expression component contributes its
        // offset, or 0 when it has none.
        tweenData.setFrom(valueVector);

        // The vector is reset so that an unparsed to-component starts at zero and never inherits
        // the from value.
        valueVector = Vector3.zero;
        tweenData.toCurrentX = parseSelfValueWithIndex(values[4], ref valueVector.x, ref tweenData.toXIndex, ref tweenData.toXIndexExpression, ref tweenData.toXValueExpression, complex, varMapId);
        tweenData.toCurrentY = parseSelfValueWithIndex(values[5], ref valueVector.y, ref tweenData.toYIndex, ref tweenData.toYIndexExpression, ref tweenData.toYValueExpression, complex, varMapId);
        tweenData.toCurrentZ = parseSelfValueWithIndex(values[6], ref valueVector.z, ref tweenData.toZIndex, ref tweenData.toZIndexExpression, ref tweenData.toZValueExpression, complex, varMapId);
        tweenData.setTo(valueVector);

        if (values.Length > 7)
        {
            parseValueWithComplex(values[7], ref tweenData.duration, ref tweenData.durationValueExpression, complex, varMapId);
        }
        else {
            // A missing duration is set to zero explicitly, while a missing delay or style keeps
            // the UITweenData default.
            tweenData.duration = 0;
        }

        if (values.Length > 8)
        {
            // float.Parse and float.TryParse follow the current culture, so the fields must use
            // that culture's decimal separator.
            tweenData.delay = float.Parse(values[8]);
        }

        if (values.Length > 9)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[9]);
        }

        if (values.Length > 10)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[10]);
        }
        else if (commonData != null)
        {
            tweenData.method = commonData.method;
        }

        if (commonData != null)
        {
            tweenData.reverseMark = commonData.reverseMark;
        }
        else
        {
            tweenData.reverseMark = false;
        }
    }

    //Alpha,1.0,0.0,0.5,0
    protected void decodeAlphaTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // Layout: kind, from, to, then optional duration, delay, style and method, so at least 3
        // fields are needed. For example, "Alpha,1.0,0.0,0.5,0" gives from 1, to 0, duration 0.5
        // and delay 0.
        tweenData = new UITweenData(UITweenData.TweenType.Alpha);
        tweenData.type = UITweenData.TweenType.Alpha;

        float valueFloat = 0;

        // The same float is reused for from and to. If the to field is empty or not a number, to
        // silently takes the from value.
        tweenData.fromCurrentX = parseSelfValueWithIndex(values[1], ref valueFloat, ref tweenData.fromXIndex, ref tweenData.fromXIndexExpression, ref tweenData.fromXValueExpression, complex, varMapId);
        tweenData.setFrom(valueFloat);

        tweenData.toCurrentX = parseSelfValueWithIndex(values[2], ref valueFloat, ref tweenData.toXIndex, ref tweenData.toXIndexExpression, ref tweenData.toXValueExpression, complex, varMapId);
        tweenData.setTo(valueFloat);

        if (values.Length > 3)
        {
            parseValueWithComplex(values[3], ref tweenData.duration, ref tweenData.durationValueExpression, complex, varMapId);
        }
        else {
            tweenData.duration = 0;
        }

        if (values.Length > 4)
        {
            tweenData.delay = float.Parse(values[4]);
        }

        if (values.Length > 5)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[5]);
        }

        if (values.Length > 6)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[6]);
        }
        else if (commonData != null)
        {
            tweenData.method = commonData.method;
        }

        if (commonData != null)
        {
            tweenData.reverseMark = commonData.reverseMark;
        }
        else
        {
            tweenData.reverseMark = false;
        }
    }

    //Scale,1,1,1,2,2,2,0.5,5
    protected void decodeScaleTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // This decoder uses the same field order and seven-field minimum as Position. For example,
        // "Scale,1,1,1,2,2,2,0.5,5" goes from (1,1,1) to (2,2,2) with duration 0.5 and delay 5.
        tweenData = new UITweenData(UITweenData.TweenType.Scale);
        tweenData.type = UITweenData.TweenType.Scale;

        Vector3 valueVector = Vector3.zero;

        tweenData.fromCurrentX = parseSelfValueWithIndex(values[1], ref valueVector.x, ref tweenData.fromXIndex, ref tweenData.fromXIndexExpression, ref tweenData.fromXValueExpression, complex, varMapId);
        tweenData.fromCurrentY = parseSelfValueWithIndex(values[2], ref valueVector.y, ref tweenData.fromYIndex, ref tweenData.fromYIndexExpression, ref tweenData.fromYValueExpression, complex, varMapId);
        tweenData.fromCurrentZ = parseSelfValueWithIndex(values[3], ref valueVector.z, ref tweenData.fromZIndex, ref tweenData.fromZIndexExpression, ref tweenData.fromZValueExpression, complex, varMapId);
        tweenData.setFrom(valueVector);

        valueVector = Vector3.zero;
        tweenData.toCurrentX = parseSelfValueWithIndex(values[4], ref valueVector.x, ref tweenData.toXIndex, ref tweenData.toXIndexExpression, ref tweenData.toXValueExpression, complex, varMapId);
        tweenData.toCurrentY = parseSelfValueWithIndex(values[5], ref valueVector.y, ref tweenData.toYIndex, ref tweenData.toYIndexExpression, ref tweenData.toYValueExpression, complex, varMapId);
        tweenData.toCurrentZ = parseSelfValueWithIndex(values[6], ref valueVector.z, ref tweenData.toZIndex, ref tweenData.toZIndexExpression, ref tweenData.toZValueExpression, complex, varMapId);
        tweenData.setTo(valueVector);

        if (values.Length > 7)
        {
            parseValueWithComplex(values[7], ref tweenData.duration, ref tweenData.durationValueExpression, complex, varMapId);
        }
        else { tweenData.duration = 0; }

        if (values.Length > 8)
        {
            tweenData.delay = float.Parse(values[8]);
        }

        if (values.Length > 9)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[9]);
        }

        if (values.Length > 10)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[10]);
        }
        else if (commonData != null)
        {
            tweenData.method = commonData.method;
        }

        if (commonData != null)
        {
            tweenData.reverseMark = commonData.reverseMark;
        }
        else
        {
            tweenData.reverseMark = false;
        }
    }

    //Rotation,0,0,0,0,180,0,0.5,5
    protected void decodeRotationTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // This decoder uses the same field order and seven-field minimum as Position. For example,
        // "Rotation,0,0,0,0,180,0,0.5,5" goes from (0,0,0) to (0,180,0) with duration 0.5 and
        // delay 5.
        tweenData = new UITweenData(UITweenData.TweenType.Rotation);
        tweenData.type = UITweenData.TweenType.Rotation;

        Vector3 valueVector = Vector3.zero;

        tweenData.fromCurrentX = parseSelfValueWithIndex(values[1], ref valueVector.x, ref tweenData.fromXIndex, ref tweenData.fromXIndexExpression, ref tweenData.fromXValueExpression, complex, varMapId);
        tweenData.fromCurrentY = parseSelfValueWithIndex(values[2], ref valueVector.y, ref tweenData.fromYIndex, ref tweenData.fromYIndexExpression, ref tweenData.fromYValueExpression, complex, varMapId);
        tweenData.fromCurrentZ = parseSelfValueWithIndex(values[3], ref valueVector.z, ref tweenData.fromZIndex, ref tweenData.fromZIndexExpression, ref tweenData.fromZValueExpression, complex, varMapId);
        tweenData.setFrom(valueVector);

        valueVector = Vector3.zero;
        tweenData.toCurrentX = parseSelfValueWithIndex(values[4], ref valueVector.x, ref tweenData.toXIndex, ref tweenData.toXIndexExpression, ref tweenData.toXValueExpression, complex, varMapId);
        tweenData.toCurrentY = parseSelfValueWithIndex(values[5], ref valueVector.y, ref tweenData.toYIndex, ref tweenData.toYIndexExpression, ref tweenData.toYValueExpression, complex, varMapId);
        tweenData.toCurrentZ = parseSelfValueWithIndex(values[6], ref valueVector.z, ref tweenData.toZIndex, ref tweenData.toZIndexExpression, ref tweenData.toZValueExpression, complex, varMapId);
        tweenData.setTo(valueVector);

        if (values.Length > 7)
        {
            parseValueWithComplex(values[7], ref tweenData.duration, ref tweenData.durationValueExpression, complex, varMapId);
        }
        else { tweenData.duration = 0; }

        if (values.Length > 8)
        {
            tweenData.delay = float.Parse(values[8]);
        }

        if (values.Length > 9)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[9]);
        }

        if (values.Length > 10)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[10]);
        }
        else if (commonData != null)
        {
            tweenData.method = commonData.method;
        }

        if (commonData != null)
        {
            tweenData.reverseMark = commonData.reverseMark;
        }
        else
        {
            tweenData.reverseMark = false;
        }
    }

    //PositionCurve,0,20,0,30,10,10,0.5,5
    protected void decodePositionCurveTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // An apex vector follows the to vector, so fields 7 to 9 are required, at least 10 fields
        // in all, and duration moves to field 10. For example,
        // "PositionCurve,0,0,0,10,0,0,5,5,0,1" gives from (0,0,0), to (10,0,0), apex (5,5,0) and
        // duration 1.
        tweenData = new UITweenData(UITweenData.TweenType.PositionCurve);
        tweenData.type = UITweenData.TweenType.PositionCurve;
        Vector3 valueVector = Vector3.zero;

        tweenData.fromCurrentX = parseSelfValueWithIndex(values[1], ref valueVector.x, ref tweenData.fromXIndex, ref tweenData.fromXIndexExpression, ref tweenData.fromXValueExpression, complex, varMapId);
        tweenData.fromCurrentY = parseSelfValueWithIndex(values[2], ref valueVector.y, ref tweenData.fromYIndex, ref tweenData.fromYIndexExpression, ref tweenData.fromYValueExpression, complex, varMapId);
        tweenData.fromCurrentZ = parseSelfValueWithIndex(values[3], ref valueVector.z, ref tweenData.fromZIndex, ref tweenData.fromZIndexExpression, ref tweenData.fromZValueExpression, complex, varMapId);
        tweenData.setFrom(valueVector);

        valueVector = Vector3.zero;
        tweenData.toCurrentX = parseSelfValueWithIndex(values[4], ref valueVector.x, ref tweenData.toXIndex, ref tweenData.toXIndexExpression, ref tweenData.toXValueExpression, complex, varMapId);
        tweenData.toCurrentY = parseSelfValueWithIndex(values[5], ref valueVector.y, ref tweenData.toYIndex, ref tweenData.toYIndexExpression, ref tweenData.toYValueExpression, complex, varMapId);
        tweenData.toCurrentZ = parseSelfValueWithIndex(values[6], ref valueVector.z, ref tweenData.toZIndex, ref tweenData.toZIndexExpression, ref tweenData.toZValueExpression, complex, varMapId);
        tweenData.setTo(valueVector);

        valueVector = Vector3.zero;
        // Apex parts go through parseValueWithComplex, so they take no source tags. Text such as
        // "{host}" is not a number there and turns into an expression, whereas the tagged parser
        // would read it as a source.
        parseValueWithComplex(values[7], ref valueVector.x, ref tweenData.apexXValueExpression, complex, varMapId);
        parseValueWithComplex(values[8], ref valueVector.y, ref tweenData.apexYValueExpression, complex, varMapId);
        parseValueWithComplex(values[9], ref valueVector.z, ref tweenData.apexZValueExpression, complex, varMapId);
        tweenData.setApex(valueVector);

        if (values.Length > 10)
        {
            parseValueWithComplex(values[10], ref tweenData.duration, ref tweenData.durationValueExpression, complex, varMapId);
        }
        else { tweenData.duration = 0; }

        if (values.Length > 11)
        {
            tweenData.delay = float.Parse(values[11]);
        }

        if (values.Length > 12)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[12]);
        }

        if (values.Length > 13)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[13]);
        }
        else if (commonData != null)
        {
            tweenData.method = commonData.method;
        }

        if (commonData != null)
        {
            tweenData.reverseMark = commonData.reverseMark;
        }
        else
        {
            tweenData.reverseMark = false;
        }
    }

    //Pause,0.5,5
    protected void decodePauseTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // Layout: kind, duration, delay, style, method, all optional. For example, "Pause,0.5,5"
        // gives duration 0.5 and delay 5.
        tweenData = new UITweenData(UITweenData.TweenType.Pause);
        tweenData.type = UITweenData.TweenType.Pause;
        if (values.Length > 1)
        {
            parseValueWithComplex(values[1], ref tweenData.duration, ref tweenData.durationValueExpression, complex, varMapId);
        }

        if (values.Length > 2)
        {
            tweenData.delay = float.Parse(values[2]);
        }

        if (values.Length > 3)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[3]);
        }

        if (values.Length > 4)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[4]);
        }
        else if (commonData != null)
        {
            tweenData.method = commonData.method;
        }

        if (commonData != null)
        {
            tweenData.reverseMark = commonData.reverseMark;
        }
        else
        {
            tweenData.reverseMark = false;
        }
    }
    //Common,0,0,0
    protected void decodeCommonTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData)
    {
        // Layout: kind, reverse, style, method. Each missing field gets a fixed value (false,
        // Once, Linear) rather than the constructor's default, and commonData is not read at all.
        tweenData = new UITweenData(UITweenData.TweenType.Common);
        tweenData.type = UITweenData.TweenType.Common;
        if (values.Length > 1)
        {
            // Only the exact value 1 turns reverse on. "Common,2" gives false, and "Common,x"
            // throws FormatException.
            tweenData.reverseMark = int.Parse(values[1]) == 1;
        }
        else
        {
            tweenData.reverseMark = false;
        }

        if (values.Length > 2)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[2]);
        }
        else
        {
            tweenData.style = UITweener.Style.Once;
        }

        if (values.Length > 3)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[3]);
        }
        else
        {
            tweenData.method = UITweener.Method.Linear;
        }
    }
    //Event,1
    protected void decodeEventTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData)
    {
        // Only the name field is read, as text. "Event,1" stores the string "1" in behavior, and
        // any later fields are ignored.
        tweenData = new UITweenData(UITweenData.TweenType.Event);
        tweenData.type = UITweenData.TweenType.Event;
        if (values.Length > 1)
        {
            tweenData.behavior = values[1];
        }
    }
    //PositionCircle,0,90,2,0,0,-94,500,0.2,3,2
    protected void decodePositionCircleTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // Layout: kind, extendParamA, fromX, fromY, fromZ, toX, toY, toZ, then optional duration,
        // delay, style and method. For example, "PositionCircle,0,90,2,0,0,-94,500,0.2,3,2" gives
        // extendParamA 0, from (90,2,0), to (0,-94,500), duration 0.2, delay 3 and style 2, and
        // the method comes from commonData.
        tweenData = new UITweenData(UITweenData.TweenType.PositionCircle);
        tweenData.type = UITweenData.TweenType.PositionCircle;

        Vector3 valueVector = Vector3.zero;

        // The guard on field 1 protects nothing, because fields 2 to 7 are read unconditionally.
        // At least 8 fields are therefore needed.
        if (values.Length > 1)
        {
            // extendParamA goes through int.Parse, so it cannot be a tag or an expression, and a
            // decimal such as 1.5 throws FormatException.
            tweenData.extendParamA = int.Parse(values[1]);
        }

        tweenData.fromCurrentX = parseSelfValueWithIndex(values[2], ref valueVector.x, ref tweenData.fromXIndex, ref tweenData.fromXIndexExpression, ref tweenData.fromXValueExpression, complex, varMapId);
        tweenData.fromCurrentY = parseSelfValueWithIndex(values[3], ref valueVector.y, ref tweenData.fromYIndex, ref tweenData.fromYIndexExpression, ref tweenData.fromYValueExpression, complex, varMapId);
        tweenData.fromCurrentZ = parseSelfValueWithIndex(values[4], ref valueVector.z, ref tweenData.fromZIndex, ref tweenData.fromZIndexExpression, ref tweenData.fromZValueExpression, complex, varMapId);
        tweenData.setFrom(valueVector);

        valueVector = Vector3.zero;
        tweenData.toCurrentX = parseSelfValueWithIndex(values[5], ref valueVector.x, ref tweenData.toXIndex, ref tweenData.toXIndexExpression, ref tweenData.toXValueExpression, complex, varMapId);
        tweenData.toCurrentY = parseSelfValueWithIndex(values[6], ref valueVector.y, ref tweenData.toYIndex, ref tweenData.toYIndexExpression, ref tweenData.toYValueExpression, complex, varMapId);
        tweenData.toCurrentZ = parseSelfValueWithIndex(values[7], ref valueVector.z, ref tweenData.toZIndex, ref tweenData.toZIndexExpression, ref tweenData.toZValueExpression, complex, varMapId);
        tweenData.setTo(valueVector);

        if (values.Length > 8)
        {
            parseValueWithComplex(values[8], ref tweenData.duration, ref tweenData.durationValueExpression, complex, varMapId);
        }
        else { tweenData.duration = 0; }

        if (values.Length > 9)
        {
            tweenData.delay = float.Parse(values[9]);
        }

        if (values.Length > 10)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[10]);
        }

        if (values.Length > 11)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[11]);
        }
        else if (commonData != null)
        {
            tweenData.method = commonData.method;
        }

        if (commonData != null)
        {
            tweenData.reverseMark = commonData.reverseMark;
        }
        else
        {
            tweenData.reverseMark = false;
        }
    }

    //Size,0,0,0,100,100,0.2,2
    protected void decodeSizeTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // Layout: kind, extendParamA, fromWidth, fromHeight, toWidth, toHeight, then optional
        // duration, delay, style and method. For example, "Size,0,0,0,100,100,0.2,2" gives from
        // (0,0), to (100,100), duration 0.2 and delay 2.
        tweenData = new UITweenData(UITweenData.TweenType.Size);
        tweenData.type = UITweenData.TweenType.Size;

        Vector2 valueVector = Vector2.zero;

        // Size tweens two components, width then height, after extendParamA. At least 6 fields are
        // needed.
        if (values.Length > 1)
        {
            tweenData.extendParamA = int.Parse(values[1]);
        }

        tweenData.fromCurrentX = parseSelfValueWithIndex(values[2], ref valueVector.x, ref tweenData.fromXIndex, ref tweenData.fromXIndexExpression, ref tweenData.fromXValueExpression, complex, varMapId);
        tweenData.fromCurrentY = parseSelfValueWithIndex(values[3], ref valueVector.y, ref tweenData.fromYIndex, ref tweenData.fromYIndexExpression, ref tweenData.fromYValueExpression, complex, varMapId);
        tweenData.setFrom(valueVector);

        valueVector = Vector2.zero;
        tweenData.toCurrentX = parseSelfValueWithIndex(values[4], ref valueVector.x, ref tweenData.toXIndex, ref tweenData.toXIndexExpression, ref tweenData.toXValueExpression, complex, varMapId);
        tweenData.toCurrentY = parseSelfValueWithIndex(values[5], ref valueVector.y, ref tweenData.toYIndex, ref tweenData.toYIndexExpression, ref tweenData.toYValueExpression, complex, varMapId);
        tweenData.setTo(valueVector);

        if (values.Length > 6)
        {
            parseValueWithComplex(values[6], ref tweenData.duration, ref tweenData.durationValueExpression, complex, varMapId);
        }
        else { tweenData.duration = 0; }

        if (values.Length > 7)
        {
            tweenData.delay = float.Parse(values[7]);
        }

        if (values.Length > 8)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[8]);
        }

        if (values.Length > 9)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[9]);
        }
        else if (commonData != null)
        {
            tweenData.method = commonData.method;
        }

        if (commonData != null)
        {
            tweenData.reverseMark = commonData.reverseMark;
        }
        else
        {
            tweenData.reverseMark = false;
        }
    }

    //Percent,0.01,0.9,20,2,2
    protected void decodePercentTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // Layout: kind, from, to, then optional round, duration, delay, style and method. For
        // example, "Percent,0.01,0.9,20,2,2" gives from 0.01, to 0.9, round 20, duration 2 and
        // delay 2.
        tweenData = new UITweenData(UITweenData.TweenType.Percent);
        tweenData.type = UITweenData.TweenType.Percent;

        float valueFloat = 0;
        tweenData.fromCurrentX = parseSelfValueWithIndex(values[1], ref valueFloat, ref tweenData.fromXIndex, ref tweenData.fromXIndexExpression, ref tweenData.fromXValueExpression, complex, varMapId);
        tweenData.setFrom(valueFloat);

        tweenData.toCurrentX = parseSelfValueWithIndex(values[2], ref valueFloat, ref tweenData.toXIndex, ref tweenData.toXIndexExpression, ref tweenData.toXValueExpression, complex, varMapId);
        tweenData.setTo(valueFloat);

        // Field 3 is an integer round count that defaults to 1. Duration therefore shifts to field
        // 4.
        if (values.Length > 3)
        {
            tweenData.round = int.Parse(values[3]);
        }
        else { tweenData.round = 1; }
        if (values.Length > 4)
        {
            parseValueWithComplex(values[4], ref tweenData.duration, ref tweenData.durationValueExpression, complex, varMapId);
        }
        else { tweenData.duration = 0; }

        if (values.Length > 5)
        {
            tweenData.delay = float.Parse(values[5]);
        }

        if (values.Length > 6)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[6]);
        }

        if (values.Length > 7)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[7]);
        }
        else if (commonData != null)
        {
            tweenData.method = commonData.method;
        }

        if (commonData != null)
        {
            tweenData.reverseMark = commonData.reverseMark;
        }
        else
        {
            tweenData.reverseMark = false;
        }
    }

    //PositionSpeed,0,20,0,30,10,10,5
    protected void decodePositionSpeedTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // Layout: kind, from x/y/z, to x/y/z and an apex x/y/z, then optional delay, style and
        // method. Fields 7 to 9 are read unconditionally, so at least 10 fields are needed. There
        // is no duration field, so duration keeps the UITweenData default.
        tweenData = new UITweenData(UITweenData.TweenType.PositionSpeed);
        tweenData.type = UITweenData.TweenType.PositionSpeed;
        Vector3 valueVector = Vector3.zero;

        tweenData.fromCurrentX = parseSelfValueWithIndex(values[1], ref valueVector.x, ref tweenData.fromXIndex, ref tweenData.fromXIndexExpression, ref tweenData.fromXValueExpression, complex, varMapId);
        tweenData.fromCurrentY = parseSelfValueWithIndex(values[2], ref valueVector.y, ref tweenData.fromYIndex, ref tweenData.fromYIndexExpression, ref tweenData.fromYValueExpression, complex, varMapId);
        tweenData.fromCurrentZ = parseSelfValueWithIndex(values[3], ref valueVector.z, ref tweenData.fromZIndex, ref tweenData.fromZIndexExpression, ref tweenData.fromZValueExpression, complex, varMapId);
        tweenData.setFrom(valueVector);

        valueVector = Vector3.zero;
        tweenData.toCurrentX = parseSelfValueWithIndex(values[4], ref valueVector.x, ref tweenData.toXIndex, ref tweenData.toXIndexExpression, ref tweenData.toXValueExpression, complex, varMapId);
        tweenData.toCurrentY = parseSelfValueWithIndex(values[5], ref valueVector.y, ref tweenData.toYIndex, ref tweenData.toYIndexExpression, ref tweenData.toYValueExpression, complex, varMapId);
        tweenData.toCurrentZ = parseSelfValueWithIndex(values[6], ref valueVector.z, ref tweenData.toZIndex, ref tweenData.toZIndexExpression, ref tweenData.toZValueExpression, complex, varMapId);
        tweenData.setTo(valueVector);

        valueVector = Vector3.zero;
        // These three fields go to setApex with the same untagged parsing as PositionCurve, so
        // "PositionSpeed,0,0,0,10,0,0,2,2,2" gives an apex of (2,2,2).
        parseValueWithComplex(values[7], ref valueVector.x, ref tweenData.apexXValueExpression, complex, varMapId);
        parseValueWithComplex(values[8], ref valueVector.y, ref tweenData.apexYValueExpression, complex, varMapId);
        parseValueWithComplex(values[9], ref valueVector.z, ref tweenData.apexZValueExpression, complex, varMapId);
        tweenData.setApex(valueVector);

        if (values.Length > 10)
        {
            tweenData.delay = float.Parse(values[10]);
        }

        if (values.Length > 11)
        {
            tweenData.style = (UITweener.Style)int.Parse(values[11]);
        }

        if (values.Length > 12)
        {
            tweenData.method = (UITweener.Method)int.Parse(values[12]);
        }
        else if (commonData != null)
        {
            tweenData.method = commonData.method;
        }

        if (commonData != null)
        {
            tweenData.reverseMark = commonData.reverseMark;
        }
        else
        {
            tweenData.reverseMark = false;
        }
    }


    //Generate,0,180,120,0.1,0,1,0,-5,-5
    protected void decodeGenerateTweenScript(ref UITweenData tweenData, string[] values, UITweenData commonData, bool complex, int varMapId)
    {
        // Layout: kind, from x/y/z with source tags, to x/y/z, then optional apex x/y/z, duration
        // and delay, with no style or method field. commonData is not read, so method and
        // reverseMark keep the constructor's values. For example,
        // "Generate,0,180,120,0.1,0,1,0,-5,-5" gives from (0,180,120), to (0.1,0,1), apex
        // (0,-5,-5), and duration and delay 0.
        tweenData = new UITweenData(UITweenData.TweenType.Generate);
        tweenData.type = UITweenData.TweenType.Generate;

        Vector3 valueVector = Vector3.zero;

        tweenData.fromCurrentX = parseSelfValueWithIndex(values[1], ref valueVector.x, ref tweenData.fromXIndex, ref tweenData.fromXIndexExpression, ref tweenData.fromXValueExpression, complex, varMapId);
        tweenData.fromCurrentY = parseSelfValueWithIndex(values[2], ref valueVector.y, ref tweenData.fromYIndex, ref tweenData.fromYIndexExpression, ref tweenData.fromYValueExpression, complex, varMapId);
        tweenData.fromCurrentZ = parseSelfValueWithIndex(values[3], ref valueVector.z, ref tweenData.fromZIndex, ref tweenData.fromZIndexExpression, ref tweenData.fromZValueExpression, complex, varMapId);
        tweenData.setFrom(valueVector);

        valueVector = Vector3.zero;
        // The to parts here take no source tags; a tagged field becomes an expression, or 0 when
        // parsing fails.
        parseValueWithComplex(values[4], ref valueVector.x, ref tweenData.toXValueExpression, complex, varMapId);
        parseValueWithComplex(values[5], ref valueVector.y, ref tweenData.toYValueExpression, complex, varMapId);
        parseValueWithComplex(values[6], ref valueVector.z, ref tweenData.toZValueExpression, complex, varMapId);
        tweenData.setTo(valueVector);

        valueVector = Vector3.zero;
        if (values.Length > 7)
        {
            parseValueWithComplex(values[7], ref valueVector.x, ref tweenData.apexXValueExpression, complex, varMapId);
        }
        else
        {
            valueVector.x = 0;
        }
        if (values.Length > 8)
        {
            parseValueWithComplex(values[8], ref valueVector.y, ref tweenData.apexYValueExpression, complex, varMapId);
        }
        else {
            valueVector.y = 0;
        }
        if (values.Length > 9)
        {
            parseValueWithComplex(values[9], ref valueVector.z, ref tweenData.apexZValueExpression, complex, varMapId);
        }
        else {
            valueVector.z = 0;
        }
        tweenData.setApex(valueVector);

        if (values.Length > 10)
        {
            parseValueWithComplex(values[10], ref tweenData.duration, ref tweenData.durationValueExpression, complex, varMapId);
        }
        else { tweenData.duration = 0; }

        if (values.Length > 11)
        {
            // This is the only decoder whose delay can be an expression; in the others delay goes
            // through float.Parse.
            parseValueWithComplex(values[11], ref tweenData.delay, ref tweenData.delayValueExpression, complex, varMapId);
        }
        else { tweenData.delay = 0; }
    }

    //Parse 1,{host}3,F,{host_g}9,T,{0}60,70,{1}30,90,0.5,5
    protected bool parseSelfValue(string valueStr, ref float value)
    {
        // Only the "{0}" tag is recognised here, and it is removed wherever it appears before the
        // rest is parsed. "{0}" gives true with value 0, "{0}60" gives true with 60, "60" gives
        // false with 60, and "abc" gives false and leaves value unchanged.
        bool self = false;
        if (valueStr.Equals("{0}"))
        {
            self = true;
            valueStr = string.Empty;
            value = 0;
        }
        else
        {
            if (valueStr.Contains("{0}"))
            {
                self = true;
                valueStr = valueStr.Replace("{0}", string.Empty);
            }
            float valueFloat = 0f;
            if (float.TryParse(valueStr, out valueFloat))
            {
                value = valueFloat;
            }
        }
        return self;
    }

    //Parse 1,{host}3,F,{host_g}9,T,{0}60,70,{1}30,90,0.5,5
    protected UITweenData.TweenFromType parseSelfValueWithIndex(string valueStr, ref float value, ref int index, ref UIExpression indexExpression, ref UIExpression valueExpression, bool complex, int varMapId)
    {
        // All three out fields are reset first, so a reused tween never keeps an index or
        // expression left over from an earlier parse.
        index = 0;
        indexExpression = null;
        valueExpression = null;
        // Only the first "{" and the first "}" count, so "{host}{1}5" keeps "{1}5" as the value
        // text. A "}" placed before the "{" makes the Substring length negative and throws.
        int posestart = valueStr.IndexOf("{");
        if (posestart != -1)
        {
            int poseend = valueStr.IndexOf("}");
            // With an opening brace but no closing one, as in "{host", the text falls through to
            // the untagged path below. It is not a number, so it becomes an expression when
            // complex is on and is ignored otherwise.
            if (poseend != -1)
            {
                UITweenData.TweenFromType from = UITweenData.TweenFromType.None;
                int valueIndex = -1;
                // For "{host}3", posestart is 0 and poseend is 5, so indexStr is "host" and the
                // value text after the brace is "3".
                string indexStr = valueStr.Substring(posestart + 1, poseend - (posestart + 1));
                // A numeric tag such as "{1}" reads as an index into a value list. "host",
                // "host_g" and "ground" name a source instead, and the text match is
                // case-sensitive.
                if (int.TryParse(indexStr, out valueIndex))
                {
                    // int.TryParse accepts a sign, so "{-1}5" gives source Current with index -1
                    // and value 5.
                    index = valueIndex;
                    from = UITweenData.TweenFromType.Current;
                }
                else if (indexStr.Equals("host"))
                {
                    from = UITweenData.TweenFromType.Host;
                }
                else if (indexStr.Equals("host_g"))
                {
                    from = UITweenData.TweenFromType.HostGround;
                }
                else if (indexStr.Equals("ground"))
                {
                    from = UITweenData.TweenFromType.Ground;
                }
                // When the tag is recognised, the text after the closing brace is an offset or
                // literal. With nothing after the brace, value keeps whatever the caller passed
                // in, which is zero in every decoder here.
                if (from != UITweenData.TweenFromType.None)
                {
                    valueStr = valueStr.Substring(poseend + 1);
                    if (!string.IsNullOrEmpty(valueStr))
                    {
                        float valueFloat = 0f;
                        if (float.TryParse(valueStr, out valueFloat))
                        {
                            // For example, "{host}abc" with complex on gives source Host, an
                            // expression built from "abc" and value 0; with complex off the offset
                            // is dropped and the source is still Host.
                            value = valueFloat;
                        }
                        else if (complex)
                        {
                            valueExpression = UITweenAdvParser.instance.parseTweenExpression(valueStr, varMapId);
                        }
                    }
                    return from;
                }
                else if (complex)
                {
                    // An unknown tag such as "{x+1}5" gives an index expression from "x+1" and
                    // value 5. Without complex the whole text, braces included, reaches the
                    // untagged path, fails to parse, and returns None with value left at 0.
                    indexExpression = UITweenAdvParser.instance.parseTweenExpression(indexStr, varMapId);
                    valueStr = valueStr.Substring(poseend + 1);
                    if (!string.IsNullOrEmpty(valueStr))
                    {
                        float valueFloat = 0f;
                        if (float.TryParse(valueStr, out valueFloat))
                        {
                            value = valueFloat;
                        }
                        else
                        {
                            valueExpression = UITweenAdvParser.instance.parseTweenExpression(valueStr, varMapId);
                        }
                    }
                    // An index expression is still reported as Value, so callers tell it apart
                    // from a literal index only through indexExpression being non-null.
                    return UITweenData.TweenFromType.Current;
                }
            }
        }
        // This is the untagged path. A plain number sets value, and anything else becomes an
        // expression only when complex is set. Without complex, value stays as the caller passed
        // it.
        if(!string.IsNullOrEmpty(valueStr))
        {
            float valueFloat = 0f;
            if (float.TryParse(valueStr, out valueFloat))
            {
                value = valueFloat;
            }
            else if(complex)
            {
                valueExpression = UITweenAdvParser.instance.parseTweenExpression(valueStr, varMapId);
            }
        }
        return UITweenData.TweenFromType.None;
    }

    /// <summary>
    /// Unlike the tagged parser, this one never checks complex. Any text that is not a number
    /// always turns into an expression, and value is forced to zero in that case. Empty text yields
    /// zero with no expression.
    /// </summary>
    protected void parseValueWithComplex(string valueStr, ref float value, ref UIExpression valueExpression, bool complex, int varMapId)
    {
        // Both outputs are cleared first, so an empty field overwrites any earlier value or
        // expression with zero and null.
        valueExpression = null;
        value = 0;
        if (string.IsNullOrEmpty(valueStr))
        {
            return;
        }
        // TryParse writes straight into value, so "0.5" returns here with value 0.5 and no
        // expression.
        if (float.TryParse(valueStr, out value))
        {
            return;
        }
        // A failed TryParse has already written zero to value through the out argument. Setting it
        // again makes the rule explicit: an expression always pairs with value 0.
        value = 0;
        valueExpression = UITweenAdvParser.instance.parseTweenExpression(valueStr, varMapId);
    }
}
