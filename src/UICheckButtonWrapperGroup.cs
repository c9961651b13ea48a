/*
 * Runs a group of check buttons: each group instance takes its own id in Awake, and every button
 * that joins is bound to the group, unchecked and given the group's selectionCanBeNone value. When
 * the base selection logic reports a change, the chosen button's check state is set and group
 * listeners are told. Removal, lookup and selection by key scan the children in order and act on
 * the first button whose buttonKey matches. They return false or null when no button matches.
 */
using UnityEngine;
using System.Collections.Generic;

/// 确定按钮组,同一组只能被选择其中一个按钮,互斥关系
[AddComponentMenu("TrueUI/UI/UICheckButtonWrapperGroup")]
public class UICheckButtonWrapperGroup : UIWrapperSelectGroup<IUICheckButtonWrapperGroupEventListener, UICheckButtonWrapper>
{
	private static int m_groupIdCounter;
	private int m_groupId;

	private void Awake()
	{
		// The shared static counter is pre-incremented, so the first group gets id 1, the next 2,
		// and so on.
		m_groupId = m_groupIdCounter = m_groupIdCounter + 1;
	}

	public int getGroupId()
	{
		return m_groupId;
	}

	protected override void onAddChildWrapper(UICheckButtonWrapper wrapper)
	{
		base.onAddChildWrapper(wrapper);
		wrapper.setGroup(this);
		wrapper.setCheckByGroup(false);
		wrapper.optionCanBeNone = selectionCanBeNone;
	}

	protected override void onRemoveChildWrapper(UICheckButtonWrapper wrapper)
	{
		base.onRemoveChildWrapper(wrapper);
		wrapper.setGroup(null);
		wrapper.setCheckByGroup(false);
	}
	
	public override bool removeChildWrapperByKey(string key, bool destroy)
	{
		List<UICheckButtonWrapper> childWrappers = getChildren();
		for (int i = 0; i < childWrappers.Count; ++i) {
			if (childWrappers[i].buttonKey == key) {
				// With duplicate keys only the first matching button is removed.
				return removeChildWrapper(childWrappers[i], destroy);
			}
		}
		return false;
	}
	
	public override UICheckButtonWrapper getChildWrapperByKey(string key)
	{
		List<UICheckButtonWrapper> childWrappers = getChildren();
		for (int i = 0; i < childWrappers.Count; ++i) {
			if (childWrappers[i].buttonKey == key) {
				return childWrappers[i];
			}
		}
		return null;
	}
	
	public override bool selectChildWrapperByKey(string key)
	{
		List<UICheckButtonWrapper> childWrappers = getChildren();
		for (int i = 0; i < childWrappers.Count; ++i) {
			if (childWrappers[i].buttonKey == key) {
				return selectChildWrapperInner(childWrappers[i], true, false);
			}
		}
		return false;
	}

	protected override void onSelectChildWrapper(UICheckButtonWrapper wrapper, bool selected, bool noti)
	{
		base.onSelectChildWrapper(wrapper, selected, noti);
		// wrapper can be null here, and listeners are still notified with that null.
		if (wrapper != null) {
			wrapper.setCheckByGroup(selected);
		}
		if (noti) { //触发事件
			// The listener count is read once before the loop, and processRemoveListeners runs
			// only after the notifying flag is cleared.
			m_isNotifying = true; //开始通知消息,此时不能移除监听者
			var listenerCount = m_listeners.Count;
			for (int i = 0; i < listenerCount; ++i) {
				m_listeners[i].onGroupSelectUICheckButtonWrapper(this, wrapper);
			}
			m_isNotifying = false; //通知完毕,可以移除监听者了
			processRemoveListeners();
		}
	}

	protected override void onSelectionCanBeNoneChange()
	{
		base.onSelectionCanBeNoneChange();

		var datas = getChildren();
		if (datas.Count > 0) {
			// Pushes the new flag onto every existing child, matching what onAddChildWrapper gives
			// to buttons that join later.
			for (int i = 0; i < datas.Count; ++i) {
				datas[i].optionCanBeNone = selectionCanBeNone;
			}
		}
	}
}
