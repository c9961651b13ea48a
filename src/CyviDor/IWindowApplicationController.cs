/*
 * Contract for the window controller, extending IApplicationController, with windows named by
 * strings. Windows are shown and hidden through request and process method pairs that take an
 * optional fullscreen flag. They are grouped per scene by id and building type, and given
 * lifetimes counted down by elapsed time. Completion is reported through EventDelegate.Callback
 * arguments, most of which default to null.
 */
using System;
using System.Collections.Generic;
using CyviDor;

/// <summary>
/// 专门处理窗口的类
/// </summary>
namespace CyviDor
{
	/// <summary>
	/// 窗口 application管理类
	/// </summary>
    public interface IWindowApplicationController : IApplicationController
    {
        void addWindowListener(string window, IWindowApplicationControllerEventListener listener);

        /// <summary>
        /// The request form returns a bool while the process form returns nothing, so only the
        /// request tells the caller an outcome.
        /// </summary>
        bool requestWindowShow(string window, bool fullscreen = false);

        void processWindowShow(string window, bool fullscreen = false);

        bool requestWindowHide(string window, bool fullscreen = false);

        void processWindowHide(string window, bool fullscreen = false);

        void cancelWindowShow(string window, bool fullscreen = false);

        void closeShownWindows(EventDelegate.Callback callback);

        void clearShownWindows();

        void clearCacheWindows();

        void showSceneWindows(int sceneId, int buildingType, EventDelegate.Callback callback = null, bool bAdditive = false);

        void hideSceneWindows(int sceneId, int buildingType, EventDelegate.Callback callback = null);

        void addSceneAppendWindow(string name);

        void removeSceneAppendWindow(string name);

        void clearSceneAppendWindows();

        /// <summary>
        /// Each appended notification carries a response string and an untyped body, and
        /// removeSceneAppendNotification drops it by name.
        /// </summary>
        void addSceneAppendNotification(string name, string response, System.Object body);

        void removeSceneAppendNotification(string name);

        void clearSceneAppendNotifications();

        bool isControlCanShow();

        bool isNPCEventCanShow();

        bool hasWindowShown();

        void switchAllWindows(bool showOrHide);

        /// <summary>
        /// Lifetimes are floats paired with the float deltaTime that updateWindowCountDown takes.
        /// </summary>
        void addWindowLifeTime(string window, float lifeTime);

        void updateWindowCountDown(float deltaTime);

        void destroyWindows();

        void destroyAllWindows();

        /// <summary>
        /// Returns window names as strings, the same keys the other methods take.
        /// </summary>
        List<string> getPreloadWindows();

        bool isCommonWindow(string window);

        bool isIgnoreWindow(string window);

        void hideAllWindow(EventDelegate.Callback callback = null);

        void hideAllFullScreen(EventDelegate.Callback callback = null);

        void hideAllWindowAndFullScreen(EventDelegate.Callback callback = null);

        void hideAllWindows(EventDelegate.Callback callback = null);

        void notifyExecuteNextStep(string notify);

        void addAliveWindow(string window);
    }
}
