/*
 * Item container contract that can reset its position and notifies listeners as items are created
 * or removed, each call passing the wrapper, the item object and its index.
 */
using UnityEngine;

public interface IUIItemContainerWrapper : IUIPureEventWrapper<IUIItemContainerWrapperEventListener>
{
	void resetPosition();
}

public interface IUIItemContainerWrapperEventListener
{
	void onUIItemContainerWrapperItemCreate(IUIItemContainerWrapper wrapper, GameObject item, int index);
	
	void onUIItemContainerWrapperItemCreateAt(IUIItemContainerWrapper wrapper, GameObject item, int index);

	void onUIItemContainerWrapperItemRemove(IUIItemContainerWrapper wrapper, GameObject item, int index);
	
	void onUIItemContainerWrapperItemRemoveAt(IUIItemContainerWrapper wrapper, GameObject item, int index);
}
