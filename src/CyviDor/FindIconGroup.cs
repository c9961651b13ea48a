/*
 * Holds button and background sprites with a grid column, row and index.
 */
namespace CyviDor
{
using UnityEngine;
internal class FindIconGroup : MonoBehaviour
{
    public UISpriteWrapper m_btn;

    public UISpriteWrapper m_btn_bg;

    public int col;

    public int row;

    public int index;
}

}
