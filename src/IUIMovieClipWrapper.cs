/// <summary>
/// Frame animation contract: play, stop, jump to a frame and stop or play there, step forward or
/// back, set fps and looping, show or hide, and notify listeners.
/// </summary>
public interface IUIMovieClipWrapper
{
    void play();
    void stop();
    void gotoAndStop(int frameIndex);
    void gotoAndPlay(int frameIndex);
    void nextFrame();
    void previousFrame();

    void addListener(IUIMovieClipWrapperEventListener listener);
    void removeListener(IUIMovieClipWrapperEventListener listener);

    bool isPlaying
    {
        get;
    }

    int fps
    {
        get;
        set;
    }

    bool loop
    {
        get;
        set;
    }

    void show();
    void hide();
}
