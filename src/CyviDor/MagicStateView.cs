/*
 * Empty UIWrapper subclass with only a default constructor and no added behavior.
 */
using UnityEngine;

namespace CyviDor
{
    public class MagicStateView : UIWrapper
    {
        public MagicStateView()
        {
        }
    }
}
