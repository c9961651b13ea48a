// HighlightingSystem stand-in (outline-highlight plug-in, not served by any registry): Highlighter and the camera's HighlightingMobile effect; they keep what is set and draw nothing.
using UnityEngine;

namespace HighlightingSystem
{
	/// <summary>
	/// Marks its object for highlighting.
	/// </summary>
	public class Highlighter : MonoBehaviour
	{
		private bool m_constantly;
		private Color m_constantColor;

		/// <summary>
		/// Turns on the constant highlight in the given colour at once, without a fade.
		/// </summary>
		public void ConstantOnImmediate(Color color)
		{
			m_constantColor = color;
			m_constantly = true;
		}
	}

	/// <summary>
	/// The camera effect that draws highlighted objects; there is no drawing here.
	/// </summary>
	public class HighlightingMobile : MonoBehaviour
	{
	}
}
