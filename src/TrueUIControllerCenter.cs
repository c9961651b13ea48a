/*
 * Gives UI code one shared access point that forwards each query and command to a single pluggable
 * ITrueUIController set through setController. While no controller is set, each call falls back to
 * a fixed answer: null objects, zero sizes, empty text, inputs returned unchanged, ignored
 * commands, or Unity's own frame count and random numbers. UI code can therefore run without a
 * controller, and isAvailable tells real answers from fallbacks.
 */
using UnityEngine;

public class TrueUIControllerCenter
{
    private static TrueUIControllerCenter m_instance;
    /// <summary>
    /// Created on first read and kept from then on; only the controller inside it changes.
    /// </summary>
    public static TrueUIControllerCenter instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new TrueUIControllerCenter();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Sole state of the class; null selects the fallback branch in every method below.
    /// </summary>
    private ITrueUIController m_controller;

    /// <summary>
    /// Replaces any earlier controller; passing null puts every call back on its fallback.
    /// </summary>
    public void setController(ITrueUIController controller)
    {
        m_controller = controller;
    }

    public bool isAvailable()
    {
        return m_controller != null;
    }

    public bool isInEditorMode()
    {
        // With no controller this reports editor mode, so code without a runtime controller takes
        // its editor path.
        return m_controller == null || m_controller.isInEditorMode();
    }

    public UIRoot getRoot()
    {
        if (m_controller != null)
        {
            return m_controller.getRoot();
        }
        return null;
    }
    public UIPanel getRootPanel()
    {
        if (m_controller != null)
        {
            return m_controller.getRootPanel();
        }
        return null;
    }
    public UIPanel getGuidePanel()
    {
        if (m_controller != null)
        {
            return m_controller.getGuidePanel();
        }
        return null;
    }
    public UIPanel getPromptPanel()
    {
        if (m_controller != null)
        {
            return m_controller.getPromptPanel();
        }
        return null;
    }
    public UIPanel getFloatPromptPanel()
    {
        if (m_controller != null)
        {
            return m_controller.getFloatPromptPanel();
        }
        return null;
    }
    public UIPanel getBackgroundPanel()
    {
        if (m_controller != null)
        {
            return m_controller.getBackgroundPanel();
        }
        return null;
    }

    public UICamera getMainCamera()
    {
        if (m_controller != null)
        {
            return m_controller.getMainCamera();
        }
        return null;
    }

    /// <summary>
    /// This and the five size getters below return 0 without a controller, so callers receive zero
    /// rather than a screen size.
    /// </summary>
    public int getUIWidth()
    {
        if (m_controller != null)
        {
            return m_controller.getUIWidth();
        }
        return 0;
    }

    public int getUIHeight()
    {
        if (m_controller != null)
        {
            return m_controller.getUIHeight();
        }
        return 0;
    }

    public int getUIProtectedWidth()
    {
        if (m_controller != null)
        {
            return m_controller.getUIProtectedWidth();
        }
        return 0;
    }

    public int getUIProtectedHeight()
    {
        if (m_controller != null)
        {
            return m_controller.getUIProtectedHeight();
        }
        return 0;
    }

    public int getUIDefaultWidth()
    {
        if (m_controller != null)
        {
            return m_controller.getUIDefaultWidth();
        }
        return 0;
    }

    public int getUIDefaultHeight()
    {
        if (m_controller != null)
        {
            return m_controller.getUIDefaultHeight();
        }
        return 0;
    }

    /// <summary>
    /// Without a controller the callback is invoked at once with null rather than dropped, so
    /// callers must treat a null atlas as a failed load.
    /// </summary>
    public void loadAtlas(string url, UIStatic.UIDelegate<UIAtlas> callback)
    {
        if (m_controller != null)
        {
            m_controller.loadAtlas(url, callback);
        }
        else if (callback != null)
        {
            callback(null);
        }
    }

    public void unloadAtlas(string url)
    {
        if (m_controller != null)
        {
            m_controller.unloadAtlas(url);
        }
    }

    /// <summary>
    /// Without a controller the url passes through unchanged, as does the sprite name in
    /// filterHookSpriteName below.
    /// </summary>
    public string filterHookUrl(string url, string spriteName)
    {
        if (m_controller != null)
        {
            return m_controller.filterHookUrl(url, spriteName);
        }
        return url;
    }
    
    public string filterHookSpriteName(string url, string spriteName, int pet_rank = 1)
    {
        if (m_controller != null)
        {
            return m_controller.filterHookSpriteName(url, spriteName, pet_rank);
        }
        return spriteName;
    }

    public void setDragData(UIAtlas atlas, string spriteName, int width, int height)
    {
        if (m_controller != null)
        {
            m_controller.setDragData(atlas, spriteName, width, height);
        }
    }

    /// <summary>
    /// Drag overload for an existing object, with clone forwarded as given; returns the
    /// controller's transform, or null without one.
    /// </summary>
    public Transform setDragData(GameObject go, bool clone)
    {
        if (m_controller != null)
        {
            return m_controller.setDragData(go, clone);
        }
        return null;
    }

    public void destroyDragData()
    {
        if (m_controller != null)
        {
            m_controller.destroyDragData();
        }
    }

    /// <summary>
    /// The fallback press scale is 0.83, paired with the zero duration from getButtonScaleDuration
    /// below.
    /// </summary>
    public float getButtonScalePercent()
    {
        if (m_controller != null)
        {
            return m_controller.getButtonScalePercent();
        }
        return 0.83f;
    }

    public float getButtonScaleDuration()
    {
        if (m_controller != null)
        {
            return m_controller.getButtonScaleDuration();
        }
        return 0f;
    }
    
    /// <summary>
    /// Both calls pass the user object through to the controller; without one they do nothing.
    /// </summary>
    public void enableGlobalEvent(object user)
    {
        if (m_controller != null)
        {
            m_controller.enableGlobalEvent(user);
        }
    }
    public void disableGlobalEvent(object user)
    {
        if (m_controller != null)
        {
            m_controller.disableGlobalEvent(user);
        }
    }

    public bool isMouseDown()
    {
        if (m_controller != null)
        {
            return m_controller.isMouseDown();
        }
        return false;
    }

    /// <summary>
    /// pos is written only by the controller; without one it is left untouched and false is
    /// returned, so check the result before reading pos.
    /// </summary>
    public bool getCachedMouseWorldPosition(ref Vector3 pos)
    {
        if (m_controller != null)
        {
            return m_controller.getCachedMouseWorldPosition(ref pos);
        }
        return false;
    }

    /// <summary>
    /// UIExpressionCollisions.isRight passes this value to UIExpression.calculate as its cache key;
    /// without a controller Time.frameCount is used, so per-frame caching still works.
    /// </summary>
    public int getFrameCount()
    {
        if (m_controller != null)
        {
            return m_controller.getFrameCount();
        }
        return Time.frameCount;
    }
    /// <summary>
    /// Timer, next-frame and flash-label registrations below are dropped without a controller, so
    /// nothing registered then will run later.
    /// </summary>
    public void addGlobalTimer(UIStatic.UIDelegate<float> callback)
    {
        if (m_controller != null)
        {
            m_controller.addGlobalTimer(callback);
        }
    }
    public void removeGlobalTimer(UIStatic.UIDelegate<float> callback)
    {
        if (m_controller != null)
        {
            m_controller.removeGlobalTimer(callback);
        }
    }
    public void addNextFrameExecute(EventDelegate.Callback callback)
    {
        if (m_controller != null)
        {
            m_controller.addNextFrameExecute(callback);
        }
    }
    public void addFlashLabel(UILabelWrapper label)
    {
        if (m_controller != null)
        {
            m_controller.addFlashLabel(label);
        }
    }
    public void stopFlashLabel(UILabelWrapper label)
    {
        if (m_controller != null)
        {
            m_controller.stopFlashLabel(label);
        }
    }

    /// <summary>
    /// Text lookups fall back to string.Empty rather than null, so callers can use the result
    /// directly.
    /// </summary>
    public string getLanguageText(int lanId)
    {
        if (m_controller != null)
        {
            return m_controller.getLanguageText(lanId);
        }
        return string.Empty;
    }
    public string getLanguageHelpSimpleText(int helpId)
    {
        if (m_controller != null)
        {
            return m_controller.getLanguageHelpSimpleText(helpId);
        }
        return string.Empty;
    }
    public void openWindowHelp(string key)
    {
        if (m_controller != null)
        {
            m_controller.openWindowHelp(key);
        }
    }

    /// <summary>
    /// UIExpression calls this once per right-hand operand of an Execute operator; without a
    /// controller the command is ignored.
    /// </summary>
    public void executeCMD(string cmd, object value)
    {
        if (m_controller != null)
        {
            m_controller.executeCMD(cmd, value);
        }
    }

    /// <summary>
    /// The fallback makes both bounds inclusive: Unity's int Random.Range excludes its maximum, so
    /// max + 1 is passed, and randomInt(1, 6) yields 1 through 6.
    /// </summary>
    public int randomInt(int min, int max)
    {
        if (m_controller != null)
        {
            return m_controller.randomInt(min, max);
        }
        return Random.Range(min, max + 1);
    }
}
