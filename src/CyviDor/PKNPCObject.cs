/*
 * Creates and owns one NPC player and an optional pet placed at scene transforms, and registers
 * them with the timer controller so they are updated. setNPCPlayer builds the player once, places
 * and turns it at npcLoc, attaches or removes a CityNPCAI depending on whether a behaviour pool is
 * given, activates it, and then builds a pet at petLoc from the role data. activePlayer and
 * deactivePlayer add and remove both objects from the timer, enablePlayerAI and disablePlayerAI
 * start and stop the AI, and disposePlayer destroys both and clears the fields, which setNPCPlayer
 * needs before it will build again.
 */
using UnityEngine;

namespace CyviDor
{
	public class PKNPCObject
	{
		/// <summary>
		/// When null, setNPCPlayer sets no scale, position or facing for the NPC.
		/// </summary>
		public Transform npcLoc;
		/// <summary>
		/// When null, no pet is created.
		/// </summary>
		public Transform petLoc;
		protected IPlayer m_player;
		protected IPlayer m_pet;
		protected CityNPCAI m_ai;

        public PKNPCObject()
		{
		}

        public virtual void setNPCPlayer(RoleData roleData, Transform parent, int defaultBehavior, CityAIBehaviorPool aiPool)
		{
			// A player already exists, so a second call has no effect, even with different role
			// data, until disposePlayer clears m_player.
			if(m_player != null)
			{
				return;
			}
			if(roleData != null)
			{
                m_player = ApplicationControllerCenter.getInstance().playerApplicationController().createNPCPlayer(roleData, defaultBehavior);
				if(m_player != null)
				{
					m_player.setInCity();
                    m_player.getFighter().getPlayerDataMediator().setIgnoreGravity(true, false);
					m_player.getVisualObject().transform.parent = parent;
					if(npcLoc != null)
					{
						m_player.setPlayerScale(1f);
                        m_player.setInitPosition3(npcLoc.transform.position, false, false);
						Vector3 vector = npcLoc.localEulerAngles;
						Vector3 turnDirection = Vector3.zero;
						// Only the Y rotation of npcLoc is used: Vector3.right is turned about the
						// up axis by that angle, so y = 0 faces (1,0,0) and y = 90 faces about
						// (0,0,-1).
						turnDirection = Quaternion.AngleAxis(vector.y, Vector3.up) * Vector3.right;
                        m_player.turnRealDirection(turnDirection);
					}
					if(aiPool != null)
					{
                        // An existing CityNPCAI on the visual object is reused and one is added
                        // only if missing; it is stopped at once so the NPC stays still until
                        // enablePlayerAI.
                        m_ai = m_player.getVisualObject().GetComponent<CityNPCAI>();
						if(m_ai == null)
						{
                            m_ai = m_player.getVisualObject().AddComponent<CityNPCAI>();
						}
                        m_ai.setPlayer(m_player);
                        m_ai.behaviorPool = aiPool;
                        m_ai.StopAI();
					}
					else if(m_ai != null)
					{
                        // Without a pool, a leftover AI is destroyed through the AI controller and
                        // the reference dropped.
                        ApplicationControllerCenter.getInstance().aiApplicationController().destroyCityAI(m_player);
                        m_ai = null;
					}
                    // This must come after the AI choice, because activePlayer plays the idle
                    // behaviour only when m_ai is null.
                    activePlayer();
					if(petLoc != null)
					{
						int petId = roleData.petid;
						// petid values below 2 create no pet.
						if(petId >= 2)
						{
							PetConfigData petConfigdata = ConfigDataManagerCenter.getInstance().getData(ConfigDataType.PET, petId) as PetConfigData;
							if(petConfigdata != null)
							{
                                int id = roleData.uniqueID;
                                // The pet id is the negated owner uniqueID, so an owner with
                                // uniqueID 57 gets a pet with id -57; the owner id is then stored
                                // on the pet's role data.
                                m_pet = ApplicationControllerCenter.getInstance().playerApplicationController().createPet(-id, petConfigdata.getConfigId(), PlayerGroupDefine.FRIEND, 1, CopyItemConfig.ItemSubType.ITEM_SUBTYPE_PET);
								m_pet.setInCity();
								m_pet.getRoleData().setOwnerId(roleData.uniqueID);
                                m_pet.getFighter().getPlayerDataMediator().setIgnoreGravity(true, false);
								m_pet.getVisualObject().transform.parent = parent;
								m_pet.setPlayerScale(1f);
                                m_pet.setInitPosition3(petLoc.transform.position, false, false);
								Vector3 vector2 = petLoc.localEulerAngles;
								Vector3 turnDirection2 = Vector3.zero;
								turnDirection2 = Quaternion.AngleAxis(vector2.y, Vector3.up) * Vector3.right;
                                m_pet.turnRealDirection(turnDirection2);
							}
						}
					}
				}
			}
		}

        public virtual void activePlayer()
		{
			if(m_player != null)
			{
                ApplicationControllerCenter.getInstance().timerController.addPlayer(m_player);
                // With an AI attached, no behaviour is played here and the AI stays stopped until
                // enablePlayerAI.
                if (m_ai == null)
				{
                    m_player.playBehavior(PlayerBehaviorDefine.IDLE, true);
				}
			}
			if(m_pet != null)
			{
                ApplicationControllerCenter.getInstance().timerController.addPlayer(m_pet);
			}
		}

        /// <summary>
        /// Only the timer registration is removed; the objects and the AI remain, so activePlayer
        /// can register them again.
        /// </summary>
        public virtual void deactivePlayer()
		{
			if(m_player != null)
			{
                ApplicationControllerCenter.getInstance().timerController.removePlayer(m_player);
			}
            if (m_pet != null)
			{
                ApplicationControllerCenter.getInstance().timerController.removePlayer(m_pet);
			}
		}

        public IPlayer getPlayer()
		{
			return m_player;
		}

        public IPlayer getPet()
		{
			return m_pet;
		}

        public void enablePlayerAI()
		{
            // Unity's object truth test is false both for null and for a destroyed component.
            if (m_ai)
			{
                m_ai.StartAI();
			}
		}

        public void disablePlayerAI()
		{
            if (m_ai)
			{
                m_ai.StopAI();
			}
		}

        public virtual void disposePlayer()
		{
			if(m_player != null)
			{
                // The AI is destroyed and the player taken off the timer before the player itself
                // is destroyed; m_ai is cleared with m_player so the next setNPCPlayer starts
                // fresh.
                ApplicationControllerCenter.getInstance().aiApplicationController().destroyCityAI(m_player);
                ApplicationControllerCenter.getInstance().timerController.removePlayer(m_player);
                ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_player, false);
                m_player = null;
                m_ai = null;
			}
			// The pet has no AI, so it is only removed from the timer and destroyed.
			if(m_pet != null)
			{
                ApplicationControllerCenter.getInstance().timerController.removePlayer(m_pet);
                ApplicationControllerCenter.getInstance().playerApplicationController().destroyPlayer(m_pet, false);
				m_pet = null;
			}
		}
	}
}
