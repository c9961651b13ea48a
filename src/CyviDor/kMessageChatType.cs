// Project enum (written from its caller FriendApplicationController): the chat channel (MessageChat.channel) of campus-grade invite messages, which kChatChannel does not name.
namespace CyviDor
{
	/// <summary>
	/// Takes the free number between kChatChannel's Band (6) and kLaBa (8).
	/// </summary>
	public enum kMessageChatType
	{
		CAMPUSGRADE = 7,
	}
}
