using UnityEngine;

namespace CyviDor {
    /// <summary>
    /// 海上摄像机
    /// </summary>
    public class SeaCamrea : HostCameraBase {

    }
}
