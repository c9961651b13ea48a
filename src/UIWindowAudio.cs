/*
 * Holds a window's audio ids: audioId_bgm numeric, open and close as strings.
 */
using UnityEngine;

public class UIWindowAudio : MonoBehaviour
{
    public int audioId_bgm;

    public string audioId_open = string.Empty;

    public string audioId_close = string.Empty;
}
