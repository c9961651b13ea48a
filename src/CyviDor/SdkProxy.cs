/*
 * Asks the server to sign an Alipay source string and relays the reply. GetAliPaySign sends the
 * string, and when a MessageSdkAliPayNotiy arrives, its md5sign is published as SDK_ALIPAY_NOTY.
 */
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// 第三方SDK管理代理，用于处理所有第三方相关请求.
    /// </summary>
    class SdkProxy : BaseKeepConnectionProxy
    {
        /// <summary>
        /// 构造函数.
        /// </summary>
        public SdkProxy(): base(ProxyNameDefine.SDK_PROXY)
        {
            
        }

        /// <summary>
        /// 返回本Proxy想要处理的协议号 
        /// <returns>协议号</returns>
        protected override List<int> interestProtocolResponseIDs()
        {
            List<int> protocalIDs = new List<int>();
            protocalIDs.Add(com.bridano.v2.ftsdk.MessageSdkAliPayNotiy.msgIdentifity);
            return protocalIDs;
        }

        /// <summary>
        /// Process response according to different response protocol.
        /// </summary>
        /// <param name="response">Response object</param>
        protected override void processReceiveProtocolResponse(IDomainMessageProtocolResponse response, IDomainMessageProtocolRequest request)
        {
            //根据请求协议号进行处理
            int protocolID = response.getMessageID();
            // The switch compiles only because msgIdentifity is a compile-time constant; any other
            // id falls to the empty default.
            switch (protocolID)
            {
                case com.bridano.v2.ftsdk.MessageSdkAliPayNotiy.msgIdentifity:
                    com.bridano.v2.ftsdk.MessageSdkAliPayNotiy alipaymsg = response.getResponseBody() as com.bridano.v2.ftsdk.MessageSdkAliPayNotiy;
                    // Only md5sign is forwarded; the rest of the message body is not passed on.
                    SendNotification(ApplicationNotificationCenter.SDK_ALIPAY_NOTY, alipaymsg.md5sign);
                    break;
                default:

                    break;
            }
        }


        public void GetAliPaySign(string signSrc)
        {
            com.bridano.v2.ftsdk.MessageSdkAliPayRequest msg = new com.bridano.v2.ftsdk.MessageSdkAliPayRequest();
            msg.signSrc = signSrc;
            sendMessage(msg.id, msg);
        }
        
    }
}
