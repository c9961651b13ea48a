namespace CyviDor
{
    /// <summary>
    /// 服务器连接状态
    /// </summary>
    class ConnectStateDefine
    {
        /// <summary>
        /// 未连接
        /// </summary>
        public const int DISCONNECT = 1;
        /// <summary>
        /// 已连接
        /// </summary>
        public const int CONNECTED = 2;
        /// <summary>
        /// 连接中
        /// </summary>
        public const int CONNECTING = 3;
        /// <summary>
        /// 断开连接中
        /// </summary>
        public const int DISCONNECTING = 4;
        /// <summary>
        /// 连接失败
        /// </summary>
        public const int FAILED = 5;
    }
}
