// Project class (written from its caller ActSocket): the byte lengths of the fields of a game-server message header.
namespace CyviDor
{
    /// <summary>
    /// The lengths follow the types ActSocket reads and writes for each field: length Int32, message
    /// id UInt16, session id UInt32, operator/return UInt32 and the 4-byte extension.
    /// </summary>
    public enum HEADER
    {
        HEADER_LEN = 4,
        HEADER_MSGID_LEN = 2,
        HEADER_SESSION_ID_LEN = 4,
        HEADER_OPERATOR_RET_LEN = 4,
        HEADER_EXTENSION_LEN = 4,
    }
}
