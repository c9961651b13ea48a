using UnityEngine;

namespace CyviDor{
	/// <summary>
	/// 系统控制类接口
	/// </summary>
  public interface IApplicationController
  {
	  /// <summary>
	  /// 初始化
	  /// </summary>
	  /// <returns><c>true</c>, if initialize was doed, <c>false</c> otherwise.</returns>
      bool doInitialize();
	  /// <summary>
	  /// 重置
	  /// </summary>
      void doResetController();
  }
}
