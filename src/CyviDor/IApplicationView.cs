using UnityEngine;

namespace CyviDor{
	/// <summary>
	/// 界面类接口
	/// </summary>
	public interface IApplicationView {
		/// <summary>
		/// 执行初始化程序
		/// </summary>
		/// <returns><c>true</c>, if initialize was doed, <c>false</c> otherwise.</returns>
		bool doInitialize();
	}
}
