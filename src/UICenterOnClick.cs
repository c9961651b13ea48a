using UnityEngine;

/// <summary>
/// Attaching this script to an element of a scroll view will center the view on it
/// when it is clicked.
/// </summary>
[AddComponentMenu("NGUI/Interaction/Center Scroll View on Click")]
public class UICenterOnClick : MonoBehaviour
{
    void OnClick()
    {
        UIItemCenterState itemState = gameObject.GetComponent<UIItemCenterState>();

        /// ignore set centerOn to item when itemState.canBeCenter is false.
        if (itemState != null && !itemState.canBeCenter)
            return;

        // UICenterOnChild takes precedence. If it is found but disabled, nothing happens, with no
        // fallback to the panel.
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        UIPanel drag = NGUITools.FindInParents<UIPanel>(gameObject);

        if (center != null)
        {
            if (center.enabled)
            {
                center.CenterOn(transform);
            }
        }
        else if (drag != null && drag.clipping != UIDrawCall.Clipping.None)
        {
            UIScrollView ScrollView = drag.GetComponent<UIScrollView>();

            // The item's position in panel space, negated, is the panel offset that brings the
            // item to the panel origin.
            Vector3 position = -drag.cachedTransform.InverseTransformPoint(transform.position);

            // On an axis the view cannot scroll, the panel keeps its current offset.
            if (!ScrollView.canMoveHorizontally)
            {
                /// restore position x.
                Vector3 source = drag.cachedTransform.localPosition;
                position.x = source.x;
            }

            if (!ScrollView.canMoveVertically)
            {
                position.y = drag.cachedTransform.localPosition.y;
            }

            SpringPanel.Begin(drag.cachedGameObject, position, 6f);
        }
    }
}
