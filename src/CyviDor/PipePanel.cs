/*
 * A component that only holds data: pic_id, rotate, pipeVal, posX, posY, type and child PipePanel
 * references.
 */
using UnityEngine;
using CyviDor;
using System.Collections.Generic;

namespace CyviDor
{
    public class PipePanel : MonoBehaviour
    {
        public int pic_id;
        public int rotate;
        public int[] pipeVal;
        public int posX;
        public int posY;
        public int type;
        public List<PipePanel> children;
    }
}
