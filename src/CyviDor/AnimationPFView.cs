/*
 * Drives an animation from a button: a click shows the movie clip, rewinds it to frame 0 and plays
 * it, a click during playback stops it, and the onFrameEnd callback hides the clip.
 */
using UnityEngine;

namespace CyviDor
{
internal class AnimationPFView : UIWindowWrapper, IUIButtonWrapperEventListener, IUIMovieClipWrapperEventListener {

	public UIImageButtonWrapper m_btnPlay;
    public UIMovieClipWrapper m_sprite;

    protected override void onInitWrapper()
    {
        m_btnPlay.addListener(this);
        m_sprite.addListener(this);
        // Starting stopped means nothing plays until the first click.
        m_sprite.stop();
        m_sprite.localDepth = 2;
    }

    public void onFrameEnd(IUIMovieClipWrapper wrapper)
    {
        m_sprite.hide();
    }

    public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
    {
        if (m_sprite.isPlaying) {
            m_sprite.stop();
        } else {
            m_sprite.show();
            m_sprite.gotoAndStop(0);
            m_sprite.play();
        }
    }

    public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
    {
    }

    public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
    {
    }
}
}
