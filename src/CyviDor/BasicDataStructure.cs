/*
 * Plain data types and delegates for the networking and gameplay code. Two message envelopes pair
 * a protobuf IExtensible body with message and session ids, and enums track socket and connection
 * state.
 */
using UnityEngine;
using ProtoBuf;
using System;
using System.Net.Sockets;
using LitJson;
using ICSharpCode.SharpZipLib.Zip;

namespace CyviDor
{
    /// <summary>
    /// Holds two x and two y bounds, and nothing here orders them, so x1 may exceed x2.
    /// </summary>
    public struct RectFloat
    {
        public float x1;
        public float x2;
        public float y1;
        public float y2;
    }

    internal struct OneCharInfo
    {
        public int charid;
        public int level;
        public int race;
        public string rolename;
        public int disable;
        public int lastlogouttime;
    }

    internal enum enmSocketState
    {
        /// <summary>
        /// As the first member with no explicit value, None is 0, so a new enmSocketState field
        /// starts in this state.
        /// </summary>
        enmSocketState_None,
        enmSocketState_Connecting,
        enmSocketState_Connected,
        enmSocketState_DisConnected,
        enmSocketState_Reconnecting,
        enmSocketState_ConnectFailed
    }

    internal enum enmConnStatus
    {
        enmConnStatus_None = 0,
        enmConnsTatus_Login = 1,
    }

    public struct ProtoInfo
    {
        public IExtensible m_proto;
        /// <summary>
        /// This id is an unsigned 16-bit value, so ids above 65535 do not fit here, unlike the int
        /// msgid of ServerProtoInfo.
        /// </summary>
        public UInt16 m_msgid;
        public int m_sessionid;
    }

    public struct ServerProtoInfo
    {
        public IExtensible body;
        public int msgid;
        public int sessionid;
        public string slog;              // log信息
        public UInt64 recvd_time;        // 协议接受时间
    }

    public delegate void OnMessage(IExtensible msg);

    public delegate void MoveEndDelegate(bool bSuccess, Vector3 position);
}
