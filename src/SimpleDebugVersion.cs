using System;

/// <summary>
/// Static field, not const, so readers get the current value at run time.
/// </summary>
public class SimpleDebugVersion
{
	// 版本号，每次重新发布调试版 都增一个版本号
	public static int Version = 53;
}
