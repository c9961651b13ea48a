/*
 * Groups NGUI helper operations behind one lazily created shared instance: listing numbered
 * sprites in an atlas, shifting or propagating depth and alpha down a widget hierarchy, comparing
 * values, finding the nearest wrapper above an object, cloning under a parent, and tearing objects
 * down. The depth and alpha walks visit direct children and pick the first matching component in a
 * fixed order: UIWrapper, then UISpriteWrapper, then UILabelWrapper, then UIWidget. An object
 * carrying several of these is therefore handled only by the first. Teardown runs in two steps:
 * disposeReference disables MonoBehaviours and calls dispose(false) on IDispose components, then
 * destroy or dispose remove the objects through Object.DestroyImmediate or the NGUITools helper.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWrapperHelper 
{
	/// <summary>
	/// Shared instance, created on the first read of the instance property and returned on every
	/// later read.
	/// </summary>
	private static UIWrapperHelper m_instance = null;

	public UIWrapperHelper ()
	{
	}

	public static UIWrapperHelper instance 
    {
		get 
        {
		    if(m_instance==null)
            {
			    m_instance = new UIWrapperHelper();
		    }
		    return m_instance;
	    }
    }
    /// <summary>
    /// Collects consecutive sprite names formed as prefix followed by a decimal number, starting at
    /// startNumber and stopping at the first name the atlas cannot resolve. With prefix run_ and
    /// startNumber 1, if run_1 and run_2 exist but run_3 does not, the result is those two names
    /// even if run_4 exists. If the first name is missing, the list is empty.
    /// </summary>
    public List<string> getSpritesByPrefix(UIAtlas atlas, string prefix, int startNumber)
    {
	    List<string> ss = new List<string>();
        string name = string.Empty;

        name = string.Format("{0}{1}", prefix, startNumber.ToString());
        UISpriteData data = atlas.GetSprite(name);
        while (data != null)
        {
            ss.Add(name);
            startNumber++;
            name = string.Format("{0}{1}", prefix, startNumber.ToString());
            data = atlas.GetSprite(name);
        }

        return ss;
    }
    /// <summary>
    /// Adds depthOffset to the depth of every UIWidget found under go, skipping widgets on go
    /// itself, so the root keeps its depth while its descendants move. GetComponentsInChildren
    /// without an argument skips inactive objects, so widgets under disabled branches are not
    /// shifted.
    /// </summary>
    public void adjustGameObjectDepth(GameObject go, int depthOffset)
    {
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
        UIWidget widget = null;

        int i = 0;
        for (i = 0; i < widgets.Length; i++)
        {
            widget = widgets[i];
            if (widget.gameObject.Equals(go))
            {
                continue;
            }
            widget.depth += depthOffset;
        }
    }
    /// <summary>
    /// Same walk as adjustGameObjectDepth, but over UIWrapper components. Only those that also
    /// implement IUIHookWrapper get their localDepth shifted, and the wrapper on go itself is
    /// skipped.
    /// </summary>
    public void adjustHookWrapperDepth(GameObject go, int depthOffset)
    {
        UIWrapper[] wrappers = go.GetComponentsInChildren<UIWrapper>();
        UIWrapper wrapper = null;

        int i = 0;
        for (i = 0; i < wrappers.Length; i++)
        {
            wrapper = wrappers[i];
            if (wrapper.gameObject.Equals(go))
            {
                continue;
            }
            if (wrapper is IUIHookWrapper)
            {
                wrapper.localDepth += depthOffset;
            }
        }
    }
    /// <summary>
    /// Pushes a base depth to the direct children of trans. A wrapper child gets basicDepth set to
    /// depth. When foced is true the walk continues below it from the wrapper's globalDepth, but
    /// that inner call runs with foced left false, so wrappers further down are assigned but not
    /// descended into. A child with none of these components passes depth through unchanged.
    /// </summary>
    public void adjustChildrenBasicDepth(Transform trans, int depth, bool foced = false)
    {
        int childCount = trans.childCount;
        Transform childTrans = null;

        UIWrapper wrapper = null;
        UISpriteWrapper spriteWrapper = null;
        UILabelWrapper labelWrapper = null;
        UIWidget widget = null;

        for (int i = 0; i < childCount; i++)
        {
            childTrans = trans.GetChild(i);

            if (childTrans.Equals(trans))
            {
                continue;
            }
            wrapper = childTrans.GetComponent<UIWrapper>();
            if (wrapper != null)
            {
                wrapper.basicDepth = depth;
                if (foced)
                {
                    adjustChildrenBasicDepth(wrapper.transform, wrapper.globalDepth);
                }
            }
            else
            {
                spriteWrapper = childTrans.GetComponent<UISpriteWrapper>();
                if (spriteWrapper != null)
                {
                    spriteWrapper.basicDepth = depth;
                    if (foced)
                    {
                        adjustChildrenBasicDepth(spriteWrapper.transform, spriteWrapper.globalDepth);
                    }
                }
                else
                {
                    labelWrapper = childTrans.GetComponent<UILabelWrapper>();
                    if (labelWrapper != null)
                    {
                        labelWrapper.basicDepth = depth;
                        if (foced)
                        {
                            adjustChildrenBasicDepth(labelWrapper.transform, labelWrapper.globalDepth);
                        }
                    }
                    else
                    {
                        widget = childTrans.GetComponent<UIWidget>();
                        if (widget != null)
                        {
                            // With depth 10, a widget at depth 4 becomes 11, while one already at
                            // 10 or 15 keeps its value because the test is strictly less than; its
                            // children are then walked from its resulting depth.
                            if (widget.depth < depth)
                            {
                                widget.depth = depth + 1;
                            }
                            adjustChildrenBasicDepth(widget.transform, widget.depth);
                        }
                        else
                        {
                            adjustChildrenBasicDepth(childTrans, depth);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Propagates alpha down the hierarchy: a wrapper child takes alphaVal as basicAlpha, and its
    /// children are walked with that wrapper's globalAlpha. A plain UIWidget child has its alpha
    /// overwritten and the walk stops there, leaving its descendants untouched. An object with none
    /// of these components is passed through with the same alphaVal.
    /// </summary>
    public void adjustChildrenAlpha(Transform trans, float alphaVal)
    {
        int childCount = trans.childCount;
        Transform childTrans = null;

        UIWrapper wrapper = null;
        UISpriteWrapper spriteWrapper = null;
        UILabelWrapper labelWrapper = null;
        UIWidget widget = null;

        for (int i = 0; i < childCount; i++)
        {
            childTrans = trans.GetChild(i);

            if (childTrans.Equals(trans))
            {
                continue;
            }
            wrapper = childTrans.GetComponent<UIWrapper>();
            if (wrapper != null)
            {
                wrapper.basicAlpha = alphaVal;
                adjustChildrenAlpha(childTrans, wrapper.globalAlpha);
            }
            else
            {
                spriteWrapper = childTrans.GetComponent<UISpriteWrapper>();
                if (spriteWrapper != null)
                {
                    spriteWrapper.basicAlpha = alphaVal;
                    adjustChildrenAlpha(childTrans, spriteWrapper.globalAlpha);
                }
                else
                {
                    labelWrapper = childTrans.GetComponent<UILabelWrapper>();
                    if (labelWrapper != null)
                    {
                        labelWrapper.basicAlpha = alphaVal;
                        adjustChildrenAlpha(childTrans, labelWrapper.globalAlpha);
                    }
                    else
                    {
                        widget = childTrans.GetComponent<UIWidget>();
                        if (widget != null)
                        {
                            widget.alpha = alphaVal;
                        }
                        else
                        {
                            adjustChildrenAlpha(childTrans, alphaVal);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sets dontDestroyDisable on every UIRect on go and all its descendants, including inactive
    /// ones because of the true argument. A null go does nothing.
    /// </summary>
    public void setDontDestroyOnDisable(GameObject go, bool value)
    {
        if (go != null)
        {
            UIRect[] rects = go.GetComponentsInChildren<UIRect>(true);
            if (rects != null && rects.Length > 0)
            {
                int leng = rects.Length;
                for (int i = 0; i < leng; i++)
                {
                    rects[i].dontDestroyDisable = value;
                }
            }
        }
    }
    /// <summary>
    /// Null-safe equality: two nulls are equal and one null is unequal. Otherwise the call defers
    /// to a.Equals(b), so any override on a's type decides.
    /// </summary>
    public bool equals(object a, object b)
    {
        if (a == null && b == null)
        {
            return true;
        }

        if (a == null && b != null)
        {
            return false;
        }

        if (a != null && b == null)
        {
            return false;
        }

        return a.Equals(b);
    }
    /// <summary>
    /// Per-axis tolerance check: after the exact-match shortcut, each component difference must not
    /// exceed the matching inaccuracy component, and a difference equal to the tolerance still
    /// counts as equal. For a (1, 2, 3), b (1.05, 2, 3.2) and inaccuracy (0.1, 0.1, 0.1), x passes
    /// with 0.05, y passes with 0, and z fails with 0.2, so the result is false.
    /// </summary>
    public bool equalsVector3(Vector3 a, Vector3 b, Vector3 inaccuracy)
    {
        if (a.Equals(b))
        {
            return true;
        }
        if (Mathf.Abs(a.x - b.x) > inaccuracy.x)
        {
            return false;
        }
        else if (Mathf.Abs(a.y - b.y) > inaccuracy.y)
        {
            return false;
        }
        else if (Mathf.Abs(a.z - b.z) > inaccuracy.z)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Looks for a wrapper on go and then on each ancestor in turn, returning the nearest one. On a
    /// single object UIWrapper wins over UISpriteWrapper, which wins over UILabelWrapper. Reaching
    /// the root without a match, or passing null, returns null.
    /// </summary>
    public IUIWrapper findWrapperInParent(GameObject go)
    {
        if (go == null)
        {
            return null;
        }

        IUIWrapper wrapper = go.GetComponent<UIWrapper>();
        if (wrapper == null)
        {
            wrapper = go.GetComponent<UISpriteWrapper>();
        }
        if (wrapper == null)
        {
            wrapper = go.GetComponent<UILabelWrapper>();
        }

        if (wrapper != null)
        {
            return wrapper;
        }

        return findWrapperInParent(go.transform.parent != null ? go.transform.parent.gameObject : null);
    }

    /// <summary>
    /// Fills the caller-supplied list with T components on go and its descendants, so callers can
    /// reuse one list across calls.
    /// </summary>
    public void getComponentsInChildren<T>(GameObject go, bool includeInactive, List<T> children) where T : Component
    {
        go.GetComponentsInChildren<T>(includeInactive, children);
    }

	/// <summary>
	/// Instantiates source and, when parent is given, moves the copy onto the parent's layer
	/// through NGUITools.SetLayer before attaching it. Scale and position are reset after
	/// reparenting, because setting transform.parent keeps the world position, so the copy ends at
	/// the parent's origin with unit scale. Without a parent these local values are world values.
	/// Rotation is left as copied.
	/// </summary>
	public GameObject clone(GameObject source, GameObject parent)
    {
        GameObject val = Object.Instantiate(source) as GameObject;
        if (parent != null)
        {
            NGUITools.SetLayer(val, parent.layer);
            val.transform.parent = parent.transform;
        }
        val.transform.localScale = Vector3.one;
        val.transform.localPosition = Vector3.zero;
        return val;
    }

    /// <summary>
    /// <para>Removes a gameobject, component or asset.</para>
    /// </summary>
	public void destroy(Object obj, bool destroyGameObject, bool destroyImmediately = true)
    {
        if (obj == null)
        {
            return;
        }
        
        // With destroyGameObject set, a component is resolved to its owning GameObject, and the
        // whole object is disposed, children included, before it is destroyed.
        if(destroyGameObject)
        {
            if(obj is Component)
            {
                disposeReference((obj as Component).gameObject, true);
                if(destroyImmediately)
                {
                    Object.DestroyImmediate((obj as Component).gameObject);
                }
                else
                {
                    NGUITools.DestroyImmediate((obj as Component).gameObject);
                }
            }
            else
            {
                // A non-GameObject asset casts to null here, so disposeReference returns at once
                // and only the destroy call acts.
                disposeReference(obj as GameObject, true);
                if(destroyImmediately)
                {
                    Object.DestroyImmediate(obj);
                }
                else
                {
                    NGUITools.DestroyImmediate(obj);
                }
            }
        }
        else
        {
            // Without destroyGameObject, only obj itself is destroyed: a component is disposed on
            // its own, while a GameObject is still disposed together with its children.
            if(obj is Component)
            {
                disposeReference(obj as Component , false);
            }
            else if(obj is GameObject)
            {
                disposeReference(obj as GameObject , true);
            }
            if(destroyImmediately)
            {
                Object.DestroyImmediate(obj);
            }
            else
            {
                NGUITools.DestroyImmediate(obj);
            }
        }

        obj = null;
    }
    /// <summary>
    /// Disposes each element through the object overload with the same flags, then clears the list.
    /// A null list is ignored.
    /// </summary>
    public void dispose<T>(List<T> list, bool disposeChildren, bool vDestroy, bool vDestroyImmediately = true)
    {
        if(list == null)
        {
            return;
        }

        if(list.Count > 0)
        {
            int length = list.Count;
            for(int i = 0; i < length; i ++)
            {
                dispose(list[i],disposeChildren, vDestroy, vDestroyImmediately);
            }

            list.Clear();
        }
        list = null;
    }
    /// <summary>
    /// Runs disposeReference on obj and, when vDestroy is true, destroys it. Anything that is not a
    /// Component is treated as a GameObject, so for other types the cast gives null and
    /// disposeReference returns without work.
    /// </summary>
    public void dispose(object obj, bool disposeChildren, bool vDestroy, bool vDestroyImmediately = true)
    {
        if(obj == null)
        {
            return;
        }

        if(obj is Component)
        {
            disposeReference(obj as Component, disposeChildren);
            if(vDestroy)
            {
                if(vDestroyImmediately)
                {
                    Object.DestroyImmediate((obj as Component));  
                }
                else
                {
                    NGUITools.DestroyImmediate(obj as Component);
                }
            }
        }
        else
        {
            disposeReference(obj as GameObject, disposeChildren);
            if(vDestroy)
            {
                if(vDestroyImmediately)
                {
                    Object.DestroyImmediate((obj as GameObject));
                }
                else
                {
                    NGUITools.DestroyImmediate(obj as GameObject);
                }
            }
        }
    }
    /// <summary>
    /// Each element is offered to both overloads, and the cast that does not match yields null so
    /// that call returns at once. Every Component or GameObject is thus handled once and other
    /// elements are skipped. The list is cleared but nothing is destroyed.
    /// </summary>
    public void disposeReference<T>(List<T> list, bool disposeChildren = true)
    {
        if (list != null && list.Count > 0)
        {
            int length = list.Count;
            for (int i = 0; i < length; i++)
            {
                disposeReference(list[i] as Component, disposeChildren);
                disposeReference(list[i] as GameObject, disposeChildren);
            }

            list.Clear();
        }
    }
    /// <summary>
    /// When disposeChildren is set, the child transforms are handled first, last child to first,
    /// through this same overload. Then the component itself is disabled if it is a MonoBehaviour
    /// and given dispose(false) if it implements IDispose.
    /// </summary>
    public void disposeReference(Component obj, bool disposeChildren = true)
    {
        if (obj == null)
        {
            return;
        }

        if (disposeChildren)
        {
            Transform trans = obj.transform;
            int count = trans.childCount;
            for (int k = count - 1; k >= 0; k--)
            {
                disposeReference(trans.GetChild(k), disposeChildren);
            }
        }

        if (obj is MonoBehaviour)
        {
            (obj as MonoBehaviour).enabled = false;
        }
        if (obj is IDispose)
        {
            (obj as IDispose).dispose(false);
        }
        obj = null;
    }
    /// <summary>
    /// After the optional child walk, every MonoBehaviour on obj is disabled and disposed one by
    /// one with disposeChildren false, since the hierarchy below has already been handled.
    /// </summary>
    public void disposeReference(GameObject obj, bool disposeChildren = true)
    {
        if (obj == null)
        {
            return;
        }

        if (disposeChildren)
        {
            Transform trans = obj.transform;
            int count = trans.childCount;
            for (int k = count - 1; k >= 0; k--)
            {
                disposeReference(trans.GetChild(k), disposeChildren);
            }
        }

        MonoBehaviour[] scripts = obj.GetComponents<MonoBehaviour>();
        if (scripts != null && scripts.Length > 0)
        {
            int length = scripts.Length;
            for (int i = 0; i < length; i++)
            {
                disposeReference(scripts[i], false);
            }
        }
        obj = null;
    }
}
