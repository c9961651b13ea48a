/*
 * A protobuf response contract that exposes its body, its message ID and a received time held as a
 * ulong.
 */
using ProtoBuf;

public interface IDomainMessageProtocolResponse
{
    IExtensible getResponseBody();
    int getMessageID();

    ulong getRecvdTime();
}
