/*
 * Draws a one-line debug overlay once the game has started, showing frame time and fps, socket
 * state, server delay figures, the battle level and the device levels. The text is rebuilt only on
 * every fifth frame, and the cached string is drawn on every OnGUI call in between.
 */
using UnityEngine;

namespace CyviDor
{
    public class TimerDetails : MonoBehaviour
    {
        public TimerMono timerMono;
        string debugTxt = string.Empty;
        Rect debugRect = new Rect();
        Rect layRc = new Rect(300, 50, 80, 50);
        Rect lineBtnRc = new Rect(400, 50, 100, 50);

        private int nParticleCount;

        string sOutLine = "outline";
        public static float m_fOutLine = -1f;



        GUIStyle debugStyle = new GUIStyle();
        bool socketThreadAliveNow;
        int socketConnectedProperty = -1;

        void OnGUI()
        {
            if (GameCommonInfo.bGameStarted == true)
            {
                // Rebuilding only on every fifth frame keeps the socket queries and string
                // formatting off most frames.
                if (UnityEngine.Time.frameCount % 5 == 0)
                {
                    int rw = UnityEngine.Screen.width;
                    int rh = UnityEngine.Screen.height;
                    // Sizes scale with screen height: at 1080 pixels the label box is 21 pixels
                    // tall and the font size is 36.
                    debugRect = new UnityEngine.Rect(0, 0, rw, rh * 2 / 100);
                    debugStyle.alignment = UnityEngine.TextAnchor.UpperLeft;
                    debugStyle.fontSize = rh * 2 / 60;
                    debugStyle.normal.textColor = new UnityEngine.Color(1, 1, 1, 1);

                    // Uses the TimerMono's delta when one is assigned and Unity's otherwise; a
                    // 0.02 s delta shows as 20.0 ms and 50 fps.
                    float tmpDetalTime = (timerMono != null ? timerMono.deltaTime : UnityEngine.Time.deltaTime) * 1000;
                    float fps = 1 / (timerMono != null ? timerMono.deltaTime : UnityEngine.Time.deltaTime);
                    socketThreadAliveNow = ActSocket.GetInstance().isSocketThreadAlive();
                    socketConnectedProperty = ActSocket.GetInstance().getSocketConnectedProperty();
                    // A negative connection property is shown as empty, 1 as connected and any
                    // other value as disconnected; the main delay is multiplied by 0.001 and shown
                    // with two decimals, next to its time minus the current unscaled time.
                    debugTxt = string.Format("{0:0.0} ms ({1:0.} fps){2}" +
                     "[{3}][{4}][{5}][{6}({7})]  显示等级{8}  LEVEL:{9}/{10}/{11}",
                         tmpDetalTime, fps, (ResourcePath.SIMULATE_MOBILE ? "(Mobile)" : string.Empty),
                         ActSocket.GetInstance().isSocketAlive() ? "SocketOn在线" : "SocketOff离线",
                         socketThreadAliveNow ? "ThreadOn在线" : "ThreadOff离线",
                         socketConnectedProperty < 0 ? "ConnNu空" : socketConnectedProperty == 1 ? "ConnT连接" : "SoConnF断开",
                         (ServerTimeInfo.MainDelay * 0.001f).ToString("f2"),
                         (ServerTimeInfo.MainDelayTime - UnityEngine.Time.unscaledTime).ToString("f2"),
                         TimerMono.BattleLevel
                         , GameCommonInfo.nMachineLevel, GameCommonInfo.nMemoryLevel, GameCommonInfo.nGraphicLevel
                     );

                    // Logs an error when DebugInfo.DEBUG is set and nParticleCount exceeds 400.
                    if (nParticleCount > 400 && DebugInfo.DEBUG)
                    {
                        UnityEngine.Debug.LogError(string.Format("粒子数严重超限: {0}", nParticleCount));
                    }
                }

                UnityEngine.GUI.Label(debugRect, debugTxt, debugStyle);
            }
        }
    }
}
