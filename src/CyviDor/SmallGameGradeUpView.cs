/*
 * Shows the grade-up popup: a looping spin on the lights, a sound on init, and two digit sprites
 * picked for the given grade from a table filled in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
    //游戏升级界面
    class SmallGameGradeUpView : UIWindowWrapper
    {
        public GameObject m_lights;
        public UISpriteWrapper m_grade0;
        public UISpriteWrapper m_grade1;
        public UIButtonWrapper m_btnOk;

        /// <summary>
        /// Each entry gives the two sprite-name numbers for one grade: x for the first sprite and y
        /// for the second.
        /// </summary>
        public List<Vector2> m_gradeNameIds = new List<Vector2>();
        public string audioId_gradeUp = string.Empty;

        protected override void onInitWrapper()
        {
            base.onInitWrapper();

            // Rotates the lights through a full turn on z every 5 seconds, looping.
            TweenRotation rotationTween = m_lights.AddComponent<TweenRotation>();
            rotationTween.duration = 5;
            rotationTween.from = new Vector3(0, 0, 0);
            rotationTween.to = new Vector3(0, 0, 360);
            rotationTween.style = UITweener.Style.Loop;//重复
            rotationTween.PlayForward();

            //播放升级音效
            ApplicationControllerCenter.instance.audioApplicationController().playUISound(audioId_gradeUp,false, false);
        }

        public void reset()
        {
            
        }

        public void updateGrade(int grade)
        {
            // The grade is clamped into the table: grade 3 with entry (1,5) at index 2 shows
            // grade_1 and grade_5, and grades past the end use the last entry. The list needs at
            // least one entry, or indexing throws.
            grade--;//表格中等级从1开始，但是游戏中等级需要从0开始
            if (grade < 0)
            {
                grade = 0;
            }
            else if (grade >= m_gradeNameIds.Count)
            {
                grade = m_gradeNameIds.Count - 1;
            }

            m_grade0.spriteName = string.Format("grade_{0}", (int)(m_gradeNameIds[grade].x));
            m_grade1.spriteName = string.Format("grade_{0}", (int)(m_gradeNameIds[grade].y));
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            m_lights = null;
            UIWrapperHelper.instance.dispose(m_grade0, false, destroy);
            m_grade0 = null;
            UIWrapperHelper.instance.dispose(m_grade1, false, destroy);
            m_grade1 = null;
            UIWrapperHelper.instance.dispose(m_btnOk,false, destroy);
            m_btnOk = null;
        }
    }

}
