// Project class (written from its callers): names of the voice-chat notifications TraditionalProxy sends; no other class declares them.
namespace CyviDor
{
    /// <summary>
    /// Each constant's value is the same text as its name, so a notification name that arrives as a
    /// string can be compared directly with these fields. Being const, the strings are compiled
    /// into the calling code, so changing a value needs those callers rebuilt.
    /// </summary>
    public class CommonGameNotes
    {
        public const string RONG_ADDTO_TEAM_FAILED = "RONG_ADDTO_TEAM_FAILED";
        public const string RONG_ADDTO_TEAM_SUCCESS = "RONG_ADDTO_TEAM_SUCCESS";
        public const string RONG_CONNECTED_FAILED = "RONG_CONNECTED_FAILED";
        public const string RONG_CONNECTED_SUCCESS = "RONG_CONNECTED_SUCCESS";
        public const string RONG_CREATE_TEAM_FAILED = "RONG_CREATE_TEAM_FAILED";
        public const string RONG_CREATE_TEAM_SUCCESS = "RONG_CREATE_TEAM_SUCCESS";
        public const string RONG_JOIN_CHATROOM_FAILED = "RONG_JOIN_CHATROOM_FAILED";
        public const string RONG_JOIN_CHATROOM_SUCCESS = "RONG_JOIN_CHATROOM_SUCCESS";
        public const string RONG_PLAY_VOICE_END = "RONG_PLAY_VOICE_END";
        public const string RONG_QUIT_TEAM_FAILED = "RONG_QUIT_TEAM_FAILED";
        public const string RONG_QUIT_TEAM_SUCCESS = "RONG_QUIT_TEAM_SUCCESS";
        /// <summary>
        /// The receive and play-end names have no success and failure pair, unlike the other
        /// actions here.
        /// </summary>
        public const string RONG_RECEIVE_TEXT = "RONG_RECEIVE_TEXT";
        public const string RONG_RECEIVE_VOICE = "RONG_RECEIVE_VOICE";
        public const string RONG_SEND_FAILED = "RONG_SEND_FAILED";
        public const string RONG_SEND_SUCCESS = "RONG_SEND_SUCCESS";
    }
}
