/*
 * Receives the pressed button style and the param given when the prompt was shown.
 */
using System;

public interface IPromptEventListener
{
    void onPromptResponse(PromptDefine.ButtonStyle buttonStyle, System.Object param);
}
