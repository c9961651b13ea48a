/*
 * Converts between the UI's "global" units and pixels, maps points between the UI camera, the
 * scene camera and the screen, and works out where widgets sit relative to screen edges and
 * containers. A global value is a pixel value divided by half the UI height. The methods that read
 * or write a transform position therefore go through globalToPixel or pixelToGlobal, which read
 * the current height from TrueUIControllerCenter. The edge-layout methods work in pixels centred
 * on the screen with y up. The sort and getWidget* methods instead start from a container's
 * top-left corner, turning any pivot into a top-left point before adding sizes and paddings. The
 * only state is the lazily created single instance.
 */
using UnityEngine;

public class UIWrapperLayout
{
    /// <summary>
    /// Set only by the instance getter, on its first read.
    /// </summary>
    private static UIWrapperLayout m_instance;

    public static UIWrapperLayout instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new UIWrapperLayout();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Scales a global value to pixels by half the UI height. With a height of 720, 1.0 becomes 360
    /// and -0.5 becomes -180.
    /// </summary>
    public float globalToPixel(float globalValue)
    {
        float screenH = TrueUIControllerCenter.instance.getUIHeight();
        // A non-positive height would turn every result into zero, so the default height is used
        // instead.
        if (screenH <= 0)
        {
            screenH = TrueUIControllerCenter.instance.getUIDefaultHeight();
        }

        globalValue = globalValue * screenH / 2;
        return globalValue;
    }

    /// <summary>
    /// Same scaling on x and y, with z passed through unchanged. Both axes scale by the height, so
    /// one global unit is the same pixel length horizontally and vertically.
    /// </summary>
    public Vector3 globalToPixel(Vector3 globalPosition)
    {
        float screenH = TrueUIControllerCenter.instance.getUIHeight();
        if (screenH <= 0)
        {
            screenH = TrueUIControllerCenter.instance.getUIDefaultHeight();
        }

        globalPosition.x = globalPosition.x * screenH / 2;
        globalPosition.y = globalPosition.y * screenH / 2;

        return globalPosition;
    }

    /// <summary>
    /// Inverse of globalToPixel: dividing by the height and then by 0.5 equals multiplying by
    /// 2/height, so 360 pixels at a height of 720 gives back 1.0. The same fallback keeps the
    /// divisor non-zero unless the default height is itself zero.
    /// </summary>
    public Vector3 pixelToGlobal(Vector3 pixelPosition)
    {
        float screenH = TrueUIControllerCenter.instance.getUIHeight();
        if (screenH <= 0)
        {
            screenH = TrueUIControllerCenter.instance.getUIDefaultHeight();
        }

        pixelPosition.x = pixelPosition.x / screenH / 0.5f;
        pixelPosition.y = pixelPosition.y / screenH / 0.5f;

        return pixelPosition;
    }

    /// <summary>
    /// Scalar form of the conversion above, suited to sizes and distances rather than positions.
    /// </summary>
    public float pixelToGlobal(float pixelValue)
    {
        float screenH = TrueUIControllerCenter.instance.getUIHeight();
        if (screenH <= 0)
        {
            screenH = TrueUIControllerCenter.instance.getUIDefaultHeight();
        }

        pixelValue = pixelValue / screenH / 0.5f;
        return pixelValue;
    }

    /// <summary>
    /// The overloads taking screenH use the given height as is, with no fallback, so the caller
    /// must pass a positive height. This lets a conversion use a height other than the current UI
    /// height.
    /// </summary>
    public Vector3 globalToPixel(Vector3 globalPosition, float screenH)
    {
        globalPosition.x = globalPosition.x * screenH / 2;
        globalPosition.y = globalPosition.y * screenH / 2;

        return globalPosition;
    }

    /// <summary>
    /// Inverse of the overload above for the same screenH: (x * h / 2) / h / 0.5 returns x.
    /// </summary>
    public Vector3 pixelToGlobal(Vector3 pixelPosition, float screenH)
    {
        pixelPosition.x = pixelPosition.x / screenH / 0.5f;
        pixelPosition.y = pixelPosition.y / screenH / 0.5f;

        return pixelPosition;
    }

    /// <summary>
    /// Scalar inverse using a caller-supplied height.
    /// </summary>
    public float pixelToGlobal(float pixelValue, float screenH)
    {
        pixelValue = pixelValue / screenH / 0.5f;
        return pixelValue;
    }

    /// <summary>
    /// Returns false and leaves uiPosition untouched when there is no UI camera. Otherwise the
    /// screen pixel is projected through the UI camera, with screenPosition.z read as the distance
    /// in front of that camera.
    /// </summary>
    public bool screenToUIPosition(UICamera uiCam, Vector3 screenPosition, ref Vector3 uiPosition)
    {
        if (uiCam == null)
        {
            return false;
        }

        uiPosition = uiCam.cachedCamera.ScreenToWorldPoint(screenPosition);
        return true;
    }

    /// <summary>
    /// Reverse projection; the result's z is the point's distance in front of the UI camera.
    /// screenPosition is left untouched when the camera is missing.
    /// </summary>
    public bool uiToScreenPosition(UICamera uiCam, Vector3 uiPosition, ref Vector3 screenPosition)
    {
        if (uiCam == null)
        {
            return false;
        }

        screenPosition = uiCam.cachedCamera.WorldToScreenPoint(uiPosition);
        return true;
    }

    /// <summary>
    /// Maps a scene point onto the UI through viewport coordinates, which run 0..1 on both axes for
    /// either camera whatever its resolution or projection. The checks run in this order: no scene
    /// camera; then, unless forced, a point off screen or behind the scene camera; then no UI
    /// camera. Each returns false without writing uiPosition.
    /// </summary>
    public bool worldToUIPosition(UICamera uiCam, Camera sceneCam, Vector3 worldPosition, ref Vector3 uiPosition, bool forced = false, bool resetZPosition = true)
    {
        if (sceneCam == null)
        {
            return false;
        }

        // Here z is the distance in front of the scene camera, so a negative z means the point is
        // behind it.
        Vector3 screenPosition = sceneCam.WorldToViewportPoint(worldPosition);

        if (!forced)
        {
            // Example: a point projecting to (1.2, 0.5, 10) lies right of the view and is
            // rejected. With forced it is still placed, outside the UI camera's view.
            if (screenPosition.x < 0 || screenPosition.x > 1 || screenPosition.y < 0 || screenPosition.y > 1 || screenPosition.z < 0)
            {
                return false;
            }
        }

        if (uiCam == null)
        {
            return false;
        }

        // ViewportToWorldPoint reads z as the distance in front of the UI camera. Zeroing it puts
        // the result in that camera's own plane instead of at the scene depth; pass false to keep
        // the scene depth.
        if (resetZPosition)
        {
            screenPosition.z = 0;
        }

        uiPosition = uiCam.cachedCamera.ViewportToWorldPoint(screenPosition);

        return true;
    }

    /// <summary>
    /// Mirror of worldToUIPosition: the UI point's viewport position is replayed through the scene
    /// camera. z is not reset, so the distance in front of the UI camera becomes the distance in
    /// front of the scene camera, and a point in the UI camera's plane lands in the scene camera's
    /// plane.
    /// </summary>
    public bool uiToWorldPosition(UICamera uiCam, Camera sceneCam, Vector3 uiPosition, ref Vector3 worldPosition, bool forced = false)
    {
        if (uiCam == null)
        {
            return false;
        }

        Vector3 screenPosition = uiCam.cachedCamera.WorldToViewportPoint(uiPosition);

        if (!forced)
        {
            if (screenPosition.x < 0 || screenPosition.x > 1 || screenPosition.y < 0 || screenPosition.y > 1 || screenPosition.z < 0)
            {
                return false;
            }
        }

        if (sceneCam == null)
        {
            return false;
        }

        worldPosition = sceneCam.ViewportToWorldPoint(screenPosition);

        return true;
    }


    /// <param name="innerPosition"> 以pivot为参考0点的一个原位置 </param>
    /// <param name="pivot"> 这个ui要为位于哪个边 </param>
    /// <param name="layout"> 以这个边为基点，将ui置于它外部位置 </param>
    /// <param name="size"> 这个ui的大小 </param>
    /// <param name="offset"> 与这个基点的偏移值 </param>
    public Vector3 screenInnerToOuter(Vector3 innerPosition, UIWidget.Pivot pivot, UIWidget.Pivot layout, Vector2 size, Vector2 offset)
    {
        // Works in pixels with the origin at the screen centre and y up, so the screen edges lie
        // at ±screenW/2 and ±screenH/2. For layout Left or Right the x is replaced and the
        // caller's y kept; for Top or Bottom the y is replaced and x kept. In both cases offset is
        // added on both axes. Any other layout returns innerPosition unchanged and ignores offset.
        int screenW = TrueUIControllerCenter.instance.getUIWidth();
        int screenH = TrueUIControllerCenter.instance.getUIHeight();
        Vector3 outerPosition = innerPosition;

        switch (layout)
        {
            // The pivot column decides how far past the left edge the pivot point goes so that the
            // widget's right side touches the edge. With screenW 1280 and size.x 200, a
            // left-column pivot gives x = -840 (the widget spans -840..-640), a centre-column
            // pivot gives -740, and a right-column pivot gives -640.
            case UIWidget.Pivot.Left:
                {
                    if (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.BottomLeft)
                    {
                        outerPosition.x = -screenW / 2f - size.x + offset.x;
                    }
                    else if (pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.Bottom)
                    {
                        outerPosition.x = -screenW / 2f - size.x / 2f + offset.x;
                    }
                    else
                    {
                        outerPosition.x = -screenW / 2f + offset.x;
                    }
                    outerPosition.y = innerPosition.y + offset.y;
                    break;
                }
            // Right edge mirrored: the widget's left side touches x = screenW/2, so a right-column
            // pivot adds the full width. With the numbers above that is 640 + 200 = 840.
            case UIWidget.Pivot.Right:
                {
                    if (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.BottomLeft)
                    {
                        outerPosition.x = screenW / 2f + offset.x;
                    }
                    else if (pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.Bottom)
                    {
                        outerPosition.x = screenW / 2f + size.x / 2f + offset.x;
                    }
                    else
                    {
                        outerPosition.x = screenW / 2f + size.x + offset.x;
                    }
                    outerPosition.y = innerPosition.y + offset.y;
                    break;
                }
            // Top edge: top-row pivots add the full height so the widget's bottom rests on y =
            // screenH/2. Middle-row pivots add half the height, and bottom-row pivots add nothing.
            case UIWidget.Pivot.Top:
                {
                    outerPosition.x = innerPosition.x + offset.x;
                    if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.TopRight)
                    {
                        outerPosition.y = screenH / 2f + size.y + offset.y;
                    }
                    else if (pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.Right)
                    {
                        outerPosition.y = screenH / 2f + size.y / 2f + offset.y;
                    }
                    else
                    {
                        outerPosition.y = screenH / 2f + offset.y;
                    }
                    break;
                }
            // Bottom edge mirrored: the widget's top rests on y = -screenH/2. Top-row pivots sit
            // exactly on the edge and bottom-row pivots go a full height lower.
            case UIWidget.Pivot.Bottom:
                {
                    outerPosition.x = innerPosition.x + offset.x;
                    if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.TopRight)
                    {
                        outerPosition.y = -screenH / 2f + offset.y;
                    }
                    else if (pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.Right)
                    {
                        outerPosition.y = -screenH / 2f - size.y / 2f + offset.y;
                    }
                    else
                    {
                        outerPosition.y = -screenH / 2f - size.y + offset.y;
                    }
                    break;
                }
        }

        return outerPosition;
    }

    /// <summary>
    /// Moves uiGo so it keeps the same pixel distance from the chosen screen edges at the current
    /// UI size as originGlobalPosition had at the design size. The origin is converted to pixels
    /// with the current UI height, but that pixel result is measured against the design half sizes.
    /// The result is written to transform.position, a world position, after converting back to
    /// global units.
    /// </summary>
    public void setUIFullScreenLayout(GameObject uiGo, UIWidget.Pivot layout, Vector3 originGlobalPosition)
    {
        float designeW = TrueUIControllerCenter.instance.getUIDefaultWidth();
        float designeH = TrueUIControllerCenter.instance.getUIDefaultHeight();
        float screenW = TrueUIControllerCenter.instance.getUIWidth();
        float screenH = TrueUIControllerCenter.instance.getUIHeight();

        Vector2 designScreenHalfSize = new Vector2(designeW * 0.5f, designeH * 0.5f);
        Vector2 screenHalfSize = new Vector2(screenW * 0.5f, screenH * 0.5f);
        Vector3 originPixelPosition = globalToPixel(originGlobalPosition);
        Vector3 calPosition = originPixelPosition;
        switch (layout)
        {
            // Each side term first takes the distance from the design edge, then lays it off again
            // from the actual edge. Example with design width 1280 and UI width 1600: x = -600 is
            // 40 px from the design left edge -640. It becomes -600 + 640 - 800 = -760, still 40
            // px from the new left edge at -800. Top rows keep the distance below the top edge: y
            // = screenHalf.y - (designHalf.y - y).
            case UIWidget.Pivot.TopLeft:
                {
                    calPosition.x = originPixelPosition.x - (-designScreenHalfSize.x);
                    calPosition.x = calPosition.x + (-screenHalfSize.x);
                    calPosition.y = designScreenHalfSize.y - originPixelPosition.y;
                    calPosition.y = screenHalfSize.y - calPosition.y;
                    break;
                }
            // Top and Bottom keep the pixel x as is and adjust only the vertical distance to their
            // edge.
            case UIWidget.Pivot.Top:
                {
                    calPosition.y = designScreenHalfSize.y - originPixelPosition.y;
                    calPosition.y = screenHalfSize.y - calPosition.y;
                    break;
                }
            case UIWidget.Pivot.TopRight:
                {
                    calPosition.x = originPixelPosition.x - (designScreenHalfSize.x);
                    calPosition.x = calPosition.x + (screenHalfSize.x);
                    calPosition.y = designScreenHalfSize.y - originPixelPosition.y;
                    calPosition.y = screenHalfSize.y - calPosition.y;
                    break;
                }
            case UIWidget.Pivot.Left:
                {
                    calPosition.x = originPixelPosition.x - (-designScreenHalfSize.x);
                    calPosition.x = calPosition.x + (-screenHalfSize.x);
                    break;
                }
            // Center keeps the pixel position unchanged, so the object stays put relative to the
            // screen centre.
            case UIWidget.Pivot.Center:
                {
                    break;
                }
            case UIWidget.Pivot.Right:
                {
                    calPosition.x = originPixelPosition.x - (designScreenHalfSize.x);
                    calPosition.x = calPosition.x + (screenHalfSize.x);
                    break;
                }
            // Bottom rows keep the distance above the bottom edge: y + designHalf.y -
            // screenHalf.y. With design height 720 and UI height 800, y = -340 (20 px above -360)
            // becomes -380, 20 px above -400.
            case UIWidget.Pivot.BottomLeft:
                {
                    calPosition.y = originPixelPosition.y - (-designScreenHalfSize.y);
                    calPosition.y = calPosition.y + (-screenHalfSize.y);
                    calPosition.x = originPixelPosition.x - (-designScreenHalfSize.x);
                    calPosition.x = calPosition.x + (-screenHalfSize.x);
                    break;
                }
            case UIWidget.Pivot.Bottom:
                {
                    calPosition.y = originPixelPosition.y - (-designScreenHalfSize.y);
                    calPosition.y = calPosition.y + (-screenHalfSize.y);
                    break;
                }
            case UIWidget.Pivot.BottomRight:
                {
                    calPosition.x = originPixelPosition.x - (designScreenHalfSize.x);
                    calPosition.x = calPosition.x + (screenHalfSize.x);
                    calPosition.y = originPixelPosition.y - (-designScreenHalfSize.y);
                    calPosition.y = calPosition.y + (-screenHalfSize.y);
                    break;
                }
        }

        // Converted back with the current height, the same height used to read the origin.
        uiGo.transform.position = pixelToGlobal(calPosition);
    }

    /// <summary>
    /// Resizes the sprite along one axis so it reaches from its transform position to a screen
    /// edge, minus padding. Horizon measures to the right edge, or the left edge when reverse;
    /// Vertical measures to the bottom edge, or the top edge when reverse. Example: UI width 1280,
    /// sprite at pixel x 140, padding 20 gives 640 - 140 = 500, so width 480. The distance starts
    /// at the transform position, so the sprite's pivot decides which side ends at the edge. The
    /// int cast drops the fraction, and other directions change nothing.
    /// </summary>
    public void setUIFullScreenExtend(UISpriteWrapper uiSprite, UIWrapper.UILayout direction, float padding, bool reverse = false)
    {
        int screenW = TrueUIControllerCenter.instance.getUIWidth();
        int screenH = TrueUIControllerCenter.instance.getUIHeight();
        Vector3 originPixelPosition = globalToPixel(uiSprite.gameObject.transform.position);
        if (direction == UIWrapper.UILayout.Horizon)
        {
            float distance = !reverse ? screenW / 2f - originPixelPosition.x : originPixelPosition.x - (-screenW / 2f);
            uiSprite.width = (int)(distance - padding);
        }
        else if (direction == UIWrapper.UILayout.Vertical)
        {
            float distance = !reverse ? originPixelPosition.y - (-screenH / 2f) : screenH / 2f - originPixelPosition.y;
            uiSprite.height = (int)(distance - padding);
        }
    }

    /// <summary>
    /// Sets the sprite to the protected width and/or height, which come from their own getters
    /// rather than the UI size used elsewhere in this class. Horizon sets width only, Vertical sets
    /// height only, and any other direction sets both.
    /// </summary>
    public void setUIFullScreenStretch(UISpriteWrapper uiSprite, UIWrapper.UIStretchDirection dir)
    {
        int screenW = TrueUIControllerCenter.instance.getUIProtectedWidth();
        int screenH = TrueUIControllerCenter.instance.getUIProtectedHeight();
        if (dir == UIWrapper.UIStretchDirection.Horizon)
        {
            uiSprite.width = screenW;
        }
        else if (dir == UIWrapper.UIStretchDirection.Vertical)
        {
            uiSprite.height = screenH;
        }
        else
        {
            uiSprite.width = screenW;
            uiSprite.height = screenH;
        }
    }

    /// <summary>
    /// Turns a position given at the pivot into the widget's top-left corner, with y up. For
    /// example, a Center pivot at (100, 50) with size (40, 20) gives (80, 60). offsetX is
    /// subtracted for left-column pivots and added for right-column ones. offsetY is added for
    /// top-row pivots and subtracted for bottom-row ones. Top and Bottom ignore offsetX, Left and
    /// Right ignore offsetY, Center ignores both, and an unknown pivot returns basePosition
    /// unchanged.
    /// </summary>
    public Vector3 getPositionTopLeft(Vector3 basePosition, UIWidget.Pivot pivot, Vector2 size, float offsetX, float offsetY)
    {
        switch (pivot)
        {
            case UIWidget.Pivot.TopLeft:
                {
                    basePosition.x -= offsetX;
                    basePosition.y += offsetY;
                    break;
                }
            case UIWidget.Pivot.Top:
                {
                    basePosition.x -= size.x * 0.5f;
                    basePosition.y += offsetY;
                    break;
                }
            case UIWidget.Pivot.TopRight:
                {
                    basePosition.x -= size.x;
                    basePosition.x += offsetX;
                    basePosition.y += offsetY;
                    break;
                }
            case UIWidget.Pivot.Left:
                {
                    basePosition.y += size.y * 0.5f;
                    basePosition.x -= offsetX;
                    break;
                }
            case UIWidget.Pivot.Center:
                {
                    basePosition.x -= size.x * 0.5f;
                    basePosition.y += size.y * 0.5f;
                    break;
                }
            case UIWidget.Pivot.Right:
                {
                    basePosition.x -= size.x;
                    basePosition.y += size.y * 0.5f;
                    basePosition.x += offsetX;
                    break;
                }
            case UIWidget.Pivot.BottomLeft:
                {
                    basePosition.y += size.y;
                    basePosition.x -= offsetX;
                    basePosition.y -= offsetY;
                    break;
                }
            case UIWidget.Pivot.Bottom:
                {
                    basePosition.x -= size.x * 0.5f;
                    basePosition.y += size.y;
                    basePosition.y -= offsetY;
                    break;
                }
            case UIWidget.Pivot.BottomRight:
                {
                    basePosition.x -= size.x;
                    basePosition.y += size.y;
                    basePosition.x += offsetX;
                    basePosition.y -= offsetY;
                    break;
                }
            default:
                {
                    break;
                }
        }

        return basePosition;
    }


    // ------------------------------------------------------------------------------------------

    public void sort(IUIWrapper wrapper, UIWidget.Pivot pivot, float baseX, float baseY, int containerWidth, int containerHeight)
    {
        if (wrapper == null)
        {
            return;
        }

        switch (pivot)
        {
            case UIWidget.Pivot.TopLeft:
                {
                    wrapper.x = baseX;
                    wrapper.y = baseY;
                    break;
                }
            case UIWidget.Pivot.Top:
                {
                    wrapper.x = baseX + containerWidth * 0.5f - wrapper.width * 0.5f;
                    wrapper.y = baseY;
                    break;
                }
            case UIWidget.Pivot.TopRight:
                {
                    wrapper.x = baseX + containerWidth - wrapper.width;
                    wrapper.y = baseY;
                    break;
                }
            case UIWidget.Pivot.Left:
                {
                    wrapper.x = baseX;
                    wrapper.y = baseY - containerHeight * 0.5f + wrapper.height * 0.5f;
                    break;
                }
            case UIWidget.Pivot.Center:
                {
                    wrapper.x = baseX + containerWidth * 0.5f - wrapper.width * 0.5f;
                    wrapper.y = baseY - containerHeight * 0.5f + wrapper.height * 0.5f;
                    break;
                }
            case UIWidget.Pivot.Right:
                {
                    wrapper.x = baseX + containerWidth - wrapper.width;
                    wrapper.y = baseY - containerHeight * 0.5f + wrapper.height * 0.5f;
                    break;
                }
            case UIWidget.Pivot.BottomLeft:
                {
                    wrapper.x = baseX;
                    wrapper.y = baseY - containerHeight + wrapper.height;
                    break;
                }
            case UIWidget.Pivot.Bottom:
                {
                    wrapper.x = baseX + containerWidth * 0.5f - wrapper.width * 0.5f;
                    wrapper.y = baseY - containerHeight + wrapper.height;
                    break;
                }
            case UIWidget.Pivot.BottomRight:
                {
                    wrapper.x = baseX + containerWidth - wrapper.width;
                    wrapper.y = baseY - containerHeight + wrapper.height;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Aligns the wrapper to the container's anchor named by pivot, reading the wrapper's x and y
    /// as its widgetPivot point and the base as the container's containerPivot point. The base is
    /// first turned into the container's top-left corner. Then the shift from the anchor to the
    /// wrapper's pivot, padding included, is added. Finally the switch adds the share of the
    /// container size that reaches the anchor.
    /// </summary>
    public void sort(IUIWrapper wrapper, UIWidget.Pivot pivot, UIWidget.Pivot widgetPivot, UIWidget.Pivot containerPivot, float baseX, float baseY, int containerWidth, int containerHeight, float widgetPaddingX = 0, float widgetPaddingY = 0)
    {
        if (wrapper == null)
        {
            return;
        }

        float calBaseX = 0;
        float calBaseY = 0;
        float calOffsetX = 0;
        float calOffsetY = 0;
        // Example: containerPivot Center at (0, 0) with a 200x100 container gives a top-left
        // corner of (-100, 50).
        this.getWidgetCalPosition(containerPivot, baseX, baseY, containerWidth, containerHeight, out calBaseX, out calBaseY);
        // Continuing: pivot TopLeft, widgetPivot Center, a 40x20 wrapper and padding 5 give an
        // offset of (20 + 5, -10 - 5) = (25, -15). The wrapper's centre lands at (-75, 35), so its
        // top-left corner is at (-95, 45), 5 px inside the container's corner.
        this.getWidgetCalOffset(widgetPivot, pivot, wrapper.width, wrapper.height, widgetPaddingX, widgetPaddingY, out calOffsetX, out calOffsetY);
        calBaseX += calOffsetX;
        calBaseY += calOffsetY;

        // Unlike the first overload, no wrapper size is subtracted here, because
        // getWidgetCalOffset has already moved the point to the wrapper's own pivot.
        switch (pivot)
        {
            case UIWidget.Pivot.TopLeft:
                {
                    wrapper.x = calBaseX;
                    wrapper.y = calBaseY;
                    break;
                }
            case UIWidget.Pivot.Top:
                {
                    wrapper.x = calBaseX + containerWidth * 0.5f;
                    wrapper.y = calBaseY;
                    break;
                }
            case UIWidget.Pivot.TopRight:
                {
                    wrapper.x = calBaseX + containerWidth;
                    wrapper.y = calBaseY;
                    break;
                }
            case UIWidget.Pivot.Left:
                {
                    wrapper.x = calBaseX;
                    wrapper.y = calBaseY - containerHeight * 0.5f;
                    break;
                }
            case UIWidget.Pivot.Center:
                {
                    wrapper.x = calBaseX + containerWidth * 0.5f;
                    wrapper.y = calBaseY - containerHeight * 0.5f;
                    break;
                }
            case UIWidget.Pivot.Right:
                {
                    wrapper.x = calBaseX + containerWidth;
                    wrapper.y = calBaseY - containerHeight * 0.5f;
                    break;
                }
            case UIWidget.Pivot.BottomLeft:
                {
                    wrapper.x = calBaseX;
                    wrapper.y = calBaseY - containerHeight;
                    break;
                }
            case UIWidget.Pivot.Bottom:
                {
                    wrapper.x = calBaseX + containerWidth * 0.5f;
                    wrapper.y = calBaseY - containerHeight;
                    break;
                }
            case UIWidget.Pivot.BottomRight:
                {
                    wrapper.x = calBaseX + containerWidth;
                    wrapper.y = calBaseY - containerHeight;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Converts a widget position given at its pivot into its top-left corner, with y up. A Center
    /// pivot at (100, 50) on a 40x20 widget gives (80, 60). TopLeft and unknown pivots return the
    /// input unchanged. The arithmetic matches getWidgetCalPosition.
    /// </summary>
    public void getWidgetRealPosition(UIWidget.Pivot pivot, float widgetX, float widgetY, int widgetW, int widgetH, out float realX, out float realY)
    {
        realX = widgetX;
        realY = widgetY;

        switch (pivot)
        {
            case UIWidget.Pivot.TopLeft:
                {
                    break;
                }
            case UIWidget.Pivot.Top:
                {
                    realX = widgetX - widgetW * 0.5f;
                    break;
                }
            case UIWidget.Pivot.TopRight:
                {
                    realX = widgetX - widgetW;
                    break;
                }
            case UIWidget.Pivot.Left:
                {
                    realY = widgetY + widgetH * 0.5f;
                    break;
                }
            case UIWidget.Pivot.Center:
                {
                    realX = widgetX - widgetW * 0.5f;
                    realY = widgetY + widgetH * 0.5f;
                    break;
                }
            case UIWidget.Pivot.Right:
                {
                    realX = widgetX - widgetW;
                    realY = widgetY + widgetH * 0.5f;
                    break;
                }
            case UIWidget.Pivot.BottomLeft:
                {
                    realY = widgetY + widgetH;
                    break;
                }
            case UIWidget.Pivot.Bottom:
                {
                    realX = widgetX - widgetW * 0.5f;
                    realY = widgetY + widgetH;
                    break;
                }
            case UIWidget.Pivot.BottomRight:
                {
                    realX = widgetX - widgetW;
                    realY = widgetY + widgetH;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Turns the container's base point, given at its pivot, into its top-left corner for sort.
    /// Right columns subtract the full width and centre columns half of it; bottom rows add the
    /// full height and middle rows half of it.
    /// </summary>
    protected void getWidgetCalPosition(UIWidget.Pivot pivot, float originX, float originY, int originW, int originH, out float calX, out float calY)
    {
        calX = originX;
        calY = originY;
        switch (pivot)
        {
            case UIWidget.Pivot.TopLeft:
                {
                    calX = originX;
                    calY = originY;
                    break;
                }
            case UIWidget.Pivot.Top:
                {
                    calX = originX - originW * 0.5f;
                    calY = originY;
                    break;
                }
            case UIWidget.Pivot.TopRight:
                {
                    calX = originX - originW;
                    calY = originY;
                    break;
                }
            case UIWidget.Pivot.Left:
                {
                    calX = originX;
                    calY = originY + originH * 0.5f;
                    break;
                }
            case UIWidget.Pivot.Center:
                {
                    calX = originX - originW * 0.5f;
                    calY = originY + originH * 0.5f;
                    break;
                }
            case UIWidget.Pivot.Right:
                {
                    calX = originX - originW;
                    calY = originY + originH * 0.5f;
                    break;
                }
            case UIWidget.Pivot.BottomLeft:
                {
                    calX = originX;
                    calY = originY + originH;
                    break;
                }
            case UIWidget.Pivot.Bottom:
                {
                    calX = originX - originW * 0.5f;
                    calY = originY + originH;
                    break;
                }
            case UIWidget.Pivot.BottomRight:
                {
                    calX = originX - originW;
                    calY = originY + originH;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Computes the shift from the container anchor named by pivot to where the wrapper's
    /// widgetPivot point must sit so the wrapper lies on the inner side of that anchor. Padding is
    /// applied away from the container's edge. Both outputs start as the paddings and are
    /// overwritten by the matching case; an unmatched case keeps the padding.
    /// </summary>
    protected void getWidgetCalOffset(UIWidget.Pivot widgetPivot, UIWidget.Pivot pivot, int widgetW, int widgetH, float widgetPaddingX, float widgetPaddingY, out float calX, out float calY)
    {
        calX = widgetPaddingX;
        calY = widgetPaddingY;
        // Left-column anchors: the wrapper extends to the right, so a centre-column widget pivot
        // sits half a width in and a right-column one a full width in. A left-column widget pivot
        // keeps calX = widgetPaddingX.
        if (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.BottomLeft)
        {
            if (widgetPivot == UIWidget.Pivot.Center || widgetPivot == UIWidget.Pivot.Top || widgetPivot == UIWidget.Pivot.Bottom)
            {
                calX = widgetW * 0.5f + widgetPaddingX;
            }
            else if (widgetPivot == UIWidget.Pivot.Right || widgetPivot == UIWidget.Pivot.TopRight || widgetPivot == UIWidget.Pivot.BottomRight)
            {
                calX = widgetW + widgetPaddingX;
            }
        }
        else if (pivot == UIWidget.Pivot.Right || pivot == UIWidget.Pivot.TopRight || pivot == UIWidget.Pivot.BottomRight)
        {
            // Right-column anchors mirror this with negative shifts; a right-column widget pivot
            // moves in only by the padding.
            if (widgetPivot == UIWidget.Pivot.Center || widgetPivot == UIWidget.Pivot.Top || widgetPivot == UIWidget.Pivot.Bottom)
            {
                calX = -widgetW * 0.5f - widgetPaddingX;
            }
            else if (widgetPivot == UIWidget.Pivot.Left || widgetPivot == UIWidget.Pivot.TopLeft || widgetPivot == UIWidget.Pivot.BottomLeft)
            {
                calX = -widgetW - widgetPaddingX;
            }
            else
            {
                calX = -widgetPaddingX;
            }
        }
        else
        {
            // Centre-column anchors shift by half a width so the wrapper is centred on the anchor.
            // Padding applies only when the widget pivot is also in the centre column, where calX
            // keeps widgetPaddingX.
            if (widgetPivot == UIWidget.Pivot.TopLeft || widgetPivot == UIWidget.Pivot.Left || widgetPivot == UIWidget.Pivot.BottomLeft)
            {
                calX = -widgetW * 0.5f;
            }
            else if (widgetPivot == UIWidget.Pivot.TopRight || widgetPivot == UIWidget.Pivot.Right || widgetPivot == UIWidget.Pivot.BottomRight)
            {
                calX = widgetW * 0.5f;
            }
        }

        // Top-row anchors: the wrapper hangs below, so the shifts are negative. For example, a
        // 20-high wrapper with a middle-row pivot and padding 5 gives -10 - 5 = -15.
        if (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.TopLeft || pivot == UIWidget.Pivot.TopRight)
        {
            if (widgetPivot == UIWidget.Pivot.Center || widgetPivot == UIWidget.Pivot.Left || widgetPivot == UIWidget.Pivot.Right)
            {
                calY = -widgetH * 0.5f - widgetPaddingY;
            }
            else if (widgetPivot == UIWidget.Pivot.Bottom || widgetPivot == UIWidget.Pivot.BottomLeft || widgetPivot == UIWidget.Pivot.BottomRight)
            {
                calY = -widgetH - widgetPaddingY;
            }
            else
            {
                calY = -widgetPaddingY;
            }
        }
        else if (pivot == UIWidget.Pivot.Bottom || pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.BottomRight)
        {
            // Bottom-row anchors: the wrapper sits above, so the shifts are positive; a bottom-row
            // widget pivot keeps calY = widgetPaddingY.
            if (widgetPivot == UIWidget.Pivot.Center || widgetPivot == UIWidget.Pivot.Left || widgetPivot == UIWidget.Pivot.Right)
            {
                calY = widgetH * 0.5f + widgetPaddingY;
            }
            else if (widgetPivot == UIWidget.Pivot.Top || widgetPivot == UIWidget.Pivot.TopLeft || widgetPivot == UIWidget.Pivot.TopRight)
            {
                calY = widgetH + widgetPaddingY;
            }
        }
        else
        {
            // Middle-row anchors centre the wrapper vertically by half a height, with padding kept
            // only when the widget pivot is also in the middle row.
            if (widgetPivot == UIWidget.Pivot.Top || widgetPivot == UIWidget.Pivot.TopLeft || widgetPivot == UIWidget.Pivot.TopRight)
            {
                calY = widgetH * 0.5f;
            }
            else if (widgetPivot == UIWidget.Pivot.Bottom || widgetPivot == UIWidget.Pivot.BottomLeft || widgetPivot == UIWidget.Pivot.BottomRight)
            {
                calY = -widgetH * 0.5f;
            }
        }
    }

    /// <summary>
    /// Enlarges the wrapper, keeping its width-to-height ratio, until it covers screenW by screenH;
    /// nothing is shrunk. Width is checked first, so the height step runs only when scaling to the
    /// width still left it too short. With a 1280x720 screen, 800x600 becomes 1280x960 and stops
    /// there, while 1000x200 becomes 1280x256 and then 3600x720.
    /// </summary>
    public void stretchSpriteSimple(UITextureWrapper wrapper, int screenW, int screenH)
    {
        // A zero height gives aspect 0, which skips all scaling instead of dividing by zero. The
        // ratio is taken once from the starting size, and the int casts truncate.
        float aspect = wrapper.height > 0 ? (float)wrapper.width / wrapper.height : 0;
        if (aspect > 0)
        {
            if (wrapper.width < screenW)
            {
                wrapper.width = screenW;
                wrapper.height = (int)(screenW / aspect);
            }

            if (wrapper.height < screenH)
            {
                wrapper.height = screenH;
                wrapper.width = (int)(screenH * aspect);
            }
        }
    }

    /// <summary>
    /// Sets the width to screenW and derives the height from the starting ratio, shrinking as well
    /// as enlarging. For example, 800x600 with screenW 1280 becomes 1280x960.
    /// </summary>
    public void stretchSpriteByWidth(UITextureWrapper wrapper, int screenW)
    {
        float aspect = wrapper.height > 0 ? (float)wrapper.width / wrapper.height : 0;
        if (aspect > 0)
        {
            wrapper.width = screenW;
            wrapper.height = (int)(screenW / aspect);
        }
    }

    /// <summary>
    /// Height counterpart: 800x600 with screenH 720 becomes 960x720, and a zero height leaves the
    /// wrapper unchanged.
    /// </summary>
    public void stretchSpriteByHeight(UITextureWrapper wrapper, int screenH)
    {
        float aspect = wrapper.height > 0 ? (float)wrapper.width / wrapper.height : 0;
        if (aspect > 0)
        {
            wrapper.height = screenH;
            wrapper.width = (int)(screenH * aspect);
        }
    }
}
