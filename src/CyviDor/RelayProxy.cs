/*
 * Connects the client to the relay server used for online play. Each do* method builds one relay
 * request message from its argument and hands it to the inherited sendMessage. Incoming messages
 * are matched by message id in processReceiveProtocolResponse and passed to the relay-server
 * application controller. The class keeps no state of its own: login and reconnect results, frame
 * batches and custom data all go straight to that controller.
 */
using System.Collections.Generic;

//提供线上玩法服务器的代理
namespace CyviDor
{
	public class RelayProxy : BaseKeepConnectionProxy
	{
		public RelayProxy ():base ("RELAY_PROXY"){}

        /// <summary>
        /// Returns an empty list, which matches the empty processReceiveNeedConformRequest below;
        /// no request of this proxy gets a confirmation handler here.
        /// </summary>
        protected override List<int> interestNeedConformRequestIDs()
        {
            List<int> protocolIDs = new List<int>();
            return protocolIDs;
        }

        protected override void processReceiveNeedConformRequest(IDomainMessageProtocolRequest request)
        {
        }

        protected override List<int> interestErrorCodes()
        {
            List<int> protocolIDs = new List<int>();
            return protocolIDs;
        }

        /// <summary>
        /// Each id added here has a matching branch in processReceiveProtocolResponse. A listed id
        /// with no branch would reach that method and fall through every test without effect.
        /// </summary>
        protected override List<int> interestProtocolResponseIDs()
        {
            List<int> protocolIDs = new List<int>();
            protocolIDs.Add(com.bridano.v2.relay.MessageRelayServerLoginResponse.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.relay.MessageRelayServerReconnectResponse.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.relay.MessageRelayServerPlayerInputNoti.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.relay.MessageRelayServerReconnectPlayerInputNoti.msgIdentifity);
            protocolIDs.Add(com.bridano.v2.relay.MessageRelayServerPlayerCustomDataNoti.msgIdentifity);
            return protocolIDs;
        }

        protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
        {
            // Each branch casts the body with as. A body of any other type would reach the handler
            // as null, and every handler reads a field of it at once.
            if (response.getMessageID() == com.bridano.v2.relay.MessageRelayServerLoginResponse.msgIdentifity)
            {
                onRelayServerLoginResponse(response.getResponseBody() as com.bridano.v2.relay.MessageRelayServerLoginResponse);
            }
            else if (response.getMessageID() == com.bridano.v2.relay.MessageRelayServerReconnectResponse.msgIdentifity)
            {
                onRelayServerReconnectResponse(response.getResponseBody() as com.bridano.v2.relay.MessageRelayServerReconnectResponse);
            }
            else if (response.getMessageID() == com.bridano.v2.relay.MessageRelayServerPlayerInputNoti.msgIdentifity)
            {
                // Live input notifications and the reconnect replay below both hand their frames
                // to the same onReceiveFrames, so the controller gets frames through one entry
                // point either way.
                onRelayServerPlayerInputNoti(response.getResponseBody() as com.bridano.v2.relay.MessageRelayServerPlayerInputNoti);
            }
            else if (response.getMessageID() == com.bridano.v2.relay.MessageRelayServerReconnectPlayerInputNoti.msgIdentifity)
            {
                onRelayServerReconnectPlayerInputNoti(response.getResponseBody() as com.bridano.v2.relay.MessageRelayServerReconnectPlayerInputNoti);
            }
            else if (response.getMessageID() == com.bridano.v2.relay.MessageRelayServerPlayerCustomDataNoti.msgIdentifity)
            {
                // The custom-data notification goes to the handler named for reconnect. That
                // handler passes character id, state and value to onReceiveCustomData.
                onRelayServerReconnectPlayerCustomDataNoti(response.getResponseBody() as com.bridano.v2.relay.MessageRelayServerPlayerCustomDataNoti);
            }
        }

        void onRelayServerReconnectPlayerCustomDataNoti(com.bridano.v2.relay.MessageRelayServerPlayerCustomDataNoti msg)
        {
            ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().onReceiveCustomData(msg.charid, msg.state, msg.value);
        }

        void onRelayServerReconnectPlayerInputNoti(com.bridano.v2.relay.MessageRelayServerReconnectPlayerInputNoti msg)
        {
            ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().onReceiveFrames(msg.frames);
        }

        void onRelayServerPlayerInputNoti(com.bridano.v2.relay.MessageRelayServerPlayerInputNoti msg)
        {
            ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().onReceiveFrames(msg.frames);
        }

        void onRelayServerReconnectResponse(com.bridano.v2.relay.MessageRelayServerReconnectResponse msg)
        {
            ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().onRelayServerReconnect(msg.result);
        }

        void onRelayServerLoginResponse(com.bridano.v2.relay.MessageRelayServerLoginResponse msg)
        {
            ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().onRelayServerLogin(msg.result);
        }

        /// <summary>
        /// Login sends the pair's key as the race id and its value as the character id.
        /// </summary>
        public void doRelayServerLogin(KeyValuePair kv)
        {
            com.bridano.v2.relay.MessageRelayServerLoginReq msg = new com.bridano.v2.relay.MessageRelayServerLoginReq();
            msg.raceid = kv.key;
            msg.char_id = kv.value;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Reconnect uses the same pair shape, with the key as the race id and the value as
        /// last_frame.
        /// </summary>
        public void doRelayServerReconnect(KeyValuePair kv)
        {
            com.bridano.v2.relay.MessageRelayServerReconnectReq msg = new com.bridano.v2.relay.MessageRelayServerReconnectReq();
            msg.raceid = kv.key;
            msg.last_frame = kv.value;
            sendMessage(msg.id, msg);
        }

        public void doUploadPlayerInput(com.bridano.v2.relay.PlayerInput input)
        {
            com.bridano.v2.relay.MessageRelayServerPlayerInputReq msg = new com.bridano.v2.relay.MessageRelayServerPlayerInputReq();
            msg.input = input;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Damage, status and kill uploads all take the character id from the key. The value is
        /// narrowed with an int cast here and in doUploadPlayerKill, and to the kCharStatus enum in
        /// doUploadPlayerStatus.
        /// </summary>
        public void doUploadPlayerDamage(KeyValuePair kv)
        {
            com.bridano.v2.relay.MessageRelayServerPlayerDamageUploadReq msg = new com.bridano.v2.relay.MessageRelayServerPlayerDamageUploadReq();
            msg.charid = kv.key;
            msg.hurt = (int)kv.value;
            sendMessage(msg.id, msg);
        }

        public void doUploadPlayerStatus(KeyValuePair kv)
        {
            com.bridano.v2.relay.MessageRelayServerPlayerStatusUploadReq msg = new com.bridano.v2.relay.MessageRelayServerPlayerStatusUploadReq();
            msg.charid = kv.key;
            msg.status = (com.bridano.v2.scene.kCharStatus)kv.value;
            sendMessage(msg.id, msg);
        }

        public void doUploadPlayerKill(KeyValuePair kv)
        {
            com.bridano.v2.relay.MessageRelayServerPlayerKillUploadReq msg = new com.bridano.v2.relay.MessageRelayServerPlayerKillUploadReq();
            msg.charid = kv.key;
            msg.kill_count = (int)kv.value;
            sendMessage(msg.id, msg);
        }

        public void doEndGame(com.bridano.v2.copy.CrossRaceEndGameInfo info)
        {
            com.bridano.v2.relay.MessageRelayServerPlayerEndGameReq msg = new com.bridano.v2.relay.MessageRelayServerPlayerEndGameReq();
            msg.info = info;
            sendMessage(msg.id, msg);
        }

        /// <summary>
        /// Sends the same message type that arrives as the custom-data notification. It fills state
        /// from the key and value from the value, cast to int; charid is not set here.
        /// </summary>
        public void doSendCustomData(KeyValuePair kv)
        {
            com.bridano.v2.relay.MessageRelayServerPlayerCustomDataNoti msg = new com.bridano.v2.relay.MessageRelayServerPlayerCustomDataNoti();
            msg.state = kv.key;
            msg.value = (int)kv.value;
            sendMessage(msg.id, msg);
        }
	}
}
