using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace CyviDor
{
    /// <summary>
    /// Rongyun android helper.
    /// </summary>
    public class RongyunAndroidHelper : RongyunHelperBase
    {
        /// <summary>
        /// Cached activity reference, created lazily by _jo.
        /// </summary>
        AndroidJavaObject _mJo;
        
        /// <summary>
        /// Connect to rongyun server with token.
        /// </summary>
        /// <param name="token">Token.</param>
        public override void ConnectRongyun(string token)
        {
            // The base class handles the connection first, then the Java side connects with the
            // same token.
            base.ConnectRongyun(token);
            _jo.Call("ConnectRongyun", token);
        }
        
        private AndroidJavaObject _jo
        {
            get
            {
                if (this._mJo == null)
                {
                    //The address reference com.unity3d.player.UnityPlayer
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    //Access to UnityPlayer object currentActivity variable, the variable holds the AndroidActivity on the active, it can be called through Java
                    _mJo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }
                return _mJo;
            }
        }

        /// <summary>
        /// Sends the text message.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="target">Target.</param>
        /// <param name="strMsg">String message.</param>
        public override void SendTextMessage(int type, int target, string strMsg)
        {
            // The numeric target is prefixed with GetRongYunIdPrefix(); for example, target 42
            // with prefix P becomes "P42".
            _jo.Call("SendTextMessage", type, string.Format("{0}{1}",RongyunHelperBase.GetRongYunIdPrefix(),target), strMsg);
        }

        /// <summary>
        /// Sends the voice message.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="target">Target.</param>
        /// <param name="url">URL.</param>
        /// <param name="duration">Duration.</param>
        public override void SendVoiceMessage(int type, int target, string url, int duration)
        {
            _jo.Call("SendVoiceMessage", type, string.Format("{0}{1}", RongyunHelperBase.GetRongYunIdPrefix(), target), url, duration);
        }

        /// <summary>
        /// Joins the chat room.
        /// </summary>
        public override void JoinChatRoom(int serverId, int defMessageCount = 0)
        {
            // The chat room id is the prefix plus the server id, so each server has its own room.
            _jo.Call("JoinChatRoom", string.Format("{0}{1}", RongyunHelperBase.GetRongYunIdPrefix(), serverId), defMessageCount);
        }

        /// <summary>
        /// Creates the discussion.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="members">Members.</param>
        protected override void CreateDiscussion(string name, string members)
        {
            _jo.Call("CreateDiscussion", name, members);
        }

        /// <summary>
        /// Add the specified discussionId and members.
        /// </summary>
        /// <param name="discussionId">Discussion identifier.</param>
        /// <param name="members">Members.</param>
        protected override void Add2Discussion(string discussionId, string members)
        {
            _jo.Call("Add2Discussion", discussionId, members);
        }

        /// <summary>
        /// Removes the team player.
        /// </summary>
        /// <param name="discussionId">Discussion identifier.</param>
        /// <param name="player">Player.</param>
        public override void RemoveTeamPlayer(string discussionId, int player)
        {
            // Only the player id gets the prefix; the discussion id is passed as given.
            _jo.Call("RemoveTeamPlayer", discussionId, string.Format("{0}{1}", RongyunHelperBase.GetRongYunIdPrefix(), player));
        }

        /// <summary>
        /// Quits the team channel.
        /// </summary>
        /// <param name="discussionId">Discussion identifier.</param>
        public override void QuitTeamChannel(string discussionId)
        {
            // Java's QuitDiscussion is the method behind QuitTeamChannel.
            _jo.Call("QuitDiscussion", discussionId);
        }

        /// <summary>
        /// Sets the media dir.
        /// </summary>
        /// <param name="dir">Dir.</param>
        public override void SetMediaDir(string dir)
        {
            _jo.Call("SetMediaDir", dir);
        }

        /// <summary>
        /// Starts the record.
        /// </summary>
        public override void StartRecord()
        {
            _jo.Call("StartRecord");
            // Resetting the runtime type to 0 marks this as a one-off recording, not a streamed
            // one.
            m_bRecording = true;
            m_nRunTimeType = 0;
        }

        /// <summary>
        /// Starts the runtime voice.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="target">Target.</param>
        public override void StartRuntimeVoice(int type, string target)
        {
            _jo.Call("StartRecord");
            // Recording starts before the base sets the runtime type and target, and the coroutine
            // then reads those every 2 seconds.
            base.StartRuntimeVoice(type, target);
            TimerMono.instance.StartCoroutine(SendVoice());
        }

        /// <summary>
        /// Ends the record.
        /// </summary>
        /// <returns>The record.</returns>
        public override int EndRecord()
        {
            _jo.Call("EndRecord");
            // The file and length are read only after EndRecord, once the recording is finished.
            m_voiceFile = _jo.Call<string>("GetRecordFile");
            m_nVoiceLength = _jo.Call<int>("GetRecordLength");
            m_bRecording = false;
            return m_nVoiceLength;
        }

        /// <summary>
        /// End the and send voice.
        /// </summary>
        /// <returns>The and send voice.</returns>
        /// <param name="type">Type.</param>
        /// <param name="target">Target.</param>
        /// <param name="url">URL.</param>
        public override int EndAndSendVoice(int type, int target, out string url)
        {
            url = string.Empty;
            EndRecord();
            // A zero-length recording is not sent, and url stays empty.
            if (m_nVoiceLength > 0)
            {
                SendVoiceMessage(type, target, m_voiceFile, m_nVoiceLength);
                url = m_voiceFile;
            }
            return m_nVoiceLength;
        }

        /// <summary>
        /// End the runtime voice.
        /// </summary>
        public override void EndRuntimeVoice()
        {
            // Only acts while runtime voice is active, that is, while the type is non-zero.
            if (m_nRunTimeType != 0)
            {
                _jo.Call("EndRecord");
                m_voiceFile = _jo.Call<string>("GetRecordFile");
                m_nVoiceLength = _jo.Call<int>("GetRecordLength");
                if (m_nVoiceLength > 0)
                {
                    // m_sRuntimeTarget is sent as given, without the prefix that SendVoiceMessage
                    // adds.
                    _jo.Call("SendVoiceMessage", m_nRunTimeType, m_sRuntimeTarget, m_voiceFile, m_nVoiceLength);
                }
                base.EndRuntimeVoice();
            }
        }

        /// <summary>
        /// Plays the voice.
        /// </summary>
        /// <param name="soundFile">Sound file.</param>
        public override void PlayVoice(string soundFile)
        {
            Debug.Log("PlayVoice " + soundFile);
            // Paths of 5 characters or fewer are ignored.
            if (soundFile.Length > 5)
            {
                _jo.Call("PlayVoice", soundFile);
            }
        }

        /// <summary>
        /// Sends voice in 2-second chunks: it ends the recording, sends it if it is non-empty,
        /// starts recording again, and reschedules itself while the runtime type is non-zero.
        /// </summary>
        private IEnumerator SendVoice()
        {
            //prepare to send voice
            yield return new WaitForSeconds(2.0f);
            if (m_nRunTimeType == 0)
            {
                yield break;
            }
            _jo.Call("EndRecord");
            m_voiceFile = _jo.Call<string>("GetRecordFile");
            Debug.Log(m_voiceFile);
            m_nVoiceLength = _jo.Call<int>("GetRecordLength");
            if (m_nVoiceLength > 0)
            {
                _jo.Call("SendVoiceMessage", m_nRunTimeType, m_sRuntimeTarget, m_voiceFile, m_nVoiceLength);
            }
            // Recording restarts for the next chunk.
            _jo.Call("StartRecord");
            // Once the type is 0 the loop stops rescheduling, and EndRuntimeVoice has sent the
            // last chunk by then.
            if (m_nRunTimeType != 0)
            {
                TimerMono.instance.StartCoroutine(SendVoice());
            }
        }
    }
}
