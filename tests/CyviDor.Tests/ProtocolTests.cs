/*
 * Checks the socket protocol against the running game that the "game" collection shares. A request
 * packed the way the socket sends it carries a header with its total length and message id ahead
 * of its protobuf body. A notification fed into the socket's receive path is decoded and
 * dispatched until it sets the global server time. Decoding by message id gives null for an id
 * with no registered class.
 */
using System;
using com.bridano.v2.item;
using com.bridano.v2.utils;
using Xunit;

namespace CyviDor.Tests
{
    [Collection("game")]
    public class ProtocolTests
    {
        /// <summary>
        /// The fixture is taken only so xUnit starts the shared game first; the constructor keeps
        /// nothing.
        /// </summary>
        public ProtocolTests(GameStart game) { }

        [Fact]
        public void A_request_is_framed_and_encoded_as_ActSocket_sends_it()
        {
            MessageUseItem request = new MessageUseItem { itemID = 3001, uniqueid = "u-1", useall = 1 };
            byte[] packet = ActSocket.PackMessageBody(ActSocket.SerializeProtobuf(request), 4370, 9);

            // The first four bytes hold the whole packet's length, header included, most
            // significant byte first; reversing them lets BitConverter read it on a little-endian
            // host.
            byte[] len = new byte[4];
            Array.Copy(packet, 0, len, 0, 4);
            Array.Reverse(len);
            Assert.Equal(packet.Length, BitConverter.ToInt32(len, 0));
            // Bytes 4 and 5 carry the message id, high byte first: 4370 is 0x11 then 0x12.
            Assert.Equal(4370, (packet[4] << 8) | packet[5]);

            // The body starts after an 18-byte header, so only the protobuf bytes reach the
            // decoder.
            byte[] body = new byte[packet.Length - 18];
            Array.Copy(packet, 18, body, 0, body.Length);
            MessageUseItem decoded = (MessageUseItem)new Message<MessageUseItem>().OnDecode(body);
            Assert.Equal(3001, decoded.itemID);
            Assert.Equal("u-1", decoded.uniqueid);
            Assert.Equal(1, decoded.useall);
        }

        [Fact]
        public void A_notification_from_the_socket_reaches_the_proxy_that_listens_for_it()
        {
            MessageGetTime time = new MessageGetTime { csendtime = 1000, time_stamp = 5000, servertime = 77 };
            byte[] packet = ActSocket.PackMessageBody(ActSocket.SerializeProtobuf(time), 4099, 0);
            // The whole packet is offered as a single receive with nothing consumed yet, so the
            // socket has to split it by its own length field.
            int datalen = packet.Length, datasize = packet.Length, offset = 0;

            ActSocket.GetInstance().onActSocketClientReceiveTCPBytes(ref datalen, ref datasize, ref packet, ref offset);
            KeepConnectionApplicationController keep =
                (KeepConnectionApplicationController)ApplicationControllerCenter.getInstance().keepConnectionApplicationController();
            // A call handles only part of a longer queue, so messages the game left queued can keep this one waiting a few calls.
            for (int i = 0; i < 20 && GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SERVER_TIME) != 77; i++)
                keep.HandleReceivedMessage();

            Assert.Equal(77, GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.SERVER_TIME));
        }

        [Fact]
        public void A_message_id_without_a_registered_class_decodes_to_nothing()
        {
            KeepConnectionApplicationController keep =
                (KeepConnectionApplicationController)ApplicationControllerCenter.getInstance().keepConnectionApplicationController();
            byte[] body = ActSocket.SerializeProtobuf(new MessageGetTime { servertime = 5 });
            Assert.NotNull(keep.DecodeProtoBase(4099, body));
            Assert.Null(keep.DecodeProtoBase(65000, body));
        }
    }
}
