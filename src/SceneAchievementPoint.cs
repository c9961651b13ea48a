/*
 * Marks an achievement pickup. At Start it deactivates itself when its id is positive and
 * canTriggerAchieve returns false. When the local player's role enters its trigger, it fires
 * triggerAchieve for a positive id and then deactivates. The enum overloads cast to int and
 * forward.
 */
using UnityEngine;

/// <summary>
/// 成就点
/// </summary>
public class SceneAchievementPoint :
	MonoBehaviour
{
	[HideInInspector]
	/// <summary>
	/// 成就Id
	/// </summary>
	public int achievementId;
	
	public Collider m_collider;
	
	void Awake()
	{
	}
	
	void Start()
	{
		this.updateSelf();
	}
	
	protected void updateSelf()
	{
		// Ids of zero or below skip the check, so the point stays active.
		if(achievementId > 0 &&
			!canTriggerAchieve(achievementId))
		{
			gameObject.SetActive(false);			
		}
	}
	
	//---------------------------------------------------------
	// 消息处理
	//---------------------------------------------------------
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="other">Other.</param>
	public void OnTriggerEnter(Collider other)
	{
		RoleSpriteConfig mySelfConfig = other.GetComponent<RoleSpriteConfig>();
		
		// Only a collider whose RoleSpriteConfig carries the local player's uniqueID counts; every
		// other collider is ignored.
		if(mySelfConfig != null &&
			mySelfConfig.uniqueID == CyviDor.GameCommonInfo.MY_UID)
		{
			if(achievementId > 0)
			{
				triggerAchieve(achievementId);
			}
			
			// Deactivation happens even with a zero id, so each activation fires at most once.
			gameObject.SetActive(false);
		}
	}
	
	//---------------------------------------------------------
	// 成就触发处理
	//---------------------------------------------------------
	public static void triggerAchieve(CyviDor.SceneConfigEnums.AchievementIDs achievementId)
	{
		triggerAchieve((int)achievementId);
	}

	public static void triggerAchieve(int achievementId)
	{
	}

	public static bool canTriggerAchieve(CyviDor.SceneConfigEnums.AchievementIDs achievementId)
	{
		return canTriggerAchieve((int)achievementId);
	}

	public static bool canTriggerAchieve(int achievementId)
	{
		return true;
	}
}
