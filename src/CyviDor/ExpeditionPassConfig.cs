/*
 * Holds inspector-assigned references for an expedition pass level: position markers, scene
 * trigger pairs, trigger points and an NPC behavior number. The class has no logic of its own.
 * Fields marked HideInInspector do not appear in the inspector.
 */
using UnityEngine;
using CyviDor;

namespace CyviDor
{
	public class ExpeditionPassConfig : MonoBehaviour
	{
		public Transform startPosition;
		public Transform pkPosition;
		public Transform passPosition;
		public Transform boxPosition;

		[HideInInspector]
		public Transform startRoad;
		[HideInInspector]
		public Transform endRoad;

		public Transform npcPosition;
		public Transform npcPetPosition;

		[HideInInspector]
		public SceneTriggerPair endingTriggerPair;
		[HideInInspector]
		public SceneTriggerPair openingTriggerPair;
		[HideInInspector]
		public SceneTriggerPair enterTriggerPair;
		[HideInInspector]
		public SceneTriggerPair passTriggerPair;

		public Transform fightTrigger;
		[HideInInspector]
		public Transform enterTrigger;

		public SceneObjectTriggerPoint startTriggerMain;
		public SceneObjectTriggerPoint startTriggerSecondary;
		public SceneObjectTriggerPoint winTrigger;
		public SceneObjectTriggerPoint nextTrigger;
		public SceneObjectTriggerPoint startRoadTrigger;
		public SceneObjectTriggerPoint endRoadTrigger;
		public SceneObjectTriggerPoint bossShowTrigger;

		/// <summary>
		/// Defaults to 1. Nothing in this class reads it.
		/// </summary>
		public int npcBehavior = 1;
		
	}
}
