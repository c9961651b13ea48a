/*
 * Contract for the persistent server connection: connect, disconnect, reconnect and logout, send
 * protocol requests, and hand received messages to registered protocol listeners. Message ids can
 * be tied to a UI block component or to send listeners. One state listener is set for connection
 * state changes.
 */
namespace CyviDor
{
    public interface IKeepConnectionApplicationController : IApplicationController
    {
        void connectServer();
        void disconnectServer();
        void disconnectServerAndNoti();
        void connectServerFailed();
        void notiServerDisconnect();
        void notiKickedOut(int kickType);
        void reconnectServer();
        void completeReconnectServer();
        void reconnectServerSafely();

        int getConnectState();
        void logout();
        bool bKicked();
        
        void registerProtocolListener(IKeepConnectionApplicationControllerEventListener listener);
        void unregisterProtocolListener(IKeepConnectionApplicationControllerEventListener listener);


        /// <summary>
        /// Returns a bool outcome for the send attempt.
        /// </summary>
        bool sendProtocolRequest(IDomainMessageProtocolRequest request);
        
        void setSocketConnectionStateEventListener(IKeepConnectionStateEventListener listener);


        void HandleReceivedMessage();

        /// <summary>
        /// unregisterBlockComponent takes only the message id, while send listeners are removed by
        /// id and listener pair.
        /// </summary>
        void registerBlockComponent(int msgid, IUIBlock blockComp);
        void unregisterBlockComponent(int msgid);
        void unBlockMsg(int msgId);

        void registerMsgSendEventListener(int msgId, IMessageSendEventListener listener);
        void unregisterMsgSendEventListener(int msgId, IMessageSendEventListener listener);
        void RegistAllLuaMessageResponse();
    }
}
