using UnityEngine;

namespace CyviDor{
	/// <summary>
	/// 数据类虚接口
	/// </summary>
public interface IApplicationModel {
	/// <summary>
	/// 初始化
	/// </summary>
	bool doInitialize();
	/// <summary>
	/// 重设数据类
	/// </summary>
	void doResetModel();
	}
}
