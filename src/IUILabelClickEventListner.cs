/// <summary>
/// Listener receiving a string parameter when an underlined label part is clicked.
/// </summary>
public interface IUILabelClickEventListner
{
    void onClickLabelUnderLine (string strParam);
}
