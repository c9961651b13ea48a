// NGUI stand-in (UI plug-in replacement): EventDelegate, a callback (a delegate, or a target and method name) kept in lists such as UITweener.onFinished.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    /// <summary>
    /// mTarget and mMethodName are private and lack [SerializeField], so Unity never saves them
    /// with a serialized list, unlike NGUI, which serializes the target, the method name and the
    /// parameters so that a callback set in the Inspector persists.
    /// </summary>
    MonoBehaviour mTarget;
    string mMethodName;
    Callback mCachedCallback;
    public bool oneShot = false;

    public EventDelegate() { }

    public EventDelegate(Callback call) { Set(call); }

    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set { mTarget = value; mCachedCallback = null; }
    }

    public string methodName
    {
        get { return mMethodName; }
        set { mMethodName = value; mCachedCallback = null; }
    }

    public bool isValid
    {
        get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
    }

    public bool isEnabled
    {
        get
        {
            if (mCachedCallback != null) return true;
            if (mTarget == null) return false;
            return mTarget.enabled;
        }
    }

    void Set(Callback call)
    {
        mCachedCallback = call;
        if (call != null)
        {
            mTarget = call.Target as MonoBehaviour;
            mMethodName = call.Method.Name;
        }
        else
        {
            mTarget = null;
            mMethodName = null;
        }
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        mCachedCallback = null;
    }

    Callback Resolve()
    {
        if (mCachedCallback != null) return mCachedCallback;
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return null;
        // Only a parameterless method is found here, and this stub keeps no parameters, whereas
        // NGUI's EventDelegate can also call a method that takes arguments, filled from values
        // stored on the delegate.
        MethodInfo mi = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (mi == null) return null;
        mCachedCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, mi);
        return mCachedCallback;
    }

    /// <summary>Calls the callback; false when there is nothing to call.</summary>
    public bool Execute()
    {
        Callback call = Resolve();
        if (call == null) return false;
        call();
        return true;
    }

    public void Clear()
    {
        mTarget = null;
        mMethodName = null;
        mCachedCallback = null;
    }

    /// <summary>Same callback: equal delegates (same target object and method), or the same target and method name.</summary>
    public override bool Equals(object obj)
    {
        if (obj == null) return !isValid;
        if (obj is Callback)
        {
            Callback callback = obj as Callback;
            if (mCachedCallback != null) return mCachedCallback.Equals(callback);
            return mTarget != null && ReferenceEquals(mTarget, callback.Target) && mMethodName == callback.Method.Name;
        }
        if (obj is EventDelegate)
        {
            EventDelegate del = obj as EventDelegate;
            if (mCachedCallback != null && del.mCachedCallback != null) return mCachedCallback.Equals(del.mCachedCallback);
            return mTarget != null && ReferenceEquals(mTarget, del.mTarget) && mMethodName == del.mMethodName;
        }
        return false;
    }

    public override int GetHashCode() { return mMethodName != null ? mMethodName.GetHashCode() : 0; }

    public override string ToString()
    {
        if (mTarget != null) return mTarget.GetType().Name + "/" + mMethodName;
        return mMethodName;
    }

    /// <summary>Runs every delegate of the list; one-shot entries are removed after they run.</summary>
    static public void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count) break;
                if (list[i] != del) continue;
                if (del.oneShot)
                {
                    list.RemoveAt(i);
                    continue;
                }
            }
            ++i;
        }
    }

    static public bool IsValid(List<EventDelegate> list)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.isValid) return true;
        }
        return false;
    }

    static public EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    static public void Set(List<EventDelegate> list, EventDelegate del)
    {
        if (list == null) return;
        list.Clear();
        list.Add(del);
    }

    static public EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    static public EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        // A null list is ignored silently here, where NGUI logs a warning about adding to a null
        // list.
        if (list == null) return null;
        for (int i = 0, imax = list.Count; i < imax; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.Equals(callback)) return del;
        }
        EventDelegate ed = new EventDelegate(callback);
        ed.oneShot = oneShot;
        list.Add(ed);
        return ed;
    }

    static public void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

    static public void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        if (list == null) return;
        for (int i = 0, imax = list.Count; i < imax; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.Equals(ev)) return;
        }
        EventDelegate copy = new EventDelegate();
        copy.mTarget = ev.mTarget;
        copy.mMethodName = ev.mMethodName;
        copy.mCachedCallback = ev.mCachedCallback;
        copy.oneShot = oneShot;
        list.Add(copy);
    }

    static public bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0, imax = list.Count; i < imax; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.Equals(callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    static public bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null) return false;
        for (int i = 0, imax = list.Count; i < imax; ++i)
        {
            EventDelegate del = list[i];
            if (del != null && del.Equals(ev))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
