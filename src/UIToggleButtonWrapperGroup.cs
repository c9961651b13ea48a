/*
 * Groups toggle image buttons, finds them by buttonKey, copies each selection the group makes onto
 * the button through setSelectManually and, when asked to notify, reports each selection to the
 * group's listeners. Children joining or leaving the group get this group or null as their group.
 * The lookup, removal and selection by key all search the current child list in order.
 */
using System.Collections.Generic;
using UnityEngine;

/// 开关按钮组,同一组,可以任意选择其中开关按钮,这些按钮之间相互独立
[AddComponentMenu("TrueUI/UI/UIToggleButtonWrapperGroup")]
public class UIToggleButtonWrapperGroup : UIWrapperSelectGroup<IUIToggleButtonWrapperGroupEventListener, UIToggleImageButtonWrapper>
{
	protected override void onAddChildWrapper(UIToggleImageButtonWrapper wrapper)
	{
		base.onAddChildWrapper(wrapper);
		wrapper.setGroup(this);
		// The selection state is cleared when a child joins or leaves the group, so a toggle never
		// carries its selection across groups.
		wrapper.setSelectManually(false);
	}
	
	protected override void onRemoveChildWrapper(UIToggleImageButtonWrapper wrapper)
	{
		base.onRemoveChildWrapper(wrapper);
		wrapper.setGroup(null);
		wrapper.setSelectManually(false);
	}
	
	public override bool removeChildWrapperByKey(string key, bool destroy)
	{
		// The search stops at the first child whose buttonKey matches, so when keys repeat only
		// the earliest child in the list is affected. A key with no match returns false.
		List<UIToggleImageButtonWrapper> childWrappers = getChildren();
		for (int i = 0; i < childWrappers.Count; ++i) {
			if (childWrappers[i].buttonKey == key) {
				return removeChildWrapper(childWrappers[i], destroy);
			}
		}
		return false;
	}
	
	public override UIToggleImageButtonWrapper getChildWrapperByKey(string key)
	{
		List<UIToggleImageButtonWrapper> childWrappers = getChildren();
		for (int i = 0; i < childWrappers.Count; ++i) {
			if (childWrappers[i].buttonKey == key) {
				return childWrappers[i];
			}
		}
		return null;
	}
	
	public override bool selectChildWrapperByKey(string key)
	{
		List<UIToggleImageButtonWrapper> childWrappers = getChildren();
		for (int i = 0; i < childWrappers.Count; ++i) {
			if (childWrappers[i].buttonKey == key) {
				return selectChildWrapperInner(childWrappers[i], true, false);
			}
		}
		return false;
	}
	
	protected override void onSelectChildWrapper(UIToggleImageButtonWrapper wrapper, bool selected, bool noti)
	{
		base.onSelectChildWrapper(wrapper, selected, noti);
		// A null wrapper skips the button update, but listeners are still notified and receive
		// null.
		if (wrapper != null) {
			wrapper.setSelectManually(selected);
		}
		if (noti) { //触发事件
			// Listener removal is deferred during this loop; the listener count is taken once,
			// before it starts.
			m_isNotifying = true; //开始通知消息,此时不能移除监听者
			var listenerCount = m_listeners.Count;
			for (int i = 0; i < listenerCount; ++i) {
				m_listeners[i].onGroupSelectUIToggleButtonWrapper(this, wrapper);
			}
			m_isNotifying = false; //通知完毕,可以移除监听者了
			processRemoveListeners();
		}
	}
}
