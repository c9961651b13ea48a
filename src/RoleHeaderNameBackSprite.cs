/*
 * Sizes a name-plate background to fit text plus padding, never smaller than minSize, and then
 * moves optional left and right end pieces to the background's edges based on its pivot.
 */
using UnityEngine;

public class RoleHeaderNameBackSprite : MonoBehaviour {

	public Transform left;
	public Transform right;
	public MeshUIWrapper background;
	public float paddingLeft;
	public float paddingRight;
	public float paddingTop;
	public float paddingBottom;
	public Vector2 minSize = new Vector2(1.44f, 0.56f);

	public void resize(float textW, float textH)
	{
		float w = textW + paddingLeft + paddingRight;
		float h = textH + paddingTop + paddingBottom;

		// Text and padding are in scaled units, while realWidth, realHeight and minSize are in the
		// background's own units. For example, text width 2 with padding 0.2 + 0.2 at scale 2
		// gives 1.2, which is clamped to 1.44 and becomes 2.88 again once scaled.
		w /= background.scale;
		h /= background.scale;

		w = Mathf.Max(minSize.x, w);
		h = Mathf.Max(minSize.y, h);
		background.realWidth = w;
		background.realHeight = h;
		w *= background.scale;
		h *= background.scale;

		if(left != null)
		{
			Vector3 pos = left.transform.localPosition;
			// With a right pivot the left edge lies a full width left of the background's x, and
			// with a centered pivot half a width. With a left pivot the edge sits at x itself.
			float leftx = background.transform.localPosition.x;
			if(background.pivot == UIWidget.Pivot.Right || 
			   background.pivot == UIWidget.Pivot.TopRight || 
			   background.pivot == UIWidget.Pivot.BottomRight)
			{
				leftx -= w;
			}
			else if(background.pivot == UIWidget.Pivot.Center || 
			        background.pivot == UIWidget.Pivot.Top || 
			        background.pivot == UIWidget.Pivot.Bottom)
			{
				leftx -= w * 0.5f;
			}
			pos.x = leftx;
			left.transform.localPosition = pos;
		}

		if(right != null)
		{
			Vector3 pos = right.transform.localPosition;
			float rightx = background.transform.localPosition.x;
			if(background.pivot == UIWidget.Pivot.Left || 
			   background.pivot == UIWidget.Pivot.TopLeft || 
			   background.pivot == UIWidget.Pivot.BottomLeft)
			{
				rightx += w;
			}
			else if(background.pivot == UIWidget.Pivot.Center || 
			        background.pivot == UIWidget.Pivot.Top || 
			        background.pivot == UIWidget.Pivot.Bottom)
			{
				rightx += w * 0.5f;
			}
			pos.x = rightx;
			right.transform.localPosition = pos;
		}
	}

	void OnDestroy () {
		// The background is disposed through UIWrapperHelper when this object is destroyed.
		UIWrapperHelper.instance.dispose(background, true, false, true);
		background = null;
	}
}
