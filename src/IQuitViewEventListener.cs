using UnityEngine;

/// <summary>
/// 退出界面回调侦听
/// </summary>
public interface IQuitViewEventListener{
	/// <summary>
	/// Only a string key is passed back.
	/// </summary>
	void onQuitCallback(string key);
}
