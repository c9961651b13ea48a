/*
 * Groups compile-time integer size limits; the server message limit is twice the client limit.
 */
namespace CyviDor
{
    public class commondef
    {
        public const int MAX_FILE_PATH = 260;
        public const int E_MAXLENGTH = 256;
        public const int enmMaxKNetClientMessageSize = 262144;
        public const int enmMaxKNetServerMessageSize = 524288;
        public const int enmIPAddrSize = 128;
    }
}
