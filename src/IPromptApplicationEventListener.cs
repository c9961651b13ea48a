/// <summary>
/// Listener registered through IPromptApplicationController that appends, shows and clears prompts,
/// including floating ones.
/// </summary>
public interface IPromptApplicationEventListener
{
    void onAppendPromptInfo(PromptInfo info);

    void onShowPromptInfo(PromptInfo info);
    void onClearPrompt();

    void onClearAndHidePrompt();

    void onClearFloatPrompt();
    void onShowPromptFloatInfo(PromptInfo info);
}
