/// <summary>
/// Text input wrapper contract to set, read, append and clear text, with listeners told on submit
/// and on change, each receiving the wrapper and the text.
/// </summary>
public interface IUITextInputWrapper :
    IUIEventWrapper<IUITextInputWrapperEventListener>,
    IDispose,
    IUICollideWrapper,
    IUIParamWrapper
{
    void setText(string value);
    string getText();

    void appendText(string value);
    void clearText();
}

public interface IUITextInputWrapperEventListener
{
    void onUITextInputWrapperSubmit(IUITextInputWrapper wrapper, string text);
    void onUITextInputWrapperChange(IUITextInputWrapper wrapper, string text);
}
