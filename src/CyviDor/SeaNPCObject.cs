/*
 * Scene NPC with a floating title. State 0 sets the label text from its string parameter, and the
 * title calls startMotion when a player enters the title trigger area and startMotion(true) when
 * one leaves.
 */
using UnityEngine;

namespace CyviDor
{
	public class SeaNPCObject : SceneNPCObject
	{
		public SceneObject title;
		public SceneTriggerArea titleArea;
		public MeshUILabelWrapper titleLabel;

		public SeaNPCObject()
			: base()
		{
		}

		public override void setNPCState(int state, object param)
		{
			base.setNPCState(state, param);
			// Only state 0 touches the label; a parameter that is not a string, including null,
			// blanks the text.
			if (state == 0)
			{
				if (this.titleLabel != null)
				{
					if (param is string)
					{
						this.titleLabel.text = (string)param;
					}
					else
					{
						this.titleLabel.text = string.Empty;
					}
				}
			}
		}

		public void setTitleName(string value)
		{
			if (this.titleLabel != null)
			{
				this.titleLabel.text = value;
			}
		}

		protected override void onAwakeInner()
		{
			base.onAwakeInner();
			// The title area is listened to only when both the title and its area are set.
			if (this.title != null && this.titleArea != null)
			{
				this.titleArea.addListener(this);
			}
		}

		protected override void onDestroyInner()
		{
			base.onDestroyInner();
			if (this.titleArea != null)
			{
				this.titleArea.hide();
				this.titleArea.removeListener(this);
			}
			if (this.titleLabel != null)
			{
				UIWrapperHelper.instance.dispose(this.titleLabel, false, false, true);
				// Nulling the disposed label turns later setTitleName and state-0 calls into
				// no-ops.
				this.titleLabel = null;
			}
		}

		public override void onSceneTriggerEnter(SceneTriggerArea area, IFightPlayer player)
		{
			base.onSceneTriggerEnter(area, player);
			if (this.title != null && area == this.titleArea)
			{
				this.title.startMotion();
			}
		}

		public override void onSceneTriggerExit(SceneTriggerArea area, IFightPlayer player)
		{
			base.onSceneTriggerExit(area, player);
			if (this.title != null && area == this.titleArea)
			{
				this.title.startMotion(true);
			}
		}
	}
}
