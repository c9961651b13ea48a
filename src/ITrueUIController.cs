/*
 * Central contract the UI layer queries for its root, panels, camera and screen sizes, atlas
 * loading, drag data, global input and timers, language text and a random helper.
 */
using UnityEngine;

public interface ITrueUIController
{
    bool isInEditorMode();

    UIRoot getRoot();

    UIPanel getRootPanel();
    UIPanel getGuidePanel();
    UIPanel getPromptPanel();
    UIPanel getFloatPromptPanel();
    UIPanel getBackgroundPanel();

    UICamera getMainCamera();

    int getUIWidth();
    int getUIHeight();
    int getUIProtectedWidth();
    int getUIProtectedHeight();

    int getUIDefaultWidth();
    int getUIDefaultHeight();

    /// <summary>
    /// The atlas is handed to the callback rather than returned, so callers must wait for the
    /// delegate.
    /// </summary>
    void loadAtlas(string url, UIStatic.UIDelegate<UIAtlas> callback);
    void unloadAtlas(string url);

    string filterHookUrl(string url, string spriteName);
    string filterHookSpriteName(string url, string spriteName, int pet_rank = 1);

    void setDragData(UIAtlas atlas, string spriteName, int width, int height);

    /// <summary>
    /// This overload takes a GameObject and a clone flag and returns a Transform, unlike the
    /// atlas-based overload above.
    /// </summary>
    Transform setDragData(GameObject go, bool clone);
    void destroyDragData();


    float getButtonScalePercent();

    float getButtonScaleDuration();

    /// <summary>
    /// Enabling and disabling take a user object, so the same object should be passed to both
    /// calls.
    /// </summary>
    void enableGlobalEvent(object user);
    void disableGlobalEvent(object user);

    bool isMouseDown();

    /// <summary>
    /// Success comes back as the bool; the position is written through the ref argument.
    /// </summary>
    bool getCachedMouseWorldPosition(ref Vector3 pos);

    int getFrameCount();

    /// <summary>
    /// Removal takes the delegate that was added, so keep that delegate for the matching call.
    /// </summary>
    void addGlobalTimer(UIStatic.UIDelegate<float> callback);
    void removeGlobalTimer(UIStatic.UIDelegate<float> callback);

    void addNextFrameExecute(EventDelegate.Callback callback);

    void addFlashLabel(UILabelWrapper label);
    void stopFlashLabel(UILabelWrapper label);

    string getLanguageText(int lanId);

    string getLanguageHelpSimpleText(int helpId);

    void openWindowHelp(string key);

    void executeCMD(string cmd, object value);

    int randomInt(int min, int max);
}
