/*
 * Holds two mesh labels and two mesh widgets for a text field. reset empties both labels' text.
 * OnDestory disposes all four members with the given destroy flag and nulls each one.
 */
using UnityEngine;
/**
 * @brief 文本域
 * */
namespace CyviDor
{
    public class MeshTextFieldWrapper : MonoBehaviour
    {
        public MeshUILabelWrapper m_label;
        public MeshUILabelWrapper m_content;
        public MeshUIWrapper m_SP;
        public MeshUIWrapper m_SP2;

        public void reset()
        {
            if (m_label != null)
            {
                m_label.text = string.Empty;
            }

            if (m_content != null)
            {
                m_content.text = string.Empty;
            }
        }

        /// <summary>
        /// Each member is disposed with the same destroy flag and its field nulled.
        /// </summary>
        private void OnDestory(bool destroy)
        {
            UIWrapperHelper.instance.dispose(m_label, false, destroy, true);
            m_label = null;

            UIWrapperHelper.instance.dispose(m_content, false, destroy, true);
            m_content = null;

            UIWrapperHelper.instance.dispose(m_SP, false, destroy, true);
            m_SP = null;

            UIWrapperHelper.instance.dispose(m_SP2, false, destroy, true);
            m_SP2 = null;
        }
    }
}
