/*
 * Plain data records for patrol areas, rectangles, skill choice rates, weapon effects,
 * counterattack settings and attack scopes, plus a progress callback type. Every struct uses
 * sequential layout with ANSI strings, so its field order is its binary layout when marshaled to
 * and from native memory.
 */
using System.Runtime.InteropServices;

namespace CyviDor
{
    /// <summary>
    /// Key and value sit as two consecutive 32-bit ints, eight bytes in all.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
    public struct KeyValue
    {
        public int nKey;
        public int nValue;
    }

	/// <summary>
	/// 左右巡逻范围
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
	public struct LeftRightPatrolArea
	{
		public int x1;
		public int x2;
	}

	/// <summary>
	/// 随机游走范围
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
	public struct RandomPatrolArea
	{
		/// <summary>
		/// Field order here is x1, x2, y1, y2, unlike RectangleArea's x1, y1, x2, y2, so swapping
		/// one struct for the other mixes up coordinates.
		/// </summary>
		public int x1;
		public int x2;
		public int y1;
		public int y2;
	}

	/// <summary>
	/// 矩形的范围
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
	public struct RectangleArea
	{
		public int x1;
		public int y1;
		public int x2;
		public int y2;
	}

	/// <summary>
	/// 技能的选择比率
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
    public struct SkillRateChose 
    {
		public int nChoseRate;
		public int nSkillID;
	};

	/// <summary>
	/// 武器的特效信息
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
	public struct WeaponEffectInfo
	{
		public int nEffect;
		/// <summary>
		/// ByValTStr stores the path inline as a fixed char array of Def.MAX_SRCPATH including the
		/// terminating null, so longer strings are cut short when marshaled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = Def.MAX_SRCPATH)]
		public string sBody;
	};

    /// <summary>
    /// Each Vector3 marshals as three floats, making this struct six floats long.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
	public struct AttackArea 
	{
		//攻击矩形中心点
		public UnityEngine.Vector3 center_pos;

		//攻击矩形的长宽高
		public UnityEngine.Vector3 area_size;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
	public struct VoidWarningRate
	{
		public int type;	//0-近反，1-远反，2-地贴反
		public int rate;	//命中率
	}

	[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
	public struct ReverseAttackInfo
	{
		public int combo;		//反击连击
		public int rate;		//非反击概率
		public int skillid;		//反击技能
	};

	[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
	public struct BeAttackScope
	{
		public float radius;
		public float height;
	};

	[StructLayout(LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
	public struct AttackScope
	{
		/// <summary>
		/// Unlike BeAttackScope, this scope carries a center point ahead of its radius and height.
		/// </summary>
		public UnityEngine.Vector3 center;
		public float radius;
		public float height;
	};

	/// <summary>
	/// Progress arrives as a maximum and a current value rather than as a fraction.
	/// </summary>
	public delegate void RefreshFileProgress(int max, int value);
}
