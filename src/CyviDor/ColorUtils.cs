/*
 * Converts between integer or hex-string color channels and Unity Color values. getStringColorBy
 * builds a bracketed six-digit lowercase hex tag from three integers. The two getColorByString
 * overloads parse hex text back into a Color. One takes a single eight-digit alpha-red-green-blue
 * string; the other takes separate six-digit RGB and alpha strings. All of them use two hex digits
 * per channel, and parsed bytes are divided by 255 to land in the 0 to 1 range that Color uses.
 */
using System;
using UnityEngine;
namespace CyviDor
{
    public class ColorUtils
    {
        /// <summary>
        /// 获取颜色 RGB的string
        /// </summary>
        /// <param name="r"></param>
        /// <param name="g"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static string getStringColorBy(int r, int g, int b)
        {
            // ToString("x") gives lowercase hex with no padding, so 10 becomes "a". The checks
            // below pad single digits to two, so (255, 10, 0) yields "[ff0a00]".
            string sr = r.ToString("x");
            string sg = g.ToString("x");
            string sb = b.ToString("x");
            if (sr.Length == 1)
            {
                sr = "0" + sr;
            }
            if (sg.Length == 1)
            {
                sg = "0" + sg;
            }
            if (sb.Length == 1)
            {
                sb = "0" + sb;
            }

            return "[" + sr + sg + sb + "]";
        }
        /// <summary>
        /// 按照字符串艺术字格式获取颜色
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Color getColorByString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return Color.black;
            }
            // Left-padding with zeros makes short input read as if its leading channels were zero:
            // "ff0000" becomes "00ff0000", which gives alpha 0 and red 1. Only the first eight
            // characters are ever read, so any extra characters are ignored.
            int val_len = value.Length;
            while (val_len < 8)
            {
                value = string.Format("0{0}",value);
                val_len = value.Length;
            }
            System.Globalization.NumberStyles nbf = System.Globalization.NumberStyles.HexNumber;

            string sa = value.Substring(0,2);
            string sr = value.Substring(2,2);
            string sg = value.Substring(4,2);
            string sb = value.Substring(6,2);
            
            return new Color()
            {
                a = (int.Parse(sa, nbf) / 255.0f),
                r = (int.Parse(sr, nbf) / 255.0f),
                g = (int.Parse(sg, nbf) / 255.0f),
                b = (int.Parse(sb, nbf) / 255.0f)
            };
        }
        /// <summary>
        /// 按照字符串艺术字格式获取颜色
        /// </summary>
        /// <param name="rgbStr"></param>
        /// <param name="alphaStr"></param>
        /// <returns></returns>
        public static Color getColorByString(string rgbStr, string alphaStr)
        {
            float alpha = 1;            
            System.Globalization.NumberStyles nbf = System.Globalization.NumberStyles.HexNumber;
            
            // Alpha defaults to fully opaque when alphaStr is null or empty. Likewise, an empty
            // rgbStr keeps the zero color channels taken from Color.black, so the result is black
            // at that alpha.
            if (!string.IsNullOrEmpty(alphaStr))
            {
                alpha = (int.Parse(alphaStr, nbf) / 255.0f);
            }

            Color ret = Color.black;
            ret.a = alpha;
            if (!string.IsNullOrEmpty(rgbStr))
            {
                int rgb_len = rgbStr.Length;
                // Padding works as in the single-string overload: "ff" becomes "0000ff", which is
                // pure blue.
                while (rgb_len < 6)
                {
                    rgbStr = string.Format("0{0}",rgbStr);
                    rgb_len = rgbStr.Length;
                }
                string sr = rgbStr.Substring(0,2);
                string sg = rgbStr.Substring(2,2);
                string sb = rgbStr.Substring(4,2);
                ret.r = (int.Parse(sr, nbf) / 255.0f); 
                ret.g = (int.Parse(sg, nbf) / 255.0f);
                ret.b = (int.Parse(sb, nbf) / 255.0f); 
            }            
            
            return ret;
        }
    }
}
