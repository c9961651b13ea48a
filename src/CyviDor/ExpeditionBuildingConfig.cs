/*
 * Gives the inherited dissolve animation of a building cell two entry points. Each one calls the
 * timed or the immediate show or hide variant depending on a flag.
 */
using UnityEngine;

namespace CyviDor
{
    public class ExpeditionBuildingConfig : ExpeditionCellConfig
	{
        public ExpeditionBuildingConfig()
        {
        }

        //需要执行动画的物体可以用这个函数
        public void doCellShowAnimation(bool immediately = false)
        {
            if (immediately)
            {
                doObjectsShowAnimationImmediately();
            }
            else
            {
                doObjectsShowAnimation();
            }
        }

        /// <summary>
        /// Unlike the show method, immediately has no default here, so every caller must pass it.
        /// </summary>
        public void doCellHideAnimation(bool immediately)
        {
            if (immediately)
            {
                doObjectsHideAnimationImmediately();
            }
            else
            {
                doObjectsHideAnimation();
            }
        }
    }
}
