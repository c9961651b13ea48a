using CyviDor;
using UnityEngine;

/**
 * @brief 寻宝仪距离UI
 */
public class DistanceViewer : MonoBehaviour {
    /// <summary>
    /// Assigned in the prefab; setIcon and setDistance assume both references are set.
    /// </summary>
    public UISpriteWrapper icon;
    public UIBackgroundLabelWrapper label;

    // 缓存距离，用于首次设置与跳动设置的判断。
    private int m_cachedDistance;

    /**
     * @brief 更换图片
     * @param vIcon 图片名
     * @param offsetX 图片x轴偏移量
     * @param offetY 图片y轴偏移量
     */
    public void setIcon(string vIcon, float offsetX = 0f, float offsetY = 0f) {
        icon.spriteName = vIcon;
        icon.x = offsetX;
        icon.y = offsetY;

        // Resets the cache so the next setDistance always redraws the label.
        m_cachedDistance = 0;
    }

    /**
     * @brief 设置距离
     * @param value 距离
     */
    public void setDistance(int value) {
        // The label text is rebuilt only when the whole-number distance changes, which avoids
        // creating a string every tick.
        if(m_cachedDistance != value) {
            m_cachedDistance = value;
            label.setText(value + "M", true);
        }
    }

    /**
     * @brief 显示
     */
    public void show() {
        gameObject.SetActive(true);
    }
    /**
     * @brief 隐藏
     */
    public void hide() {
        gameObject.SetActive(false);
    }
}
