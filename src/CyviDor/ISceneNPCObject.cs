/*
 * Connects scene NPC logic to a Unity GameObject and declares two enums. StayMagicEffectType has
 * Body, Head and Foot, the same three anchors as the show…MagicEffect methods. NPCOledState lists
 * NPC states. The interface groups several kinds of member: visibility (the NPC alone, with its
 * areas, or the areas only), identity and condition getters, and enter and leave trigger areas
 * with their size and center. It also covers position and rotation, effect and prompt display,
 * player enter and exit notices, a distance viewer toggle, a battle locate icon and dispose.
 */
using UnityEngine;

namespace CyviDor
{
	//停留效果
	public enum StayMagicEffectType
	{
		Body,
		Head,
		Foot
	}
	
	//NPC状态
	public enum NPCOledState
	{
		//静止
		Stay,
		//走动
		Walk,
		//散步
		Dawdle,
		/// <summary>
		/// Max is 3, one past Dawdle, so it equals the count of the states before it.
		/// </summary>
		Max,
	}
	
	// npc 的物体桥接
	public interface ISceneNPCObject
	{
		void show();

		bool isRendering();

		bool isVisible();

		void hideSelf();

        void hide();
		
		void showWithoutArea();
		
		void showAreas();
		
		void hideAreas();
		
		bool isDisabled{get;set;}
		
		void setNPCID(int value);
		
		int getNPCID();
		
		int getNPCParam();
		
		int getNPCType();
		
		int getBuildingType();
		
		int getIslandID();
		
		void setIslandID(int id);
		
		string getShowCondition();
		
		string getActiveCondition();

		GameObject getVisualObject();
		
		void setNPCState(int state,object param);
		
		void setEnterArea(SceneTriggerArea area);
		
		void setLeaveArea(SceneTriggerArea area);
		
		void setEnterAreaSize(Vector3 size,Vector3 center);
		
		void setLeaveAreaSize(Vector3 size,Vector3 center);
		
		void setPosition(Vector3 position);

        void setRotation(Vector3 rotation);
		
		Vector3 getPosition();

        Vector3 getAutoFindPosition();

        Vector3 getLeavePosition();

        Vector3 getLeaveRotation();
		
		float getHeight();
		
		bool isInEnterArea(IFightPlayer player);
		
		/// <summary>
		/// The three effect methods share one signature. follow defaults to true, callback and
		/// param to null and autoDispose to false, so the shortest call passes only the effect and
		/// a float duration.
		/// </summary>
		void showHeadMagicEffect(GameObject effect,float duration,bool follow = true,UIStatic.UIDelegate<GameObject,object> callback = null,object param = null,bool autoDispose = false);
		
		void showBodyMagicEffect(GameObject effect,float duration,bool follow = true,UIStatic.UIDelegate<GameObject,object> callback = null,object param = null,bool autoDispose = false);
		
		void showFootMagicEffect(GameObject effect,float duration,bool follow = true,UIStatic.UIDelegate<GameObject,object> callback = null,object param = null,bool autoDispose = false);
		
		void showPrompt(int type,bool show = true,object user = null);
		
		void notifyPlayerEnter(IFightPlayer player,bool addOnly = false);
		
		void notifyPlayerExit(IFightPlayer player,bool removeOnly = false);
		
		void activeDistanceViewer();
		
		void deactiveDistanceViewer();
		
		void initVisualObject();

        void setBattleLocateIcon(BattleLocateIcon icon);
        BattleLocateIcon getBattleLocateIcon();
		
		void dispose();
	}
}
