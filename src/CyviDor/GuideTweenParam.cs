/*
 * Bundles a key, a guide display, show/hide and clear flags, three untyped extra parameters and a
 * skip flag. The constructor copies each argument into its field, and the extras and skip are
 * optional.
 */
using System.Xml.Serialization;
using LitJson;

namespace CyviDor
{
	public class GuideTweenParam
	{
		public object key;
		public IGuideDisplay display;
		public bool showOrHide;
		public bool isClear;
		public object paramA;
		public object paramB;
		public object paramC;

		public bool skip;

		public GuideTweenParam(object vKey, IGuideDisplay vDisplay, bool vShowOrHide, bool vIsClear, object vParamA = null, object vParamB = null, object vParamC = null, bool vSkip = false)
		{
			key = vKey;
			display = vDisplay;
			showOrHide = vShowOrHide;
			isClear = vIsClear;
			paramA = vParamA;
			paramB = vParamB;
			paramC = vParamC;
			skip = vSkip;
		}
	}
}
