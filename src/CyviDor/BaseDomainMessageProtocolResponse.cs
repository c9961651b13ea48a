/*
 * Holds an incoming protobuf response body, its message id and a receive time.
 */
using ProtoBuf;

namespace CyviDor
{
    public class BaseDomainMessageProtocolResponse : IDomainMessageProtocolResponse
    {
        private ProtoBuf.IExtensible body;
        private int msgid;

        /// <summary>
        /// Public and set directly by whoever fills the response; getRecvdTime only reads it, and
        /// there is no setter.
        /// </summary>
        public ulong recvd_time;

        public ProtoBuf.IExtensible getResponseBody()
        {
            return body;
        }

        public void setResponseBody(ProtoBuf.IExtensible bd)
        {
            body = bd;
        }

        public ulong getRecvdTime()
        {
            return recvd_time;
        }

        public int getMessageID()
        {
            return msgid;
        }

        public void setMessageID(int id)
        {
            msgid = id;
        }
    }
}
