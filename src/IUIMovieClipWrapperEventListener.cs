/// <summary>
/// Listener called with the movie clip when a frame ends.
/// </summary>
public interface IUIMovieClipWrapperEventListener
{
    void onFrameEnd(IUIMovieClipWrapper wrapper);
}
