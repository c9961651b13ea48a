/*
 * Groups the battle buttons, one field per BattleToolType value, and ties their setup and teardown
 * together. initView prepares the cooldown visuals of the skill-style buttons. onDispose disposes
 * each button and clears its field.
 */
using UnityEngine;

namespace CyviDor
{
    /// <summary>
    /// 战斗虚拟按钮组件
    /// </summary>
    public class BattleTools : UIWrapper
    {
		/// <summary>
		/// Declaration order gives Attack 0 through Dodge 9; BattleToolIcon.m_type holds one of
		/// these.
		/// </summary>
		public enum BattleToolType
		{
			Attack,
			Jump,
			Skill1,
			Skill2,
			Skill3,
			BigSkill,
			Magic,
			Call,
			MagicSkill,
			Dodge,
		}

		public BattleToolIcon ToolAttack;
		public BattleToolIcon ToolJump;
		public BattleToolIcon ToolSkill1;
		public BattleToolIcon ToolSkill2;
		public BattleToolIcon ToolSkill3;
		public BattleToolIcon ToolBigSkill;
		public BattleToolIcon ToolMagic;
		public BattleCallToolIcon ToolCall;
		public BattleToolIcon ToolMagicSkill;
		public BattleToolIcon ToolDodge;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			// Each button is disposed and its field set to null, so the panel keeps no reference
			// after disposal.
			UIWrapperHelper.instance.dispose(ToolAttack, true, destroy, true);
			ToolAttack = null;
			
			UIWrapperHelper.instance.dispose(ToolJump, true, destroy, true);
			ToolJump = null;

			UIWrapperHelper.instance.dispose(ToolSkill1, true, destroy, true);
			ToolSkill1 = null;

			UIWrapperHelper.instance.dispose(ToolSkill2, true, destroy, true);
			ToolSkill2 = null;

			UIWrapperHelper.instance.dispose(ToolSkill3, true, destroy, true);
			ToolSkill3 = null;

			UIWrapperHelper.instance.dispose(ToolBigSkill, true, destroy, true);
			ToolBigSkill = null;

			UIWrapperHelper.instance.dispose(ToolMagic, true, destroy, true);
			ToolMagic = null;

			UIWrapperHelper.instance.dispose(ToolCall, true, destroy, true);
			ToolCall = null;

			UIWrapperHelper.instance.dispose(ToolMagicSkill, true, destroy, true);
			ToolMagicSkill = null;

			UIWrapperHelper.instance.dispose(ToolDodge, true, destroy, true);
			ToolDodge = null;
		}

		public void initView()
		{
			// ToolSkill1 to ToolSkill3 and ToolMagic are called without null checks and must be
			// bound first; ToolBigSkill, ToolCall, ToolMagicSkill and ToolDodge may be absent, and
			// ToolAttack and ToolJump are not initialised here.
			ToolSkill1.initView();
			ToolSkill2.initView();
			ToolSkill3.initView();
			if(ToolBigSkill != null)
			{
				ToolBigSkill.initView();
			}
			ToolMagic.initView();
			if(ToolCall != null)
			{
				ToolCall.initView();
			}
			if(ToolMagicSkill != null)
			{
				ToolMagicSkill.initView();
			}
			if(ToolDodge != null)
			{
				ToolDodge.initView();
			}
		}
    }
}
