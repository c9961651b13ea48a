/*
 * Plays and stops one sound by id for a scene object, either through the UI sound channel or as an
 * environment sound. Enabling the object plays the sound when playOnShown is set, and disabling it
 * calls stop in every case. For environment sounds, the location type decides what position data
 * is sent with the sound: none, a snapshot of the position, or a SoundLocation built on the
 * transform.
 */
using UnityEngine;
using CyviDor;
using System;

namespace CyviDor
{
    public class SoundObject : MonoBehaviour 
    {
        public bool uiAudio = false;
        public bool playOnShown = false;
        public string audioId_self = string.Empty;
        public AudioPlayer.StartMode audioStartMode = AudioPlayer.StartMode.Immediate;
        public AudioPlayer.StopMode audioStopMode = AudioPlayer.StopMode.FadeOut;
        public bool audioLoop = false;
        public SoundTrack.PlayStyle audioPlayStyle = SoundTrack.PlayStyle.Common;
        public SoundLocation.Type audioLocType = SoundLocation.Type.None;
        /// <summary>
        /// Created the first time it is needed and reused by every later play from this object.
        /// </summary>
        protected SoundLocation m_soundLoc = null;
        private void OnEnable()
        {
            if (playOnShown)
                playAudio();
        }
        private void OnDisable()
        {
            stopAudio();
        }
        public void playAudio()
        {
            // An empty id makes play do nothing, and stop as well.
            if(string.IsNullOrEmpty(audioId_self))
            {
                return;
            }
            if(uiAudio)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(audioId_self, audioLoop);
                return;
            }
            if(audioLocType == SoundLocation.Type.None)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(audioId_self, string.Empty,audioLocType,null, audioPlayStyle, 0, 0, audioLoop ? 0 : 1, 1, 1,audioStartMode);
            }
            else if(audioLocType == SoundLocation.Type.Vector)
            {
                // Sends the position as it is now; Vector3 is a value type, so a copy is passed.
                ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(audioId_self, string.Empty, audioLocType, this.transform.position, audioPlayStyle, 0, 0, audioLoop ? 0 : 1, 1, 1,audioStartMode);
            }
            else
            {
                if (m_soundLoc == null)
                {
                    m_soundLoc = new SoundLocation(this.transform);
                }
                ApplicationControllerCenter.getInstance().audioApplicationController().playEnvironmentSound(audioId_self, string.Empty, audioLocType, m_soundLoc, audioPlayStyle, 0, 0, audioLoop ? 0 : 1, 1, 1,audioStartMode);
            }
        }
        public void stopAudio()
        {
            if (string.IsNullOrEmpty(audioId_self))
            {
                return;
            }
            if (uiAudio)
            {
                ApplicationControllerCenter.getInstance().audioApplicationController().stopUISound(audioId_self);
                return;
            }
            // Stopping does not depend on the location type; only the id and audioStopMode are
            // passed.
            ApplicationControllerCenter.getInstance().audioApplicationController().stopEnvironmentSound(audioId_self, string.Empty, audioStopMode);
        }
    }
}
