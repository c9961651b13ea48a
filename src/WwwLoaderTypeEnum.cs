/// <summary>
/// Values start at 1, so 0 matches no loader type.
/// </summary>
public enum WwwLoaderTypeEnum{
	/// <summary>
	/// 文本
	/// </summary>
	TEXT = 1,
	/// <summary>
	/// 图片
	/// </summary>
	TEXTURE = 2,
	/// <summary>
	/// 声音
	/// </summary>
	AUDIO = 3,
	/// <summary>
	/// 电影
	/// </summary>
	MOVIE = 4,
	/// <summary>
	/// 资源包
	/// </summary>
	ASSET_BUNDLE = 5,
	/// <summary>
	/// 3D
	/// </summary>
	UNITY_3D = 6
};
