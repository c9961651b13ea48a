/*
 * Turns game values (numbers, bools, strings, Unity vectors, animation curves, dates and lists of
 * these) into XML element text <key>value</key> and attribute text key="value", and parses
 * attribute text back into those values. All encode paths go through the encodeValue overloads.
 * Each decodeProperty method reverses one of them, so the separators passed when encoding must
 * match the ones passed when decoding. Lists are flattened into one string by joining item
 * encodings with a list separator, and nested lists add an outer separator, so vector, inner and
 * outer separators must all differ. The class holds no state, and every method is static and works
 * only on its arguments.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Builds XML element and attribute text from game values and reads attribute text back. Bools are
/// written as 1 or 0; numbers use plain ToString and are read back with Parse or TryParse, floats
/// in the invariant culture.
/// </summary>
public class XmlUtils {	

    #region 编码
    /// <summary>
    /// 分隔符，可自定义。
    /// </summary>
	public const char SPLIT_COMMA 	= ',';
    /// <summary>
    /// Matches the character the generic encodeNode writes between list items, while SPLIT_COMMA
    /// matches the separator that animation curve text uses between its fields, so a list of curves
    /// must not use the comma as its list separator.
    /// </summary>
    public const char SPLIT_VLINE = '|';

    #region 节点

    /// <summary>
    /// 编码一个元素节点and赋值。
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string encodeNode(string key, string value) {
        // Key and value are inserted verbatim with no escaping, so any '<', '&' or quote in value
        // appears in the output as is; for example encodeNode("hp", "10") gives <hp>10</hp>.
        return string.Format("<{0}>{1}</{0}>", key, value);
    }

    /// <summary>
    /// The int, float, byte and bool overloads format through the matching encodeValue before
    /// wrapping, so an int 7 under key "n" gives &lt;n&gt;7&lt;/n&gt;.
    /// </summary>
    public static string encodeNode(string key, int value) {
        return encodeNode(key, encodeValue(value));
    }

    public static string encodeNode(string key, float value) {
        return encodeNode(key, encodeValue(value));
    }

    public static string encodeNode(string key, byte value) {
        return encodeNode(key, encodeValue(value));
    }
    public static string encodeNode(string key, bool value) {
        return encodeNode(key, encodeValue(value));
    }

    /// <summary>
    /// The split character goes between components, e.g. (1, 2) with ',' becomes
    /// &lt;pos&gt;1,2&lt;/pos&gt;; it must match the split later given to decodePropertyVector2.
    /// </summary>
    public static string encodeNode(string key, Vector2 value, char split) {
        return encodeNode(key, encodeValue(value, split));
    }

    public static string encodeNode(string key, Vector3 value, char split) {
        return encodeNode(key, encodeValue(value, split));
    }

    public static string encodeNode(string key, Vector4 value, char split) {
        return encodeNode(key, encodeValue(value, split));
    }

    /// <summary>
    /// A null curve or one with no keys encodes to an empty string, giving an element with no
    /// content such as &lt;curve&gt;&lt;/curve&gt;.
    /// </summary>
    public static string encodeNode(string key, AnimationCurve value) {
        return encodeNode(key, encodeValue(value));
    }

    /// <summary>
    /// 编码一个元素节点and赋值。
    /// </summary>
    /// <param name="key"></param>
    /// <param name="values"></param>
    /// <returns></returns>
    public static string encodeNode<T>(string key, List<T> values, char vectorSplit, bool ignoreEmpty = false) {
        // Items are appended to value one by one: the item that starts the text gets no separator,
        // and each later one is preceded by '|', which is hard-coded here rather than taken from a
        // parameter.
        string value = string.Empty;
        int count = values.Count;
        for (int i = 0; i < count; i++) {
            // The type tests run in this order, so each item is encoded by the first branch that
            // matches; an enum is unboxed to int, which works only when the enum's underlying type
            // is int.
            if (values[i] is Enum) {
                // Decides whether this item starts the text. Without ignoreEmpty only index 0
                // does, so {"", "a"} gives "|a". With ignoreEmpty an item starts the text while
                // value is still empty, so leading items that encode to empty vanish and {"", "a"}
                // gives "a". Empty items after a non-empty one still add a separator: {"a", "",
                // "b"} gives "a||b".
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((int)(object)values[i]);
                } else {
                    value = string.Format("{0}|{1}", value, encodeValue((int)(object)values[i]));
                }
            } else if (values[i] is Vector2) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((Vector2)(object)values[i], vectorSplit);
                } else {
                    value = string.Format("{0}|{1}", value, encodeValue((Vector2)(object)values[i], vectorSplit));
                }
            } else if (values[i] is Vector3) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((Vector3)(object)values[i], vectorSplit);
                } else {
                    value = string.Format("{0}|{1}", value, encodeValue((Vector3)(object)values[i], vectorSplit));
                }
            } else if (values[i] is Vector4) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((Vector4)(object)values[i], vectorSplit);
                } else {
                    value = string.Format("{0}|{1}", value, encodeValue((Vector4)(object)values[i], vectorSplit));
                }
            } else if (values[i] is int) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((int)(object)values[i]);
                } else {
                    value = string.Format("{0}|{1}", value, encodeValue((int)(object)values[i]));
                }
            } else if (values[i] is bool) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((bool)(object)values[i]);
                } else {
                    value = string.Format("{0}|{1}", value, encodeValue((bool)(object)values[i]));
                }
            } else if (values[i] is float) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((float)(object)values[i]);
                } else {
                    value = string.Format("{0}|{1}", value, encodeValue((float)(object)values[i]));
                }
            } else if (values[i] is byte) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((byte)(object)values[i]);
                } else {
                    value = string.Format("{0}|{1}", value, encodeValue((byte)(object)values[i]));
                }
            } else if (values[i] is string) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((string)(object)values[i]);
                } else {
                    value = string.Format("{0}|{1}", value, encodeValue((string)(object)values[i]));
                }
            } else {
                // Any other type falls back to its ToString output, and decodePropertyList has no
                // branch to read such items back.
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue(values[i].ToString());
                } else {
                    value = string.Format("{0}|{1}", value, encodeValue(values[i].ToString()));
                }
            }
        }
        // An empty list leaves value empty and yields an element with no content.
        return encodeNode(key, value);
    }
    #endregion

    #region 属性

    /// <summary>
    /// 编码一个属性。
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string encodeProperty(string key, string value) {
        // The value is placed between double quotes without escaping, e.g. encodeProperty("id", 5)
        // gives id="5".
        return string.Format("{0}=\"{1}\"", key, value);
    }

    public static string encodeProperty(string key, int value) {
        return encodeProperty(key, encodeValue(value));
    }

    public static string encodeProperty(string key, float value) {
        return encodeProperty(key, encodeValue(value));
    }

    public static string encodeProperty(string key, byte value) {
        return encodeProperty(key, encodeValue(value));
    }
    public static string encodeProperty(string key, bool value) {
        return encodeProperty(key, encodeValue(value));
    }

    public static string encodeProperty(string key, Vector2 value, char split) {
        return encodeProperty(key, encodeValue(value, split));
    }

    public static string encodeProperty(string key, Vector3 value, char split) {
        return encodeProperty(key, encodeValue(value, split));
    }

    public static string encodeProperty(string key, Vector4 value, char split) {
        return encodeProperty(key, encodeValue(value, split));
    }

    public static string encodeProperty(string key, AnimationCurve value) {
        return encodeProperty(key, encodeValue(value));
    }

    /// <summary>
    /// Produces only the joined value text, without key or quotes, so the List&lt;List&lt;T&gt;&gt;
    /// overload can nest it and the keyed overload can wrap it. Unlike encodeNode, the list
    /// separator here is a parameter; e.g. {1, 2, 3} with listSplit ',' gives "1,2,3".
    /// </summary>
    public static string encodeProperty<T>(List<T> values, char vectorSplit, char listSplit, bool ignoreEmpty = false) {
        string value = string.Empty;
        int count = values.Count;
        for (int i = 0; i < count; i++) {
            if (values[i] is Enum) {
                // Same start-of-text rule as in encodeNode: without ignoreEmpty only index 0
                // starts the text; with it, any item does while nothing has been written yet.
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((int)(object)values[i]);
                } else {
                    value = string.Format("{0}{1}{2}", value, listSplit, encodeValue((int)(object)values[i]));
                }
            } else if (values[i] is Vector2) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((Vector2)(object)values[i], vectorSplit);
                } else {
                    value = string.Format("{0}{1}{2}", value, listSplit, encodeValue((Vector2)(object)values[i], vectorSplit));
                }
            } else if (values[i] is Vector3) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((Vector3)(object)values[i], vectorSplit);
                } else {
                    value = string.Format("{0}{1}{2}", value, listSplit, encodeValue((Vector3)(object)values[i], vectorSplit));
                }
            } else if (values[i] is Vector4) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((Vector4)(object)values[i], vectorSplit);
                } else {
                    value = string.Format("{0}{1}{2}", value, listSplit, encodeValue((Vector4)(object)values[i], vectorSplit));
                }
            } else if (values[i] is int) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((int)(object)values[i]);
                } else {
                    value = string.Format("{0}{1}{2}", value, listSplit, encodeValue((int)(object)values[i]));
                }
            } else if (values[i] is bool) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((bool)(object)values[i]);
                } else {
                    value = string.Format("{0}{1}{2}", value, listSplit, encodeValue((bool)(object)values[i]));
                }
            } else if (values[i] is float) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((float)(object)values[i]);
                } else {
                    value = string.Format("{0}{1}{2}", value, listSplit, encodeValue((float)(object)values[i]));
                }
            } else if (values[i] is byte) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((byte)(object)values[i]);
                } else {
                    value = string.Format("{0}{1}{2}", value, listSplit, encodeValue((byte)(object)values[i]));
                }
            } else if (values[i] is string) {
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = encodeValue((string)(object)values[i]);
                } else {
                    value = string.Format("{0}{1}{2}", value, listSplit, encodeValue((string)(object)values[i]));
                }
            } else {
                // Types outside the listed ones are written as empty items that keep only their
                // position, so without ignoreEmpty a list of two such items gives just the
                // separator, e.g. "|".
                if (ignoreEmpty ? string.IsNullOrEmpty(value) : (i == 0)) {
                    value = string.Empty;
                } else {
                    value = string.Format("{0}{1}{2}", value, listSplit, string.Empty);
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Each inner list is encoded with listInnerSplit and ignoreEmpty left false, then the results
    /// are joined with listOuterSplit; e.g. [[1, 2], [3]] with ',' inner and '|' outer gives
    /// "1,2|3".
    /// </summary>
    public static string encodeProperty<T>(List<List<T>> values, char vectorSplit, char listInnerSplit, char listOuterSplit) {
        string value = string.Empty;
        int count = values.Count;
        for (int i = 0; i < count; i++) {
            // The test is on the text so far, not on the index, so inner lists that encode to
            // empty before the first non-empty one are dropped: [[], [1]] gives "1", while [[1],
            // []] gives "1|".
            if (string.IsNullOrEmpty(value)) {
                value = encodeProperty<T>(values[i], vectorSplit, listInnerSplit);
            } else {
                value = string.Format("{0}{1}{2}", value, listOuterSplit, encodeProperty<T>(values[i], vectorSplit, listInnerSplit));
            }
        }
        return value;
    }

    /// <summary>
    /// 编码一个属性。
    /// </summary>
    /// <param name="key"></param>
    /// <param name="values"></param>
    /// <returns></returns>
    public static string encodeProperty<T>(string key, List<T> values, char vectorSplit, char listSplit) {
        // Wraps the joined list text as an attribute, e.g. key "ids" with {4, 5} and ',' gives
        // ids="4,5".
        string value = encodeProperty<T>(values, vectorSplit, listSplit);
        return encodeProperty(key, value);
    }
    #endregion

    #region 值
    public static string encodeValue(string value) {
        return value;
    }

    public static string encodeValue(int value) {
        return value.ToString();
    }

    public static string encodeValue(long value) {
        return value.ToString();
    }

    public static string encodeValue(ulong value) {
        return value.ToString();
    }

    public static string encodeValue(decimal value) {
        return value.ToString();
    }

    public static string encodeValue(float value) {
        // Floats use the invariant culture so the decimal point is always '.', matching
        // decodePropertyFloat regardless of the machine's culture; 2.5f gives "2.5".
        return value.ToString(CultureInfo.InvariantCulture);
    }

    public static string encodeValue(double value) {
        // Unlike float, double and decimal format with the current culture, so their decimal
        // separator can differ between machines.
        return value.ToString();
    }

    public static string encodeValue(byte value) {
        return value.ToString();
    }

    public static string encodeValue(bool value) {
        // The decoders treat only the integer 1 as true, so this form round-trips.
        return (value ? 1 : 0).ToString();
    }

    public static string encodeValue(Vector2 value, char split) {
        // The split character is format argument {2}, placed between x and y; e.g. (0.5, -1) with
        // ';' gives "0.5;-1".
        return string.Format(CultureInfo.InvariantCulture, "{0}{2}{1}", value.x, value.y, split);
    }

    public static string encodeValue(Vector3 value, char split) {
        return string.Format(CultureInfo.InvariantCulture, "{0}{3}{1}{3}{2}", value.x, value.y, value.z, split);
    }

    public static string encodeValue(Vector4 value, char split) {
        return string.Format(CultureInfo.InvariantCulture, "{0}{4}{1}{4}{2}{4}{3}", value.x, value.y, value.z, value.w, split);
    }

    /// <summary>
    /// 结尾时不能有 “，”
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string encodeValue(AnimationCurve value) {
        string encoded = string.Empty;
        // A null curve or one with no keys yields an empty string, which
        // decodePropertyAnimationCurve turns back into null, not into an empty curve.
        if (value != null && value.length > 0) {
            Keyframe end;
            int count = value.keys.Length;
            for (int i = 0; i < count; i++) {
                end = value.keys[i];
                if (i == 0) {
                    // Each keyframe contributes five comma-separated fields in the order time,
                    // value, inTangent, outTangent, tangentMode; the comma is fixed, not a
                    // parameter.
                    encoded = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4}", end.time, end.value, end.inTangent, end.outTangent, end.tangentMode);
                }
                else {
                    // Later keys are appended after a comma to form one flat list, so two keys
                    // give ten fields, e.g. "0,0,0,0,0,1,1,0,0,0".
                    encoded = string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5}", encoded, end.time, end.value, end.inTangent, end.outTangent, end.tangentMode);
                }
            }
        }
        return encoded;
    } 

    /// <summary>
    /// 将时间转换为字符串。
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string encodeValue(DateTime value) {
		// Ticks count 100-nanosecond units from DateTime.MinValue and carry no DateTimeKind, so
		// the decoded value comes back with Kind Unspecified.
		return value.Ticks.ToString();
	}

    #endregion

    #endregion

    #region 解码---属性
    public static string decodePropertyString(string value) {
        return value;
    }

    public static int decodePropertyInt(string value) {
        int dValue = 0;
        // int.TryParse with no provider follows the current culture; null, empty, non-numeric or
        // out-of-range text gives 0 instead of throwing.
        if (int.TryParse(value, out dValue)) {
            return dValue;
        } else {
            return 0;
        }
    }

    public static float decodePropertyFloat(string value) {
        float dValue = 0;
        // Accepts a sign, decimal point, exponent and group separators in the invariant culture,
        // e.g. "1.5e2" gives 150; any failure gives 0.
        if (float.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out dValue)) {
            return dValue;
        } else {
            return 0;
        }
    }

    public static bool decodePropertyBool(string value) {
        int dValue = 0;
        if (int.TryParse(value, out dValue)) {
            // Only text that parses to exactly 1 is true; "2", "-1", "true" and unparsable text
            // are all false.
            return dValue == 1;
        } else {
            return false;
        }
    }

    public static Vector2 decodePropertyVector2(string value, char split) {
        Vector2 dValue = Vector2.zero;
        if (!string.IsNullOrEmpty(value)) {
            // Missing trailing parts keep the zero from Vector2.zero, so "3" gives (3, 0), and
            // parts beyond the second are ignored; an unparsable part becomes 0 through
            // decodePropertyFloat.
            string[] args = value.Split(split);
            if (args != null) {
                if (args.Length > 0)
                    dValue.x = decodePropertyFloat(args[0]);
                if (args.Length > 1)
                    dValue.y = decodePropertyFloat(args[1]);
            }
        }
        return dValue;
    }

    public static Vector3 decodePropertyVector3(string value, char split) {
        Vector3 dValue = Vector3.zero;
        if (!string.IsNullOrEmpty(value)) {
            // Same part-by-part reading as decodePropertyVector2, with a third part for z; "1,2"
            // with ',' gives (1, 2, 0).
            string[] args = value.Split(split);
            if (args != null) {
                if (args.Length > 0)
                    dValue.x = decodePropertyFloat(args[0]);
                if (args.Length > 1)
                    dValue.y = decodePropertyFloat(args[1]);
                if (args.Length > 2)
                    dValue.z = decodePropertyFloat(args[2]);
            }
        }
        return dValue;
    }

    public static Vector4 decodePropertyVector4(string value, char split) {
        Vector4 dValue = Vector4.zero;
        if (!string.IsNullOrEmpty(value)) {
            // Reads up to four parts into x, y, z and w, with each missing part left at 0.
            string[] args = value.Split(split);
            if (args != null) {
                if (args.Length > 0)
                    dValue.x = decodePropertyFloat(args[0]);
                if (args.Length > 1)
                    dValue.y = decodePropertyFloat(args[1]);
                if (args.Length > 2)
                    dValue.z = decodePropertyFloat(args[2]);
                if (args.Length > 3)
                    dValue.w = decodePropertyFloat(args[3]);
            }
        }
        return dValue;
    }

    public static AnimationCurve decodePropertyAnimationCurve(string value) {//time,value,in,out,tangentMode
        if (!string.IsNullOrEmpty(value)) {
            // The split is always on ',' to match encodeValue(AnimationCurve), so a curve stored
            // in a list needs a list separator other than ','.
            string[] args = value.Split(',');
            if (args != null && args.Length > 0) {
                AnimationCurve curve = new AnimationCurve();
                while (curve.length > 0) {
                    curve.RemoveKey(0);
                }
                int count = args.Length;
                Keyframe item;
                // Reads five fields per keyframe. The field count must be a multiple of five,
                // because otherwise args[i + 1] through args[i + 4] index past the array and
                // throw. Unlike the vector decoders, float.Parse and int.Parse here throw on bad
                // text instead of giving 0.
                for (int i = 0; i < count; i += 5) {
                    item = new Keyframe();
                    item.time = float.Parse(args[i], CultureInfo.InvariantCulture);
                    item.value = float.Parse(args[i + 1], CultureInfo.InvariantCulture);
                    item.inTangent = float.Parse(args[i + 2], CultureInfo.InvariantCulture);
                    item.outTangent = float.Parse(args[i + 3], CultureInfo.InvariantCulture);
                    item.tangentMode = int.Parse(args[i + 4]);
                    curve.AddKey(item);
                }
                return curve;
            }
        }
        return null;
    }

    public static DateTime decodePropertyDateTime(string value) {
        if (!string.IsNullOrEmpty(value)) {
            // The whole string is parsed as a tick count, as written by encodeValue(DateTime);
            // non-numeric text makes long.Parse throw, and null or empty text gives DateTime's
            // default value.
            string[] args = value.Split(',');
            if (args != null) {
                if (args.Length > 0)
                    return new DateTime(long.Parse(value));
            }
        }
        return new DateTime();
    }

    /// <summary>
    /// The type argument, not T, selects the parser, so it must describe T. The enum branch is
    /// reached only when type is typeof(Enum) itself, not a concrete enum type. Non-empty items
    /// whose type matches no branch add nothing.
    /// </summary>
    public static List<T> decodePropertyList<T>(string value, Type type, char vectorSplit, char listSplit, bool ignoreEmpty = true) {
        List<T> values = new List<T>();
        if (!string.IsNullOrEmpty(value)) {
            string[] args = value.Split(listSplit);
            if (args != null && args.Length > 0) {
                int count = args.Length;
                for (int i = 0; i < count; i++) {
                    // Empty items come from adjacent or trailing separators, e.g. "1||2". With
                    // ignoreEmpty, the default, they are skipped, giving [1, 2]; otherwise they
                    // become string.Empty for strings and default(T) for other types, giving [1,
                    // 0, 2] for ints.
                    if (string.IsNullOrEmpty(args[i])) {
                        if (!ignoreEmpty) {
                            if (type.Equals(typeof(string))) {
                                values.Add((T)(object)string.Empty);
                            } else {
                                values.Add(default(T));
                            }
                        } else {
                            continue;
                        }
                    } else {
                        // Strings are trimmed, while ints, floats and bools use Parse, which
                        // throws on non-numeric text rather than giving 0 as the single-value
                        // decoders do.
                        if (type.Equals(typeof(string))) {
                            values.Add((T)(object)(args[i].Trim()));
                        } else if (type.Equals(typeof(int))) {
                            values.Add((T)(object)(int.Parse(args[i])));
                        } else if (type.Equals(typeof(float))) {
                            values.Add((T)(object)(float.Parse(args[i], CultureInfo.InvariantCulture)));
                        } else if (type.Equals(typeof(bool))) {
                            // As in decodePropertyBool, only 1 is true, but text that is not an
                            // integer throws here.
                            values.Add((T)(object)(int.Parse(args[i]) == 1));
                        } else if (type.Equals(typeof(Enum))) {
                            values.Add((T)(object)int.Parse(args[i]));
                        } else if (type.Equals(typeof(Vector2))) {
                            // Each item is split again with vectorSplit, so vectorSplit and
                            // listSplit must differ: "1,2|3,4" with ',' and '|' gives two Vector2
                            // values.
                            values.Add((T)(object)decodePropertyVector2(args[i], vectorSplit));
                        } else if (type.Equals(typeof(Vector3))) {
                            values.Add((T)(object)decodePropertyVector3(args[i], vectorSplit));
                        } else if (type.Equals(typeof(Vector4))) {
                            values.Add((T)(object)decodePropertyVector4(args[i], vectorSplit));
                        } else if (type.Equals(typeof(AnimationCurve))) {
                            values.Add((T)(object)decodePropertyAnimationCurve(args[i]));
                        }
                    }
                }
            }
        }
        return values;
    }

    public static List<List<T>> decodeDoublePropertyList<T>(string value, Type type, char vectorSplit, char listInnerSplit, char listOuterSplit, bool ignoreEmpty = true) {
        List<List<T>> values = new List<List<T>>();
        if (!string.IsNullOrEmpty(value)) {
            // The outer separator is split first, with each group kept as a string; listInnerSplit
            // fills the vectorSplit slot, which strings do not use. Groups are trimmed, and with
            // ignoreEmpty empty groups are dropped.
            List<string> newValues = decodePropertyList<string>(value, typeof(string), listInnerSplit, listOuterSplit, ignoreEmpty);
            int count = newValues.Count;
            for (int i = 0; i < count; i++) {
                // Each group is then decoded with the inner separator, e.g. "1,2|3" with ',' inner
                // and '|' outer gives [[1, 2], [3]]; a group made only of separators, such as ",",
                // gives an empty inner list when ignoreEmpty is set.
                values.Add(decodePropertyList<T>(newValues[i], type, vectorSplit, listInnerSplit, ignoreEmpty));
            }
        }
        return values;
    }
	#endregion
}
