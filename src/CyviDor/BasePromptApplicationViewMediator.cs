/*
 * Prompt-window mediator in which the PromptLevel picks two things: the layer passed to the base
 * (Under gives UnderPrompt, Common gives Prompt, any other value gives UpPrompt) and the
 * UIRootWrapper method that shows the window in game. Both are offset 0,0, and a fixed modal alpha
 * of 0.5 is passed to the base.
 */
namespace CyviDor
{
	public class BasePromptApplicationViewMediator : BaseAbstractWindowApplicationViewMediator
	{
		private CommonEnumDefine.PromptLevel m_promptLevel;

		public BasePromptApplicationViewMediator(string mediatorName = "Mediator", string viewType = "",
		 CommonEnumDefine.PromptLevel promptLevel = CommonEnumDefine.PromptLevel.Common,
		 int openSystemID = -1, bool ignoreTweenInOut = false,
		 bool initLayout = false, bool showLoadUI = false, bool tweenIgnoreLock = false)
		: base(mediatorName, viewType, promptLevel == CommonEnumDefine.PromptLevel.Under ? CommonEnumDefine.WindowLayerIndex.UnderPrompt :
		promptLevel == CommonEnumDefine.PromptLevel.Common ? CommonEnumDefine.WindowLayerIndex.Prompt :
		CommonEnumDefine.WindowLayerIndex.UpPrompt,
		openSystemID, false, false, 0.5f, ignoreTweenInOut, initLayout, showLoadUI, false, tweenIgnoreLock)
		{
			m_promptLevel = promptLevel;
		}

		/// <summary>
		/// Left empty, so in the editor the window is not attached anywhere by this class.
		/// </summary>
		protected override void doAddDisplayChildInEditor()
		{ }

		protected override void doAddDisplayChildInGame()
		{
			if (m_promptLevel == CommonEnumDefine.PromptLevel.Up) {
				UIRootWrapper.instance.showUpPrompt(m_window, 0, 0);
			} else if (m_promptLevel == CommonEnumDefine.PromptLevel.Under) {
				UIRootWrapper.instance.showUnderPrompt(m_window, 0, 0);
			} else {
				UIRootWrapper.instance.showPrompt(m_window, 0, 0);
			}
		}
	}
}
