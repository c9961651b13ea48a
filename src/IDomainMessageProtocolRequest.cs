/*
 * A protobuf request contract: a body, a message ID, a need-response flag and a session ID that
 * can be set.
 */
using ProtoBuf;

public interface IDomainMessageProtocolRequest
{
    IExtensible getRequestBody();
    int getMessageID();

    void flagNeedResponse();

    bool ifNeedResponse();

    int getSessionID();
    void setSessionID(int id);
}
