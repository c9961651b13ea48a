/*
 * Scene component that holds the login stage set up in the inspector: camera, spawn points,
 * per-career characters, behaviours, effects and render settings. At start it sends itself as
 * LOGIN_SCENE_PREPARED so handlers can read these fields. The getters take a career number that
 * counts from 1 and fall back to a shared default when the per-career list is too short.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CyviDor
{
	public class LoginScene : MonoBehaviour
	{
		public HostCameraBase loginCamera;

		public GameObject loginSceneBody;

		public List<Transform> bornPositions = new List<Transform>();

		public SceneTriggerPoint openingPoint;

		public SceneCameraPoint roleCreateCameraPoint;

		public SceneCameraPoint roleSelectCameraPoint;

		public List<RoleSpriteConfig> careerPlayers = new List<RoleSpriteConfig>();

		public List<Vector3> careerPlayerDirections = new List<Vector3>();

		public List<RoleSpriteConfig> npcPlayers = new List<RoleSpriteConfig>();

		public SceneActionTriggerPoint careerSelectBehavior;

		public SceneActionTriggerPoint careerSelectEndBehavior;

		public SceneActionTriggerPoint careerCreateBehavior;

		public SceneActionTriggerPoint playerLoginBehavior;

		public List<SceneCameraTriggerPoint> careerCloseUpTriggers = new List<SceneCameraTriggerPoint>();

		public List<SceneActionTriggerPoint> careerSelectBehaviors = new List<SceneActionTriggerPoint>();

		public string careerSelectIngBehavior = string.Empty;

		public List<string> careerSelectIngBehaviors = new List<string>();

		public List<SceneActionTriggerPoint> careerSelectEndBehaviors = new List<SceneActionTriggerPoint>();

		public List<SceneActionTriggerPoint> careerCreateBehaviors = new List<SceneActionTriggerPoint>();

		public GameObject playerSelectedEffect;

		public GameObject createDummyPlayer;

		public GameObject selectDummyPlayer;

		public Transform blackDestination;

		/// <summary>
		/// Longest fade duration; getBlackDuration scales toward it over blackMaxDistance.
		/// </summary>
		public float blackMaxDuration = 1f;

		public float blackMaxDistance = 5f;

		public UIParticleHookWrapper createSuccessEffect;

		public List<GameObject> careerSelectedEffect = new List<GameObject>();

		public List<SceneRegionData> cameraRegions = new List<SceneRegionData>();

		public bool replaceRenderSettings;

		public bool fog;

		public Color fogColor;

		public FogMode fogMode;

		public float fogDensity;

		public float fogStartDistance;

		public float fogEndDistance;

		public Color ambientLight;

		public float haloStrength;

		public float flareStrength;

		public float flareFadeSpeed;

		private void Start()
		{
			ApplicationFacade.getInstance().SendNotification("LOGIN_SCENE_PREPARED", this);
		}

		/// <summary>
		/// Out-of-range indexes fall back to the first spawn point; an in-range slot left empty
		/// gives Vector3.zero.
		/// </summary>
		public Vector3 getBornPosition(int index)
		{
			if (index >= 0 && index < this.bornPositions.Count)
			{
				if (this.bornPositions[index] != null)
				{
					return this.bornPositions[index].position;
				}
			}
			else if (this.bornPositions.Count > 0)
			{
				return this.bornPositions[0].position;
			}
			return Vector3.zero;
		}

		/// <summary>
		/// career 2 reads careerCreateBehaviors[1]; a career above the list size returns the shared
		/// careerCreateBehavior.
		/// </summary>
		public SceneActionTriggerPoint getCareerCreateBehavior(int career)
		{
			if (career <= this.careerCreateBehaviors.Count)
			{
				return this.careerCreateBehaviors[career - 1];
			}
			return this.careerCreateBehavior;
		}

		/// <summary>
		/// Unlike the other career getters, this one has no shared fallback and returns null for
		/// careers past the list.
		/// </summary>
		public SceneCameraTriggerPoint getCareerCloseUpTrigger(int career)
		{
			if (career <= this.careerCloseUpTriggers.Count)
			{
				return this.careerCloseUpTriggers[career - 1];
			}
			return null;
		}

		public SceneActionTriggerPoint getCareerSelectBehavior(int career)
		{
			if (career <= this.careerSelectBehaviors.Count)
			{
				return this.careerSelectBehaviors[career - 1];
			}
			return this.careerSelectBehavior;
		}

		public string getCareerSelectIngBehavior(int career)
		{
			if (career <= this.careerSelectIngBehaviors.Count)
			{
				return this.careerSelectIngBehaviors[career - 1];
			}
			return this.careerSelectIngBehavior;
		}

		public SceneActionTriggerPoint getCareerSelectEndBehavior(int career)
		{
			if (career <= this.careerSelectEndBehaviors.Count)
			{
				return this.careerSelectEndBehaviors[career - 1];
			}
			return this.careerSelectEndBehavior;
		}

		/// <summary>
		/// Scales the duration linearly with distance to blackDestination: with max distance 5, max
		/// duration 1 and a distance of 2, the result is 0.4, and distances of 5 or more give 1.
		/// </summary>
		public float getBlackDuration(Vector3 pos)
		{
			if (this.blackDestination == null)
			{
				return 1f;
			}
			if (this.blackMaxDuration <= 0f)
			{
				return 1f;
			}
			if (this.blackMaxDistance <= 0f)
			{
				return this.blackMaxDuration;
			}
			float distance = Vector3.Distance(this.blackDestination.position, pos);
			if (distance >= this.blackMaxDistance)
			{
				return this.blackMaxDuration;
			}
			return distance / this.blackMaxDistance * this.blackMaxDuration;
		}

		/// <summary>
		/// Only the y of the stored vector is used, as a yaw in degrees.
		/// </summary>
		public Vector3 getCareerPlayerDirection(int career)
		{
			int index = career - 1;
			if (index < 0 || index >= this.careerPlayerDirections.Count)
			{
				// When the list has no entry, career 1 and career 2 get built-in facings and every
				// other career gets zero.
				if (index == 0)
				{
					return new Vector3(-0.5f, 0f, -0.5f);
				}
				if (index == 1)
				{
					return Vector3.back;
				}
				return Vector3.zero;
			}
			else
			{
				Vector3 direction = this.careerPlayerDirections[index];
				Vector3 result = Vector3.zero;
				// Rotates world right around the up axis: y = 90 gives (0, 0, -1), and y = 0 keeps
				// (1, 0, 0).
				result = Quaternion.AngleAxis(direction.y, Vector3.up) * Vector3.right;
				return result;
			}
		}

		public void showCareerSelectedEffect(int career, Vector3 position)
		{
		}

		/// <summary>
		/// career counts from 1; null when no effect is set up for it.
		/// </summary>
		public GameObject getCareerSelectedEffect(int career)
		{
			int index = career - 1;
			if (index >= 0 && index < this.careerSelectedEffect.Count)
			{
				return this.careerSelectedEffect[index];
			}
			return null;
		}

		public void hideCareerSelectedEffects()
		{
		}
	}
}
