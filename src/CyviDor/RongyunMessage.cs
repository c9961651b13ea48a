using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// Rongyun message.
    /// </summary>
    public class RongyunMessage
    {
        //message type
        public int nType;

        //target id,friend or discussion id
        public int nTarget;

        //sender id
        public int nSender;

        //the content of message
        public string content;

        //duration of voice message
        public int nDuration;     

    }
}
