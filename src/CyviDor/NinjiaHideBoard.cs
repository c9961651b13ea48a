/*
 * Holds a board cell's grid indices, type number and hasNinjia flag.
 */
using UnityEngine;

namespace CyviDor
{
    public class NinjiaHideBoard : MonoBehaviour
    {
        public int indexX;
        public int indexY;
        public int type;
        public bool hasNinjia;
    }
}
