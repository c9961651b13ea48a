/*
 * Callback contract for guide events: a step starts, ends, is skipped, cleared or paused, and
 * trigger start and skip. It also covers showing and hiding a skip control by string key, UI
 * trigger batches, and showing or hiding the current guide.
 */
using System.Collections.Generic;

namespace CyviDor
{
    public interface IGuideApplicationControllerEventListener
    {
        void onGuideStart(GuideStepConfigData step);
        /// <summary>
        /// The callback parameter lets the listener report back with a GuideStepConfigData value;
        /// when it is invoked is up to the implementation.
        /// </summary>
        void onGuideEnd(GuideStepConfigData step, UIStatic.UIDelegate<GuideStepConfigData> callback);
		void onGuideSkip(GuideStepConfigData step);
        void onGuideClear(GuideStepConfigData step);
        void onGuidePause(GuideStepConfigData step);
        void onGuideTriggerStart(GuideStepConfigData step);

        void onGuideTriggerSkip(GuideStepConfigData step, UIStatic.UIDelegate<SceneTriggerPoint, object> callback);
        void onGuideShowSkip(GuideStepConfigData step, string key);
        void onGuideHideSkip(GuideStepConfigData step, string key);

        void onUITriggerStart(List<UITriggerConfigData> triggers);
        void onUITriggerEnd();
        void onUITriggerClear();

        void onShowCurrentGuide();
        void onHideCurrentGuide();
    }
}
