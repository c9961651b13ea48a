/*
 * Callbacks reporting, by message ID, whether sending a message succeeded or failed.
 */
using UnityEngine;

/// <summary>
/// 消息发送结果侦听
/// </summary>
public interface IMessageSendEventListener{
	void onMessageSendSuccess(int msgId);
	void onMessageSendFailed(int msgId);
}
