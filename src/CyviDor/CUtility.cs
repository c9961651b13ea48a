/*
 * Converts between delimiter-separated strings and lists of numbers or strings, tests two
 * rectangles for overlap, and appends lines to a text file. The plain Parse methods split with
 * string.Split and parse each field strictly, so one bad or empty field throws. The Lite variants
 * scan with IndexOf, store 0 for fields that fail to parse, and drop an empty final field. The
 * Encode methods append to the caller's string instead of replacing it, and return 256 on overflow
 * or 0 on success.
 */
using System;

namespace CyviDor
{
    public class CUtility
    {
        /// <summary>
        /// 解析浮点列表，浮点之间用sep指定的字符分割
        /// </summary>
        public static void ParseDoubleList(string pList, char sep, ref System.Collections.Generic.List<double> vIDList)
        {
            // The list is cleared first, so a null or empty input leaves it empty rather than
            // holding earlier values. double.Parse throws on any field it cannot read, including
            // the empty field between two adjacent separators.
            vIDList.Clear();
            if (string.IsNullOrEmpty(pList)) return;
            if (pList.Length == 0) return;
            string[] vFields = pList.Split(sep);
            for (int i = 0, i_max = vFields.Length; i < i_max; i++)
            {
                vIDList.Add(double.Parse(vFields[i]));
            }
        }

        /// <summary>
        /// 解析浮点列表，浮点之间用sep指定的字符分割
        /// </summary>
        public static void ParseFloatList(string pList, char sep, ref System.Collections.Generic.List<float> vIDList)
        {
            // Same contract as ParseDoubleList but using float.Parse, so "1,,2" throws instead of
            // yielding three values.
            vIDList.Clear();
            if (string.IsNullOrEmpty(pList)) return;
            if (pList.Length == 0) return;
            string[] vFields = pList.Split(sep);
            for (int i = 0, i_max = vFields.Length; i < i_max; i++)
            {
                vIDList.Add(float.Parse(vFields[i]));
            }
        }

        /// <summary>
        /// 解析浮点列表，浮点之间用sep指定的字符分割
        /// </summary>
        public static void ParseFloatListLite(string pList, char sep, ref System.Collections.Generic.List<float> vIDList)
        {
            vIDList.Clear();
            if (string.IsNullOrEmpty(pList)) return;
            float tID = 0;
            // With no separator the whole string is one field, so "abc" yields a single 0 rather
            // than an empty list.
            int vIndex = pList.IndexOf(sep);
            if (vIndex < 0)
            {
                if (float.TryParse(pList, out tID))
                {
                    vIDList.Add(tID);
                }
                else
                {
                    vIDList.Add(0);
                }
                return;
            }
            // vIndex1 marks the start of the current field and vIndex the separator that ends it.
            // For "1,,2" with ',' the loop adds 1 and then 0 for the empty middle field, leaving
            // vIndex1 at 3 so the tail adds 2.
            int vIndex1 = 0;
            while (vIndex >= 0)
            {
                if (float.TryParse(pList.Substring(vIndex1, vIndex - vIndex1), out tID))
                {
                    vIDList.Add(tID);
                }
                else
                {
                    vIDList.Add(0);
                }
                vIndex1 = vIndex + 1;
                vIndex = pList.IndexOf(sep, vIndex1);
            }
            // A trailing separator leaves vIndex1 equal to the length, so "1,2," gives two values
            // with no final 0.
            if (vIndex1 < pList.Length)
            {
                if (float.TryParse(pList.Substring(vIndex1), out tID))
                {
                    vIDList.Add(tID);
                }
                else
                {
                    vIDList.Add(0);
                }
            }
        }

        public static void ParseIntList(string pList, char sep, ref System.Collections.Generic.List<int> vIDList)
        {
            // Because the list is passed by ref, a null argument is replaced by a new list that
            // the caller receives back; the float and double versions need a non-null list.
            if (vIDList == null)
            {
                vIDList = new System.Collections.Generic.List<int>();
            }
            else
            {
                vIDList.Clear();
            }
            if (string.IsNullOrEmpty(pList)) return;
            if (pList.Length == 0) return;
            string[] vFields = pList.Split(sep);
            for (int i = 0, i_max = vFields.Length; i < i_max; i++)
            {
                vIDList.Add(int.Parse(vFields[i]));
            }
        }

        /// <summary>
        /// 解析整数列表，整数之间用sep指定的字符分割
        /// </summary>
        public static void ParseIntListLite(string pList, char sep, ref System.Collections.Generic.List<int> vIDList)
        {
            if (vIDList == null)
            {
                vIDList = new System.Collections.Generic.List<int>();
            }
            else
            {
                vIDList.Clear();
            }
            if (string.IsNullOrEmpty(pList)) return;
            // Behaves like ParseFloatListLite but with int.TryParse, so a field such as "1.5", or
            // one beyond the int range, is stored as 0.
            int tID = 0;
            int vIndex = pList.IndexOf(sep);
            if (vIndex < 0)
            {
                if (int.TryParse(pList, out tID))
                {
                    vIDList.Add(tID);
                }
                else
                {
                    vIDList.Add(0);
                }
                return;
            }
            int vIndex1 = 0;
            while (vIndex >= 0)
            {
                if (int.TryParse(pList.Substring(vIndex1, vIndex - vIndex1), out tID))
                {
                    vIDList.Add(tID);
                }
                else
                {
                    vIDList.Add(0);
                }
                vIndex1 = vIndex + 1;
                vIndex = pList.IndexOf(sep, vIndex1);
            }
            if (vIndex1 < pList.Length)
            {
                if (int.TryParse(pList.Substring(vIndex1), out tID))
                {
                    vIDList.Add(tID);
                }
                else
                {
                    vIDList.Add(0);
                }
            }
        }

        /// <summary>
        /// 编码整数列表，并将编码结果存入pList
        /// </summary>
        public static int EncodeIntList(ref string pList, int size, string sep, ref System.Collections.Generic.List<int> vIDList)
        {
            // Each value is appended with its separator to whatever pList already holds. Once the
            // length reaches size the method returns 256 at once, leaving the string partly built
            // and ending in a separator.
            foreach (int vID in vIDList)
            {
                pList += string.Format("{0}{1}", vID, sep);
                if (pList.Length >= size)
                {
                    return 256;
                }
            }
            // Only the last character is removed, which trims the trailing separator when sep is
            // one character. For [3, 14] with "," on an empty string, the loop builds "3,14," and
            // this returns "3,14"; with size 5 it stops at "3,14," and returns 256.
            if (vIDList.Count > 0)
            {
                pList = pList.Remove(pList.Length - 1);
            }
            return 0;
        }

        /// <summary>
        /// 解析字符串列表，字符之间用sep指定的字符分割
        /// </summary>
        public static void ParseStringList(string pField, char sep, ref System.Collections.Generic.List<string> vFields)
        {
            // Unlike the number parsers, this does not clear vFields, so results are appended to
            // existing entries; an empty string adds one empty entry.
            if (pField == null) return;
            string[] vsFields = pField.Split(sep);
            for (int i = 0, i_max = vsFields.Length; i < i_max; i++)
            {
                vFields.Add(vsFields[i]);
            }
        }

        /// <summary>
        /// 解析字符串列表，字符之间用sep指定的字符分割
        /// </summary>
        public static void ParseStringListLite(string pField, char sep, ref System.Collections.Generic.List<string> vFields)
        {
            if (pField == null) return;
            // Differs from ParseStringList only at the end: "a,b," gives "a" and "b" here, but a
            // third empty entry with Split.
            int vIndex = pField.IndexOf(sep);
            if (vIndex < 0)
            {
                vFields.Add(pField);
                return;
            }
            int vIndex1 = 0;
            while (vIndex >= 0)
            {
                vFields.Add(pField.Substring(vIndex1, vIndex - vIndex1));
                vIndex1 = vIndex + 1;
                vIndex = pField.IndexOf(sep, vIndex1);
            }
            if (vIndex1 < pField.Length)
            {
                vFields.Add(pField.Substring(vIndex1));
            }
        }

        /// <summary>
        /// 编码字符串列表，并将编码结果存入pList
        /// </summary>
        public static int EncodeStringList(ref string pField, int size, string sep, ref System.Collections.Generic.List<string> vFields)
        {
            foreach (string vField in vFields)
            {  
                pField += vField + sep;
                if (pField.Length >= size)
                {
                    return 256;
                }
            }
            if (vFields.Count > 0)
            {
                pField = pField.Remove(pField.Length - 1);
            }
            return 0;
        }

        /// <summary>
        /// 编码键值向量列表，并将编码结果存入pList
        /// </summary>
        public static int EncodeKeyValueVector(ref string pField, int size, string sep1, string sep2, ref System.Collections.Generic.List<KeyValue> vFields)
        {
            // Each pair is written as key, sep1, value, sep2, so sep1 "=" and sep2 ";" build
            // "1=5;2=7;" and the trim gives "1=5;2=7". The Count check leaves pField untouched for
            // an empty list.
            if (vFields.Count > 0)
            {
                foreach (KeyValue vField in vFields)
                {                    
                    pField += string.Format("{0}{1}{2}{3}", vField.nKey, sep1, vField.nValue, sep2);
                    if (pField.Length >= size)
                    {
                        return 256;
                    }
                }
                pField = pField.Remove(pField.Length - 1);
            }
            return 0;
        }

        public static bool IsRectangleCollide(RectangleArea dest_area, RectangleArea attack_area)
        {
            // The rectangles are apart only if one lies wholly left, right, above or below the
            // other. The comparisons are strict, so x ranges 0–10 and 10–20 count as colliding.
            // Each area is assumed to have x1 <= x2 and y1 <= y2.
            if (dest_area.x2 < attack_area.x1
                || dest_area.x1 > attack_area.x2
                || dest_area.y1 > attack_area.y2
                || dest_area.y2 < attack_area.y1)
                return false;
            return true;
        }

        public static void Append2File(string path, string info)
        {
            // Creates the file when it is absent and appends otherwise. Each call opens and closes
            // its own writer, so info is written out as one line before the method returns.
            System.IO.FileInfo file = new System.IO.FileInfo(path);
            System.IO.StreamWriter writer;
            if (!file.Exists)
            {
                writer = file.CreateText();
            }
            else
            {
                writer = file.AppendText();
            }
            writer.WriteLine(info);
            writer.Close();
            writer.Dispose();
        }
    }
}
