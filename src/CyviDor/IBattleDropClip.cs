/*
 * A drop clip is ticked by update, completes, and carries drop data, count and parameter, linking
 * onward through nextClip.
 */
using UnityEngine;

namespace CyviDor
{
	public interface IBattleDropClip
	{
		void update(float deltaTime);
		void complete();
		bool isComplete();
		IBattleDropClip nextClip
		{
			get;
			set;
		}
		DropItemVO dropData
		{
			get;
			set;
		}
		int dropNum
		{
			get;
			set;
		}
		object dropParam
		{
			get;
			set;
		}
		GameObject visualObject
		{
			get;
		}
		void show();
		void hide();
	}
}
