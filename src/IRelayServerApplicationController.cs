using System.Collections.Generic;

using com.bridano.v2.relay;
using com.bridano.v2.scene;

/// <summary>
/// Controller for the real-time relay connection, login, reconnect, frame sync and upload of
/// results.
/// </summary>
public interface IRelayServerApplicationController: IApplicationController
{
    /// <summary>
    /// 打开联网客户端连接
    /// </summary>
    void startConnection(string ip, int port, int phyFPS, int netFPS);

    /// <summary>
    /// 关闭联网客户端连接
    /// </summary>
    void closeConnection();

    /// <summary>
    /// With needCacheLogin true, the login is cached for the new connection.
    /// </summary>
    void restartConnection(bool needCacheLogin = false);

    /// <summary>
    /// canRetry tells whether a reconnect should be attempted.
    /// </summary>
    void onDisconnectConnection(bool canRetry);


    /// <summary>
    /// 向服务器Ping，获取回调后的延时值 (500即500ms)
    /// </summary>
    int ping();

    /// <summary>
    /// 尝试登录联网服务器(断线重连专用)
    /// </summary>
    void tryLoginRelayServer();

    /// <summary>
    /// 联网服务器登录结果
    /// </summary>
    void onRelayServerLogin(kRelayServerResultCode result);

    /// <summary>
    /// 联网服务器重连结果
    /// </summary>
    void onRelayServerReconnect(kRelayServerResultCode result);

    /// <summary>
    /// 当前是否为联网连接状态 (Relay Server Port Connection)
    /// </summary>
    bool isRelayServerConnected();

    /// <summary>
    /// 当前是否为断线连接状态 (Relay && Socket Server Port Connect Later)
    /// </summary>
    bool isRelayServerDisconnectLater();

    /// <summary>
    /// 当前是否已成功登录了联网服务器
    /// </summary>
    bool isRelayServerLogin();

    /// <summary>
    /// 尝试重连联网服务器
    /// </summary>
    void tryReconnectRelayServer();



    /// <summary>
    /// 当前是否为联网同步状态
    /// </summary>
    bool isSyncAvailable();

    /// <summary>
    /// 运行同步
    /// </summary>
    void turnOnSync();

    /// <summary>
    /// 禁止同步
    /// </summary>
    void turnOffSync();




    /// <summary>
    /// 接收到联网服务器协议后，尝试分发
    /// </summary>
    bool tryProcessProtoInfo(ref ServerProtoInfo info);

    /// <summary>
    /// 接收到服务器端返回的帧数据
    /// </summary>
    void onReceiveFrames(List<FrameData> frames);

    /// <summary>
    /// 接收到服务器端返回的自定义数据
    /// </summary>
    void onReceiveCustomData(int charid, int state, int value);


    /// <summary>
    /// 向服务器端发送玩家输入信息
    /// </summary>
    void syncPlayerInput(RelayServerAppDefine.PlayerInputType inputType, int userKeycode);


    /// <summary>
    /// 向服务器端发送玩家造成的伤害值
    /// </summary>
    void uploadPlayerDamageInfo(int charid, int damage);
    /// <summary>
    /// Status and kill uploads use the same charid as uploadPlayerDamageInfo.
    /// </summary>
    void uploadPlayerStatusInfo(int charid, kCharStatus status);
    void uploadPlayerKillInfo(int charid, int killCount);
}
