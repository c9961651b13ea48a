using UnityEngine;

public class UITweenDefines
{
	// 回收的时机
	public enum RecycleType
	{
		/// <summary>
		/// Auto recycles on complete and on kill; Kill recycles only on kill; Dont is never
		/// recycled by the wrapper itself.
		/// </summary>
		Auto,		// 默认不kill直接回收
		Kill,		// 仅仅在kill时回收
		Dont		// 永不回收
	}
}
