/*
 * Listener for drag start and for drops, either onto another drag-drop wrapper or onto a plain
 * GameObject.
 */
using UnityEngine;

public interface IUIDragDropWrapperEventListener
{
    void onUIDragDropWrapperDragStart(UIDragDropWrapper wrapper);
    void onUIDragDropWrapperDragDrop(UIDragDropWrapper wrapper, UIDragDropWrapper dropWrapper);
    void onUIDragDropWrapperDragDrop(UIDragDropWrapper wrapper, GameObject dropTarget);
}
