/*
 * Four integer edge values in public fields; the constructor zeroes them through reset, and
 * setObject copies all four from another instance, which must not be null.
 */
using UnityEngine;
using LitJson;
using CyviDor;

namespace CyviDor
{
    public class Point4
    {
        public int left;
        public int right;
        public int top;
        public int bottom;

        public Point4()
        {
            reset();
        }

        public void reset()
        {
            left = 0;
            right = 0;
            top = 0;
            bottom = 0;
        }

        public void setObject(Point4 p4)
        {
            left = p4.left;
            right = p4.right;
            top = p4.top;
            bottom = p4.bottom;
        }
    }


}
