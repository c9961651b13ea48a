/*
 * Display surface for a guide: it is shown, hidden and placed with a position, size and parameter
 * string, and it plays a click sound. The tween getters return a bool and write the tween id
 * through ref.
 */
using UnityEngine;

namespace CyviDor
{
    public interface IGuideDisplay
    {
        void show();
        void hide();
        bool getShowTweenId(ref int tweenId);
        bool getHideTweenId(ref int tweenId);
        void setDisplay(Vector3 position, Vector2 size, string param);
        void setDisplayText(string txt);
        void setTitle(string txt);
        void playClickAudio();
    }
}
