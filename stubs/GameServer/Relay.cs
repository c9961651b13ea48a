// Part of the game server stand-in: the relay server of the relay fights (not rebuilt), on UDP at 127.0.0.1 and
// Server.RelayPort, in the framing of the UdpDLL stand-in (a kind byte: Connect with the player's id, answered with a
// Connect; Disconnect; Data with one packet in ActSocket's framing). It does the relay's plain part for a fight, with
// the com.bridano.v2.relay messages and no game rules: a login (20481) is answered (20529) and starts the race of its
// race id, or joins it when it runs; from then on the players' inputs (20483) go back to the race's players as frames
// (20531), PhysicalFps / NetFps frames at each tick of NetFps a second; uploads (20484-20486, 20488) are accepted; a
// player's custom data (20489) goes to the race's other players; the end (20487) is kept (Relay.Ends), answered with
// the end-game disconnect notice (20533) and stops the race's frames; a reconnect (20482) is answered (20530) with the
// frames after the last one the player holds (20532). The computer-run players are the clients' own: they log in to nothing.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using com.bridano.v2.copy;
using com.bridano.v2.relay;
using CyviDor;
using ProtoBuf;

namespace GameServer
{
    public static class Relay
    {
        /// <summary>The frames a second the relay numbers (the client's sync step is 33 ms).</summary>
        public const int PhysicalFps = 30;

        /// <summary>The ticks a second at which the relay sends the frames.</summary>
        public const int NetFps = 15;

        private sealed class Race
        {
            public int id;
            public readonly List<EndPoint> players = new List<EndPoint>();
            public int frame;
            public List<PlayerInput> inputs = new List<PlayerInput>();
            /// <summary>The frames sent that held inputs, and the last frame, for a reconnect.</summary>
            public readonly List<FrameData> sent = new List<FrameData>();
            public bool ended;
        }

        private static Socket s_socket;
        private static readonly Dictionary<EndPoint, int> s_peers = new Dictionary<EndPoint, int>();
        private static readonly Dictionary<EndPoint, Race> s_raceOf = new Dictionary<EndPoint, Race>();
        private static readonly Dictionary<int, Race> s_races = new Dictionary<int, Race>();
        private static readonly List<CrossRaceEndGameInfo> s_ends = new List<CrossRaceEndGameInfo>();

        public static void Start(int port)
        {
            s_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            s_socket.Bind(new IPEndPoint(IPAddress.Parse(Server.Host), port));
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Name = "GameServer relay";
            thread.Start();
        }

        /// <summary>The ends of the fights the players sent, oldest first.</summary>
        public static List<CrossRaceEndGameInfo> Ends()
        {
            lock (s_ends)
            {
                return new List<CrossRaceEndGameInfo>(s_ends);
            }
        }

        private static void Run()
        {
            byte[] datagram = new byte[65536];
            int tickMS = 1000 / NetFps;
            DateTime nextTick = DateTime.Now.AddMilliseconds(tickMS);
            while (true)
            {
                try
                {
                    int wait = Math.Max(0, (int)(nextTick - DateTime.Now).TotalMilliseconds);
                    if (s_socket.Poll(wait * 1000, SelectMode.SelectRead))
                    {
                        EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        int length = s_socket.ReceiveFrom(datagram, ref from);
                        Receive(from, datagram, length);
                    }
                    if (DateTime.Now >= nextTick)
                    {
                        nextTick = nextTick.AddMilliseconds(tickMS);
                        foreach (Race race in s_races.Values)
                        {
                            Tick(race);
                        }
                    }
                }
                catch (SocketException)
                {
                    // A player gone from its port (the system's answer to a datagram sent there): it sends nothing more.
                }
                catch (Exception e)
                {
                    Server.Log("relay: " + e);
                }
            }
        }

        private static void Receive(EndPoint from, byte[] datagram, int length)
        {
            if (length == 0)
            {
                return;
            }
            if (length >= 5 && datagram[0] == UdpDLL.KIND_CONNECT)
            {
                s_peers[from] = BitConverter.ToInt32(datagram, 1);
                s_socket.SendTo(new byte[] { UdpDLL.KIND_CONNECT }, from);
            }
            else if (datagram[0] == UdpDLL.KIND_DISCONNECT)
            {
                Race race;
                if (s_raceOf.TryGetValue(from, out race))
                {
                    race.players.Remove(from);
                    s_raceOf.Remove(from);
                    // A race all of whose players left ends.
                    race.ended |= race.players.Count == 0;
                }
                s_peers.Remove(from);
            }
            else if (datagram[0] == UdpDLL.KIND_DATA && s_peers.ContainsKey(from) && length > TcpSide.HeaderLength)
            {
                ushort msgid = (ushort)((datagram[5] << 8) | datagram[6]);
                int session = TcpSide.ReadInt(datagram, 1 + (int)HEADER.HEADER_LEN + (int)HEADER.HEADER_MSGID_LEN);
                byte[] body = new byte[length - 1 - TcpSide.HeaderLength];
                Array.Copy(datagram, 1 + TcpSide.HeaderLength, body, 0, body.Length);
                Answer(from, msgid, session, body);
            }
        }

        private static void Answer(EndPoint from, ushort msgid, int session, byte[] body)
        {
            Race race;
            s_raceOf.TryGetValue(from, out race);
            switch (msgid)
            {
                case (ushort)kRelay.kMessageRelayServer_LoginRequest_C:
                {
                    MessageRelayServerLoginReq request = ActSocket.DeserializeProtobuf<MessageRelayServerLoginReq>(body);
                    Race joined;
                    bool racing = s_races.TryGetValue(request.raceid, out joined) && !joined.ended;
                    if (!racing)
                    {
                        joined = new Race { id = request.raceid };
                        s_races[request.raceid] = joined;
                        Server.Log(string.Format("relay: race {0} started by {1}", request.raceid, request.char_id));
                    }
                    Join(from, joined);
                    MessageRelayServerLoginResponse response = new MessageRelayServerLoginResponse();
                    response.result = racing ? kRelayServerResultCode.kRelayServerResultCode_Login_Racing : kRelayServerResultCode.kRelayServerResultCode_Login_OK;
                    Send(from, response, MessageRelayServerLoginResponse.msgIdentifity, session);
                    break;
                }
                case (ushort)kRelay.kMessageRelayServer_ReconnectRequest_C:
                {
                    MessageRelayServerReconnectReq request = ActSocket.DeserializeProtobuf<MessageRelayServerReconnectReq>(body);
                    Race rejoined;
                    MessageRelayServerReconnectResponse response = new MessageRelayServerReconnectResponse();
                    if (s_races.TryGetValue(request.raceid, out rejoined) && !rejoined.ended)
                    {
                        Join(from, rejoined);
                        response.result = kRelayServerResultCode.kRelayServerResultCode_Reconnect_OK;
                        Send(from, response, MessageRelayServerReconnectResponse.msgIdentifity, session);
                        MessageRelayServerReconnectPlayerInputNoti missed = new MessageRelayServerReconnectPlayerInputNoti();
                        missed.frames.AddRange(rejoined.sent.FindAll(f => f.frame > request.last_frame));
                        Send(from, missed, MessageRelayServerReconnectPlayerInputNoti.msgIdentifity, 0);
                    }
                    else
                    {
                        response.result = kRelayServerResultCode.kRelayServerResultCode_Reconnect_InvalidRaceID;
                        Send(from, response, MessageRelayServerReconnectResponse.msgIdentifity, session);
                    }
                    break;
                }
                case (ushort)kRelay.kMessageRelayServer_PlayerInputRequest_C:
                {
                    if (race != null)
                    {
                        race.inputs.Add(ActSocket.DeserializeProtobuf<MessageRelayServerPlayerInputReq>(body).input);
                    }
                    break;
                }
                case (ushort)kRelay.kMessageRelayServer_PlayerCustomDataNoti_CS:
                {
                    MessageRelayServerPlayerCustomDataNoti data = ActSocket.DeserializeProtobuf<MessageRelayServerPlayerCustomDataNoti>(body);
                    data.charid = s_peers[from];
                    foreach (EndPoint player in race != null ? race.players : new List<EndPoint>())
                    {
                        if (!player.Equals(from))
                        {
                            Send(player, data, MessageRelayServerPlayerCustomDataNoti.msgIdentifity, 0);
                        }
                    }
                    break;
                }
                case (ushort)kRelay.kMessageRelayServer_PlayerEndGameRequest_C:
                {
                    CrossRaceEndGameInfo info = ActSocket.DeserializeProtobuf<MessageRelayServerPlayerEndGameReq>(body).info;
                    lock (s_ends)
                    {
                        s_ends.Add(info);
                    }
                    if (race != null && !race.ended)
                    {
                        race.ended = true;
                        Server.Log(string.Format("relay: race {0} ended at frame {1}", race.id, race.frame));
                        MessageRelayServerDisconnectNotiy notice = new MessageRelayServerDisconnectNotiy();
                        notice.result = kRelayServerResultCode.kRelayServerResultCode_Disconnect_EndGame;
                        foreach (EndPoint player in race.players)
                        {
                            Send(player, notice, (int)kRelay.kMessageRelayServer_DisconnectNoti_S, 0);
                        }
                    }
                    break;
                }
                case (ushort)kRelay.kMessageRelayServer_PlayerDamageUploadRequest_C:
                case (ushort)kRelay.kMessageRelayServer_PlayerStatusUploadRequest_C:
                case (ushort)kRelay.kMessageRelayServer_PlayerKillUploadRequest_C:
                case (ushort)kRelay.kMessageRelayServer_PlayerBeDamageUploadRequest_C:
                    break;
                default:
                    Server.Log(string.Format("relay: message {0} ({1} bytes) not handled", msgid, body.Length));
                    break;
            }
        }

        private static void Join(EndPoint player, Race race)
        {
            Race before;
            if (s_raceOf.TryGetValue(player, out before))
            {
                before.players.Remove(player);
            }
            s_raceOf[player] = race;
            race.players.Add(player);
        }

        /// <summary>The frames of one tick: the inputs received since the last tick in the first, the last to be played up to.</summary>
        private static void Tick(Race race)
        {
            if (race.ended || race.players.Count == 0)
            {
                return;
            }
            MessageRelayServerPlayerInputNoti noti = new MessageRelayServerPlayerInputNoti();
            for (int i = 0; i < PhysicalFps / NetFps; i++)
            {
                FrameData frame = new FrameData();
                frame.frame = ++race.frame;
                if (i == 0)
                {
                    frame.inputs.AddRange(race.inputs);
                    race.inputs = new List<PlayerInput>();
                }
                noti.frames.Add(frame);
            }
            FrameData last = noti.frames[noti.frames.Count - 1];
            race.sent.RemoveAll(f => f.inputs.Count == 0);
            race.sent.AddRange(noti.frames.FindAll(f => f.inputs.Count > 0 || f == last));
            foreach (EndPoint player in race.players)
            {
                Send(player, noti, MessageRelayServerPlayerInputNoti.msgIdentifity, 0);
            }
        }

        private static void Send(EndPoint player, IExtensible message, int msgid, int session)
        {
            byte[] packet = TcpSide.Pack(message, msgid, session);
            byte[] datagram = new byte[packet.Length + 1];
            datagram[0] = UdpDLL.KIND_DATA;
            packet.CopyTo(datagram, 1);
            s_socket.SendTo(datagram, player);
        }
    }
}
