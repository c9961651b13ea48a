/*
 * Contract for the guide controller. Callers register named target containers, single targets and
 * keyed handlers that guides can look up. Guides are then prepared, activated, shown, hidden,
 * skipped and completed, either by guide id or by task events (accept, complete, commit,
 * progress). One listener is set through setListener to receive lifecycle callbacks. Because it
 * extends IApplicationController, it can be used wherever that base contract is expected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

namespace CyviDor
{
    public interface IGuideApplicationController : IApplicationController
    {
        void initConfigs();
        void setListener(IGuideApplicationControllerEventListener listener);
        void registerGuideTargets(GuideTargetContainer container);
        void unregisterGuideTargets(GuideTargetContainer container);
        void registerGuideTarget(string containerName, GuideTarget target);
        void unregisterGuideTarget(string containerName, GuideTarget target);
        /// <summary>
        /// searchHandle defaults to null, so a target can be looked up by container and target name
        /// alone.
        /// </summary>
        GuideTarget getGuideTarget(string containerName, string targetName, string searchHandle = null);
        void registerGuideTargetHandler(string key, GuideApplicationController.GuideTargetHandler handler);
        void unregisterGuideTargetHandler(string key);
        bool isGuideBox(int boxId);
        int getCurrentGuideID();
        bool isGuideComplete(int guideId);
        void completeActivatedGuide();
        void completeGuide(int guideId);

        void tryPrepareGuide(int guideId);
        void tryPrepareGuideByAcceptTask(int taskID);
        void tryPrepareGuideByCompleteTask(int taskID);
        void tryPrepareGuideByCommitTask(int taskID);
        void tryPrepareGuideByProgressTask(int taskID);

        /// <summary>
        /// type selects the trigger kind, and values is a params array, so any number of extra
        /// arguments can follow it, including none.
        /// </summary>
        bool tryTriggerGuide(int type, params object[] values);
        /// <summary>
        /// delay defaults to false.
        /// </summary>
        bool tryActiveGuide(int guideId, bool delay = false);
        bool tryActiveGuideByAcceptTask(int taskID);
        bool tryActiveGuideByCompleteTask(int taskID);
        bool tryActiveGuideByCommitTask(int taskID);
        bool tryActiveGuideByProgressTask(int taskID);
        void activeGuideForTest(int guideId);
        /// <summary>
        /// delay and ignoreStartCheck both default to false.
        /// </summary>
        void showGuide(GuideBag guideBag, bool delay = false, bool ignoreStartCheck = false);
        void tryShowCurrentGuide();
        void tryHideCurrentGuide();
        void tryReShowCurrentGuide();
        void trySkipCurrentGuide();
        bool canSkipGuide(int guideID);

        bool hasGuide();
        bool isGuideSkipMode();

        void notifyGuideStart(string notification);
        void notifyGuideComplete(string notification);

        List<UITriggerConfigData> getUITriggers(int triggerId);
		void showUITrigger(int triggerId, object param, UIStatic.UIDelegate<object> callback, bool ignoreUIControl = false);
        /// <summary>
        /// This overload also takes a string of trigger ids and returns a bool. Unlike the overload
        /// above, param and callback are optional and default to null.
        /// </summary>
        bool showUITrigger(string triggerIds, int triggerId, object param = null, UIStatic.UIDelegate<object> callback = null, bool ignoreUIControl = false);
        bool judgeGuideConditions(GuideTriggerConfigData trigger);

        void clearAll();
        void clearUITriggers();
        void clearUISubtitles();
    }
}
