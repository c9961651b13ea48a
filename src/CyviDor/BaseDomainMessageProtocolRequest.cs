/*
 * Mutable carrier for an outgoing protobuf request: callers set the body, message id and session
 * id, and call flagNeedResponse if an answer is expected.
 */
using ProtoBuf;

namespace CyviDor
{
    public class BaseDomainMessageProtocolRequest : IDomainMessageProtocolRequest
    {
        private ProtoBuf.IExtensible body;

        /// <summary>
        /// Starts false; only flagNeedResponse changes it, and nothing here sets it back.
        /// </summary>
        private bool needResponse;

        /// <summary>
        /// The message and session ids stay 0 until their setters are called.
        /// </summary>
        private int msgid;

        private int m_sessionid;

        public ProtoBuf.IExtensible getRequestBody()
        {
            return body;
        }

        public void setRequestBody(ProtoBuf.IExtensible bd)
        {
            body = bd;
        }

        public int getMessageID()
        {
            return msgid;
        }

        public void setMessageID(int id)
        {
            msgid = id;
        }

        public void flagNeedResponse()
        {
            needResponse = true;
        }

        public bool ifNeedResponse()
        {
            return needResponse;
        }

        public int getSessionID()
        {
            return m_sessionid;
        }

        public void setSessionID(int id)
        {
            m_sessionid = id;
        }
    }
}
