/*
 * A collider-backed wrapper that creates two transparent child sprites, TopLeft at (-0.5, 0.5) and
 * BottomRight at (0.5, -0.5), marking the corners of a unit square around its origin. Sprites
 * already assigned through serialization are kept instead of recreated.
 */
using UnityEngine;

/// <summary>
/// UIOutline包装对象
/// </summary>
public sealed class UIOutlineWrapper : UICollideWrapper {

    #region 属性 / 函数

    [SerializeField]
    private UISpriteWrapper m_topleft;
    [SerializeField]
    private UISpriteWrapper m_bottomRight;

    #endregion

    #region 公共方法

    protected override void onInit() {
        base.onInit();

        if (m_topleft == null) {
            m_topleft = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Simple, null, string.Empty, true, UIWidget.Pivot.Center, 0, 0.0f, 0.0f);
            m_topleft.name = "TopLeft";
            m_topleft.x = -0.5f;
            m_topleft.y = 0.5f;
            m_topleft.localAlpha = 0.0f;
        }

        if (m_bottomRight == null) {
            m_bottomRight = UIWrapperCreator.instance.createUISpriteWrapper(gameObject, UIBasicSprite.Type.Simple, null, string.Empty, true, UIWidget.Pivot.Center, 0, 0.0f, 0.0f);
            m_bottomRight.name = "BottomRight";
            m_bottomRight.x = 0.5f;
            m_bottomRight.y = -0.5f;
            m_bottomRight.localAlpha = 0.0f;
        }
    }

    protected override void onDispose(bool destroy) {
        // The base class releases the collider first, then the two corner sprites are disposed and
        // their fields cleared.
        base.onDispose(destroy);

        UIWrapperHelper.instance.dispose(m_topleft, false, destroy, true);
        m_topleft = null;

        UIWrapperHelper.instance.dispose(m_bottomRight, false, destroy, true);
        m_bottomRight = null;
    }

    #endregion
}
