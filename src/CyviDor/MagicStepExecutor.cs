/*
 * Drives one magic cast through a fixed chain of stages: start scene trigger, start effect,
 * optional effect move, start UI trigger, use action, end UI trigger, end effect, end trigger,
 * then completion. Each stage either starts something asynchronous and passes a callback that
 * resumes the chain at the next stage, or falls straight through to the next stage when it has
 * nothing to play. The activation methods fill shared per-cast fields (magic id and config, use
 * and complete delegates with their params, target player or object, effect and UI-trigger flags)
 * and lock the caster's control. doMagicAllComplete runs the complete delegate, clears that state,
 * unlocks control and sends a completion notification. A use delegate that returns true suspends
 * the chain until continueMagic is called, for example from onMessageSendFailed or a trigger
 * callback.
 */
namespace CyviDor
{
	using System.Collections.Generic;

	using UnityEngine;


	using com.bridano.v2.character;

	//魔法使用
	public class MagicStepExecutor : IMessageSendEventListener
	{
		//传送魔法消息
		private const int MSG_ID_CONJURE_TP = 5125;

		//配置类型
		private const int CONFIG_TYPE_MAGIC = 115;
		private const int CONFIG_TYPE_PATH = 103;
		private const int CONFIG_TYPE_MAGIC_BOX = 121;

		//场景类型（营地、玩法）
		private const int SCENE_TYPE_CAMP = 3;
		private const int SCENE_TYPE_PLAY = 9;

		//路径类型
		private const int PATH_TYPE_MAP = 5;
		private const int PATH_TYPE_COPY = 4;
		private const int PATH_TYPE_BATTLE_FINAL = 3;

		//需要吟唱的魔法使用类型
		private const int MAGIC_USE_TYPE_TIME = 1;

		//魔法触发移动类型
		private const int TRIGGER_TYPE_MAGIC_MOVE = 8;

		/// <summary>
		/// Builds the effect GameObject from a resource path. Start and end effects call it
		/// whenever a location is configured, so it has to be set by then.
		/// </summary>
		public MagicEffectCreatorDelegate creator = null;

		public delegate GameObject MagicEffectCreatorDelegate(string res);
		
		/// <summary>
		/// True while no cast is active. The activation and playTransport methods set it to false
		/// and clear sets it back to true. continueMagic and reset do nothing while it is true.
		/// </summary>
		public bool isStale = true;

		/// <summary>
		/// The caster. Effects, scene triggers, flattening and position lookups all go through it;
		/// clear leaves it in place.
		/// </summary>
		public IPlayer myPlayer = null;

		public int magicId = 0;

		/// <summary>
		/// Supplies the trigger names, effect data and UI trigger ids for every stage. The stage
		/// methods dereference it without a null check, so an activation has to run before the
		/// chain starts.
		/// </summary>
		public MagicConfigData magicConfig = null;

		/// <summary>
		/// Run by doMagicUse with useParam. Returning true pauses the chain; returning false
		/// continues to the end stages at once.
		/// </summary>
		public MagicUseProcessorDelegate useFunction = null;
		/// <summary>
		/// Called with the effect duration only when the matching start or end effect actually
		/// starts with callbacks, so a body change can be timed to the effect.
		/// </summary>
		public UIStatic.UIDelegate<float> startEffectFunction = null;
		public UIStatic.UIDelegate<float> endEffectFunction = null;
		/// <summary>
		/// Run by doMagicAllComplete with completeParam before the state is cleared; its bool
		/// result is ignored there.
		/// </summary>
		public MagicUseProcessorDelegate completeFunction = null;
		
		public object useParam = null;
		public object completeParam = null;

		/// <summary>
		/// When true, both the start and the end UI trigger stages are skipped.
		/// </summary>
		public bool ignoreUITrigger = false;

		public bool playStartEffect = true;
		public bool playEndEffect = true;

		//临时变量
		protected IPlayer m_targetPlayer = null;
		protected ISceneNPCObject m_targetObject = null;
		protected bool m_targetReverse = false;
		/// <summary>
		/// m_ts is the scale tween used to flatten and restore bodies and is destroyed at
		/// completion. m_tp moves the start effect and is destroyed when that move finishes.
		/// </summary>
		protected TweenScale m_ts = null;
		protected TweenPosition m_tp = null;

		public delegate bool MagicUseProcessorDelegate(object param);

		public MagicStepExecutor(MagicEffectCreatorDelegate vCreator)
		{
			// The creator delegate is the only state fixed at construction; everything else is
			// filled per cast.
			this.creator = vCreator;
		}

		//清理
		public void clear()
		{
			// Ends the cast. It does not touch myPlayer, m_ts or m_tp; doMagicAllComplete releases
			// m_ts itself after calling this.
			this.isStale = true;

			this.magicId = 0;
			this.magicConfig = null;

			this.useFunction = null;
			this.useParam = null;
			this.startEffectFunction = null;
			this.endEffectFunction = null;
			this.completeFunction = null;
			this.completeParam = null;

			this.m_targetPlayer = null;
			this.m_targetObject = null;

			this.ignoreUITrigger = false;

			this.playStartEffect = true;
			this.playEndEffect = true;

			// Unregistering here means a later send failure of the transport conjure message no
			// longer reaches onMessageSendFailed.
			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().unregisterMsgSendEventListener(MSG_ID_CONJURE_TP, this);
		}

		//重置（传送魔法清理/恢复）
		public void reset()
		{
			// Acts only during an active transport cast. It skips the end UI trigger and end
			// effect, then resumes at the end stages. Trace: continueMagic, doMagicEndUITrigger
			// skipped, doMagicEndEffect skipped, doMagicEndTrigger, then doMagicAllComplete.
			if(this.isStale)
			{
				return;
			}

			if(this.magicId == MagicConfigData.mg_chuansong)
			{
				this.ignoreUITrigger = true;
				this.playEndEffect = false;

				//场景传送时候不需要重置模型大小
				if(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType() != SCENE_TYPE_CAMP)
				{
					// Outside the camp the completion also sets the bodies back to unit scale. In
					// the camp, completeFunction keeps whatever the activation set.
					this.completeFunction = doResetPlayerScale;
				}

				this.continueMagic();
			}
		}

		//特殊场景不需要魔法效果
		protected bool needEffect(int sceneType)
		{
			//营地不需要；玩法（传送记）不需要
			if(sceneType == SCENE_TYPE_CAMP || sceneType == SCENE_TYPE_PLAY)
			{
				return false;
			}

			return true;
		}

		//触发传送门魔法开始阶段（如果不想走魔法协议的开始阶段）
		public void playTransportStartMagic(IPlayer player)
		{
			// Plays only the transport start effect and does not run the rest of the chain. It
			// does not lock player control or change magicId, and the scene type is not checked.
			// The net flags are start effect on and end effect off.
			this.myPlayer = player;

			//字段初始化
			this.useFunction = null;
			this.useParam = null;
			this.startEffectFunction = null;
			this.endEffectFunction = null;
			this.completeFunction = null;
			this.completeParam = null;
			this.m_targetPlayer = null;
			this.m_targetObject = null;

			this.ignoreUITrigger = false;
			this.playStartEffect = false;
			this.playEndEffect = false;

			this.isStale = false;
			this.playStartEffect = true;

			this.magicConfig = ConfigDataManagerCenter.getInstance().getData(CONFIG_TYPE_MAGIC, MagicConfigData.mg_chuansong) as MagicConfigData;

			// onlyEffect passes no callbacks and returns right after showing the effect, so no
			// move, UI trigger or use stage follows.
			this.doMagicStartEffect(true);
		}

		//触发传送门魔法结束阶段（如果不想走魔法协议的结束阶段）
		public void playTransportEndMagic(IPlayer player)
		{
			// Mirror of playTransportStartMagic for the end effect. The net flags are end effect
			// on and start effect off, and only the effect itself is shown.
			this.myPlayer = player;

			//字段初始化
			this.useFunction = null;
			this.useParam = null;
			this.startEffectFunction = null;
			this.endEffectFunction = null;
			this.completeFunction = null;
			this.completeParam = null;
			this.m_targetPlayer = null;
			this.m_targetObject = null;

			this.ignoreUITrigger = false;
			this.playStartEffect = false;
			this.playEndEffect = false;

			this.isStale = false;
			this.playEndEffect = true;

			this.magicConfig = ConfigDataManagerCenter.getInstance().getData(CONFIG_TYPE_MAGIC, MagicConfigData.mg_chuansong) as MagicConfigData;

			this.doMagicEndEffect(true);
		}

		//魔法开始使用//vMyPlayer:使用魔法的人
		public void startMagic(MessageConjureRequest msg, IPlayer vMyPlayer)
		{
			// activeMagic returns false when the config is missing, when the magic needs chanting
			// (the chain then restarts from onMagicTimeComplete), or when an unlock request
			// carries a box id of 0 or less.
			this.myPlayer = vMyPlayer;

			if(this.activeMagic(msg, false))
			{
				this.doMagicStartTrigger();
			}
		}

		//魔法开始使用//vMyPlayer:使用魔法的人
		public void startMagic(TransportPathVO vo, IPlayer vMyPlayer)
		{
			// Starts the transport chain from a path object instead of a conjure request.
			this.myPlayer = vMyPlayer;

			if(this.activeTransportMagic(vo))
			{
				this.doMagicStartTrigger();
			}
		}

		//激活传送魔法
		public bool activeTransportMagic(TransportPathVO vo)
		{
			//传送门魔法
			int magicId = MagicConfigData.mg_chuansong;

			MagicConfigData magicConfig = ConfigDataManagerCenter.getInstance().getData(CONFIG_TYPE_MAGIC, magicId) as MagicConfigData;
			
			//字段初始化
			this.useFunction = null;
			this.useParam = null;
			this.startEffectFunction = null;
			this.endEffectFunction = null;
			this.completeFunction = null;
			this.completeParam = null;
			this.m_targetPlayer = null;
			this.m_targetObject = null;
			
			this.playStartEffect = true;
			this.playEndEffect = true;
			
			this.useFunction = doTransportPlayer;
			// The path id is boxed here and unboxed as int by doTransportPlayer.
			this.useParam = vo.pathID;
			
			this.startEffectFunction = doFlattenPlayer;
			this.endEffectFunction = doUnFlattenPlayer;
			
			// UI triggers are skipped when the path leaves the current scene (see
			// needIgnoreUITrigger).
			this.ignoreUITrigger = this.needIgnoreUITrigger(vo.pathID);
			
			this.playStartEffect = this.needEffect(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType());
			
			// Whether the end effect plays is decided per path, not per scene.
			this.playEndEffect = GameFunction.isPathNeedMagicEffect(vo.pathID);
			
			//是否执行完成阶段
			if(GameFunction.isPathNeedCompleteFunc(vo.pathID))
			{
				this.completeFunction = doResetPlayerScale;
			}
			
			this.isStale = false;
			this.magicId = magicId;
			this.magicConfig = magicConfig;
			
			//使用魔法锁定自己操作
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnableOrDisablePlayerControl(this, false, false, true);
			
			return true;
		}

		//判断魔法的使用是否需要忽略UITrigger
		protected bool needIgnoreUITrigger(int pathId)
		{
			if(pathId != -1)
			{
				PathConfigData pathConfig = ConfigDataManagerCenter.getInstance().getData(CONFIG_TYPE_PATH, pathId) as PathConfigData;
				if(pathConfig != null)
				{
					if(pathConfig.getType() == PATH_TYPE_MAP)
					{
						if(pathConfig.getParam1() != ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene())
						{
							return true;
						}
					}
					else if(pathConfig.getType() == PATH_TYPE_COPY)
					{
						return true;
					}
					else if(pathConfig.getType() == PATH_TYPE_BATTLE_FINAL)
					{
						return true;
					}
					else
					{
						if(pathConfig.getSceneId() != ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentScene())
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		//激活魔法
		public bool activeMagic(MessageConjureRequest msg, bool forced = false, MagicAssistBase target = null)
		{
			//魔法不存在
			MagicConfigData magicConfig = ConfigDataManagerCenter.getInstance().getData(CONFIG_TYPE_MAGIC, msg.magicId) as MagicConfigData;
			// A missing config returns before any field is touched.
			if(magicConfig == null)
			{
				return false;
			}

			//字段初始化
			this.useFunction = null;
			this.useParam = null;
			this.startEffectFunction = null;
			this.endEffectFunction = null;
			this.completeFunction = null;
			this.completeParam = null;
			this.m_targetPlayer = null;
			this.m_targetObject = null;

			this.ignoreUITrigger = false;

			this.playStartEffect = true;
			this.playEndEffect = true;

			//如果魔法需要吟唱，端上需要检查魔法状态
			if(!forced && magicConfig.getUseType() == MAGIC_USE_TYPE_TIME)
			{
				MagicState.instance.activeMagicState(msg.magicId, msg, this.onMagicTimeComplete);

				return false;
			}
			else
			{
				//传送门魔法
				if(msg.magicId == MagicConfigData.mg_chuansong)
				{
					// msg.param means a path id here, a box id for unlock, and an NPC id for the
					// interference, cure, talk and find-path magics.
					int pathId = msg.param;
					
					this.ignoreUITrigger = this.needIgnoreUITrigger(pathId);
					
					this.useFunction = doTransportPlayer;
					this.useParam = pathId;
					
					this.startEffectFunction = doFlattenPlayer;
					this.endEffectFunction = doUnFlattenPlayer;

					this.playStartEffect = this.needEffect(ApplicationControllerCenter.getInstance().terrainApplicationController().getCurrentSceneType());
					
					this.playEndEffect = GameFunction.isPathNeedMagicEffect(pathId);

					//是否执行完成阶段
					if(GameFunction.isPathNeedCompleteFunc(pathId))
					{
						this.completeFunction = doResetPlayerScale;
					}
				}
				//开启宝箱魔法
				else if(msg.magicId == MagicConfigData.mg_unlock)
				{
					int magicboxId = msg.param;
					// Rejecting here leaves the fields reset above, while isStale, magicId and
					// magicConfig keep their earlier values.
					if(magicboxId <= 0)
					{
						return false;
					}
					
					this.useFunction = doOpenMagicBox;
					this.useParam = magicboxId;
					
					// Gives target-located effects a place by pointing m_targetObject at the
					// static NPC that holds the box.
					this.doSearchMagicBox(magicboxId);
					if(this.m_targetObject != null)
					{
						this.m_targetObject.hideAreas();
					}
				}
				//干扰魔法
				else if(msg.magicId == MagicConfigData.mg_piece)
				{
					int npcId = msg.param;
					
					// Only a target player is set, so target-located effects for this magic need
					// that NPC to be found.
					this.m_targetPlayer = ApplicationControllerCenter.getInstance().terrainApplicationController().getNPC(npcId);
				}
				//治疗魔法
				else if(msg.magicId == MagicConfigData.mg_cure)
				{
					int npcId = msg.param;

					this.m_targetPlayer = ApplicationControllerCenter.getInstance().terrainApplicationController().getNPC(npcId);
				}
				//招财魔法
				else if(msg.magicId == MagicConfigData.mg_buycoin || msg.magicId == MagicConfigData.mg_buycoin)
				{
					// completeParam holds the magic id, but doZhaoCai does not read its parameter.
					this.completeFunction = doZhaoCai;
					this.completeParam = msg.magicId;
				}
				//对话魔法
				else if(msg.magicId == MagicConfigData.mg_heartTalk || msg.magicId == MagicConfigData.mg_talk)
				{
					int npcId = msg.param;
					
					// Both the moving NPC and the static NPC are looked up; effect placement
					// prefers the moving one.
					this.completeFunction = doTalkEndTalk;
					this.completeParam = npcId;
					
					this.m_targetPlayer = ApplicationControllerCenter.getInstance().terrainApplicationController().getNPC(npcId);
					this.m_targetObject = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPC(npcId);
					if(this.m_targetObject != null)
					{
						this.m_targetObject.hideAreas();
					}
				}
				//找NPC
				else if(msg.magicId == MagicConfigData.mg_findpath)
				{
					int npcId = msg.param;
					
					// doTriggerAction may pause the chain while the NPC's magic trigger runs.
					// doMagicTriggerEnd then commits the NPC's task at completion.
					this.useFunction = doTriggerAction;
					this.completeFunction = doMagicTriggerEnd;
					
					this.m_targetObject = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPC(npcId);
					if(this.m_targetObject != null)
					{
						//以npc为目标
						this.m_targetObject.hideAreas();
					}
					else if(null != target)
					{
						// When there is no static NPC with that id, the location NPC from the
						// chanting target is used. In this class that target comes only from
						// onMagicTimeComplete.
						ISceneNPCObject locNPC = target.releaseLocNPC;

						this.m_targetObject = locNPC;
					}
				}
			}

			//记录
			this.isStale = false;
			this.magicId = msg.magicId;
			this.magicConfig = magicConfig;

			//使用魔法，锁定自己操作
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnableOrDisablePlayerControl(this, false, false, true);

			//与备注一致：触发寻路第一NPC对话（优先触发）
			if(msg.talknpcid>0)
			{
				doUseMagicTaskTalktoNpc(msg.talknpcid,magicId);
			}
			return true;
		}
		//有吟唱时候的魔法释放

		protected void onMagicTimeComplete(object param, MagicAssistBase target)
		{
			// param is the original request handed back by MagicState, and forced is true so
			// chanting is not started again. A non-request param becomes null.
			if(this.activeMagic(param as MessageConjureRequest, true, target))
			{
				this.doMagicStartTrigger();
			}
		}

		//指定魔法继续（Id可能已经变了，比如传送门魔法世遥那边变了，如果变动了需要等待魔法结束后重新走）
		public void continueMagic(int id)
		{
			if(this.isStale)
			{
				return;
			}

			if(this.magicId != id)//不同
			{
				return;
			}

			this.doMagicUseContinue();
		}
		
		//魔法继续
		public void continueMagic()
		{
			if(this.isStale)
			{
				return;
			}

			this.doMagicUseContinue();
		}

		////////////////////////////////////////////////////////////////内部步骤
		
		//魔法开始触发器
		protected void doMagicStartTrigger()
		{
			// When a trigger point exists, the chain waits for onMagicStartTriggerComplete;
			// otherwise it goes straight to the start effect.
			if(!this.doMagicTriggerOnPlayer(this.magicConfig.getTriggerContainer(), this.magicConfig.getStartTrigger(), this.onMagicStartTriggerComplete))
			{
				this.doMagicStartEffect();
			}
		}

		//魔法开始特效
		protected void doMagicStartEffect(bool onlyEffect = false)
		{
			// The effect location is effectLocFrom when positive, else effectLocTo. Example: from
			// 0 and to 4 gives location 4, the target body. If the effect starts with callbacks,
			// the chain waits; otherwise it falls through to doMagicMove.
			MagicConfigData.MagicEffectData magicEffectData = magicConfig.getStartEffectData();

			GameObject effect = null;

			if(this.playStartEffect == true && magicEffectData != null)
			{
				int magicEffectLoc = 0;
				
				if(magicEffectData.effectLocFrom > 0)
				{
					magicEffectLoc = magicEffectData.effectLocFrom;
				}
				else if(magicEffectData.effectLocTo > 0)
				{
					magicEffectLoc = magicEffectData.effectLocTo;
				}

				if(magicEffectLoc > 0)
				{
					effect = this.creator(ResourcePath.getEffectPath(magicEffectData.effectName));
					
					if(onlyEffect)
					{
						this.doMagicEffectOnPlayer(magicEffectLoc,//表现位置
						                           effect,//魔法特效对象
						                           magicEffectData.effectTime,//魔法作用时间
						                           null,//魔法结束回调
						                           null,
						                           magicEffectData);//特效数据
						
						// In onlyEffect mode the effect is shown and the method returns, so no
						// later stage runs.
						return;
					}
					else
					{
						if(this.doMagicEffectOnPlayer(magicEffectLoc,//表现位置
						                              effect,//魔法特效对象
						                              magicEffectData.effectTime,//魔法作用时间
						                              this.onMagicStartEffectComplete,//魔法结束回调
						                              this.onMagicStartScreenEffectComplete,
						                              magicEffectData))//特效数据
						{
							// Called only after the effect has actually started. For the transport
							// magic this flattens the caster over the same duration.
							if(this.startEffectFunction != null)
							{
								this.startEffectFunction(magicEffectData.effectTime);
							}
							
							return;
						}
					}
				}
			}

			// When the effect failed to show, the created object (possibly null) still goes to
			// doMagicMove.
			if(!onlyEffect)
			{
				this.doMagicMove(effect, magicEffectData);
			}
		}

		//魔法移动
		protected void doMagicMove(GameObject effect, MagicConfigData.MagicEffectData effectData)
		{
			//魔法需要调整引导的位置（绕过自己调整引导位置的魔法）
			if(effect != null && effectData != null && effectData.effectLocFrom > 0 && effectData.effectLocTo > 0)
			{
				Vector3 fromPos = Vector3.zero;
				if(this.getMagicEffectLocPosition(effectData.effectLocFrom, ref fromPos))
				{
					Vector3 toPos = Vector3.zero;
					if(this.getMagicEffectLocPosition(effectData.effectLocTo, ref toPos))
					{
						// A TweenPosition already on the effect is reused, and one is added only
						// when missing.
						this.m_tp = effect.GetComponent<TweenPosition>();
						if(this.m_tp == null)
						{
							this.m_tp = effect.AddComponent<TweenPosition>();
						}
						
						this.m_tp.from = fromPos;
						this.m_tp.to = toPos;
						this.m_tp.duration = effectData.effectMoveTime;
						this.m_tp.worldSpace = true;
						// The finish handler destroys the tween and continues the chain.
						EventDelegate.Add(this.m_tp.onFinished, this.onMagicMoveComplete);
						
						// Rewinding first makes a reused tween start again from fromPos.
						this.m_tp.ResetToBeginning();
						this.m_tp.PlayForward();

						return;
					}
				}
			}
			
			this.doMagicStartUITrigger();
		}

		//魔法开始UITrigger
		protected void doMagicStartUITrigger()
		{
			// A UI trigger id of 0 or less, or ignoreUITrigger, skips straight to the use stage.
			if(magicConfig != null && !this.ignoreUITrigger && magicConfig.getStartUITrigger() > 0)
			{
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(magicConfig.getStartUITrigger(), null, this.onMagicStartUITriggerComplete);
			}
			else
			{
				this.doMagicUse();
			}
		}

		//魔法使用
		protected void doMagicUse()
		{
			// doTransportPlayer returns true and waits for a resume, doTriggerAction returns true
			// only when it starts a trigger, and doOpenMagicBox returns false so the chain goes on
			// at once.
			if(this.useFunction != null)
			{
				if(this.useFunction(this.useParam))
				{
					return;
				}
			}

			this.doMagicUseContinue();
		}

		//魔法继续
		protected void doMagicUseContinue()
		{
			// Entry point for every resume; it goes into the end UI trigger stage.
			this.doMagicEndUITrigger();
		}

		//魔法结束UITrigger
		protected void doMagicEndUITrigger()
		{
			// Same skip rules as the start UI trigger, using the end trigger id.
			if(magicConfig != null && !this.ignoreUITrigger && magicConfig.getEndUITrigger() > 0)
			{
				ApplicationControllerCenter.getInstance().guideApplicationcontroller().showUITrigger(magicConfig.getEndUITrigger(), null, this.onMagicEndUITriggerComplete);
			}
			else
			{
				this.doMagicEndEffect();
			}
		}

		//魔法结束特效
		protected void doMagicEndEffect(bool onlyEffect = false)
		{
			if(playEndEffect == true)
			{
				// The end effect data is read only when playEndEffect is set. Location is chosen
				// as in doMagicStartEffect.
				MagicConfigData.MagicEffectData magicEffectData = magicConfig.getEndEffectData();

				if(magicEffectData != null)
				{
					int magicEffectLoc = 0;

					if(magicEffectData.effectLocFrom > 0)
					{
						magicEffectLoc = magicEffectData.effectLocFrom;
					}
					else if(magicEffectData.effectLocTo > 0)
					{
						magicEffectLoc = magicEffectData.effectLocTo;
					}

					if(magicEffectLoc > 0)
					{
						GameObject effect = this.creator(ResourcePath.getEffectPath(magicEffectData.effectName));
						
						if(onlyEffect)
						{
							this.doMagicEffectOnPlayer(magicEffectLoc,//表现位置
							                           effect,//魔法特效对象
							                           magicEffectData.effectTime,//魔法作用时间
							                           null,//魔法结束回调
							                           null,//UI魔法结束回调
							                           magicEffectData);//特效数据
							
							return;
						}
						else
						{
							if(this.doMagicEffectOnPlayer(magicEffectLoc,//表现位置
							                              effect,//魔法特效对象
							                              magicEffectData.effectTime,//魔法作用时间
							                              this.onMagicEndEffectComplete,//魔法结束回调
							                              this.onMagicEndScreenEffectComplete,//UI魔法结束回调
							                              magicEffectData))//特效数据
							{
								if(this.endEffectFunction !=null)
								{
									this.endEffectFunction(magicEffectData.effectTime);
								}
								
								return;
							}
						}
					}
				}
			}

			// Without a started effect the chain goes straight to the end trigger.
			if(!onlyEffect)
			{
				this.doMagicEndTrigger();
			}
		}

		//魔法结束触发器
		protected void doMagicEndTrigger()
		{
			// When no end trigger point exists, the cast completes at once.
			if(!this.doMagicTriggerOnPlayer(this.magicConfig.getTriggerContainer(), this.magicConfig.getEndTrigger(), this.onMagicEndTriggerComplete))
			{
				this.doMagicAllComplete();
			}
		}

		//魔法结束
		protected void doMagicAllComplete()
		{
			// Captured before clear zeroes magicId, so the notification below still carries it.
			int useMagicId = this.magicId;

			if(this.completeFunction != null)
			{
				// Runs before clear so completion handlers such as doTalkEndTalk and
				// doMagicTriggerEnd can still read m_targetObject.
				this.completeFunction(this.completeParam);
			}

			this.clear();

			// clear does not touch m_ts, so the scale tween is released here.
			if(m_ts != null)
			{
				UIWrapperHelper.instance.destroy(m_ts, false);
				
				m_ts = null;
			}

			AppCC.instance.myPlayerController.setCurUsedMagic(0);

			//解锁自己操作
			ApplicationControllerCenter.getInstance().myPlayerApplicationController().tryEnableOrDisablePlayerControl(this, true, false, true);

			//魔法使用完成
			ApplicationFacade.getInstance().SendNotification("CLIENT_COMPLETE_MAGIC", useMagicId);
		}

		//魔法使用传送门触发器
		protected bool doTransportPlayer(object param)
		{
			// Starts path finding with the transport flag set and the continue notification name
			// attached. It registers for send events of the transport conjure message so a failed
			// send resumes the chain, then returns true so the chain waits.
			int pathID = (int)param;
			
			PathVO pathVO = new PathVO();
			pathVO.pathID = pathID;
			pathVO.transport = true;
			pathVO.notification = "CONTINUE_CURRENT_MAGIC_NOTI";

			ApplicationControllerCenter.getInstance().keepConnectionApplicationController().registerMsgSendEventListener(MSG_ID_CONJURE_TP, this);//增加消息监听
			
			ApplicationFacade.getInstance().SendNotification("TRY_FIND_PATH", pathVO);

			return true;
		}

		//压平角色身体
		protected void doFlattenPlayer(float time)
		{
			// Blocks global UI input and the control panel until doUnFlattenPlayer runs, and hides
			// the header and projector.
			UIRootWrapper.instance.disableGlobalEvent(this);
			ApplicationFacade.getInstance().SendNotification("DISABLE_CONTROLPANEL");
			myPlayer.showHeaderInfo(false);

			if(myPlayer.getPlayerScript() != null)
			{
				myPlayer.getPlayerScript().setProjectorEnable(false);
			}
			
			GameObject playerAnimation = null;
			Vector3 playerPosition = Vector3.zero;
			
			if(myPlayer.isRoleStyle())
			{
				playerAnimation = myPlayer.getFighter().getPlayerSprite().getAnimationObject();
				if(playerAnimation != null)
				{
					// A tween cached from an earlier cast is reused; otherwise one is found or
					// added on the animation object.
					if(m_ts == null)
					{
						m_ts = playerAnimation.GetComponent<TweenScale>();
					}
					
					if(m_ts == null)
					{
						m_ts = playerAnimation.AddComponent<TweenScale>();
					}
					
					playerPosition = playerAnimation.transform.localScale;
					m_ts.from = playerPosition;
					
					// Only x and z are zeroed, keeping height. Example: (1, 1, 1) tweens to (0, 1,
					// 0) over time.
					playerPosition.x = 0f;
					playerPosition.z = 0f;
					m_ts.to = playerPosition;
					m_ts.duration = time;
					m_ts.ResetToBeginning();
					m_ts.PlayForward();
				}
			}
			else
			{
				playerAnimation = myPlayer.getRoleSprite() != null ? myPlayer.getRoleSprite().getAnimationObject() : null;
				if(playerAnimation != null)
				{
					// A non-role player is flattened at once, without a tween.
					playerPosition = playerAnimation.transform.localScale;
					playerPosition.x = 0f;
					playerPosition.z = 0f;
					playerAnimation.transform.localScale = playerPosition;
				}
			}

			List<IPlayer> followers = myPlayer.getFollows();
			if(followers != null && followers.Count > 0)
			{
				IPlayer follower = null;
				for(int i=0,len=followers.Count; i<len; i++)
				{
					follower = followers[i];

					if(follower.getPlayerScript() != null)
					{
						follower.getPlayerScript().setProjectorEnable(false);
					}

					// Followers are always reached through their fighter sprite and are flattened
					// at once.
					playerAnimation = follower.getFighter().getPlayerSprite().getAnimationObject();
					if(playerAnimation != null)
					{
						playerPosition = playerAnimation.transform.localScale;
						playerPosition.x = 0f;
						playerPosition.z = 0f;
						playerAnimation.transform.localScale = playerPosition;
					}
				}
			}
		}

		//还原角色身体
		protected void doUnFlattenPlayer(float time)
		{
			// Shows the header and projector again and scales the caster and followers back to
			// their original scales. Global input and the control panel are re-enabled at the end.
			myPlayer.showHeaderInfo(true);

			if(myPlayer.getPlayerScript() != null)
			{
				myPlayer.getPlayerScript().setProjectorEnable(true);
			}
			
			Vector3 playerOriginalScale = myPlayer.getPlayerAniOriginalScale();
			if(myPlayer.isRoleStyle())
			{
				Vector3 playerPosition;
				GameObject playerAnimation = myPlayer.getFighter().getPlayerSprite().getAnimationObject();
				if(playerAnimation != null)
				{
					if(m_ts == null)
					{
						m_ts = playerAnimation.GetComponent<TweenScale>();
					}
					
					if(m_ts == null)
					{
						m_ts = playerAnimation.AddComponent<TweenScale>();
					}
					
					playerPosition = playerAnimation.transform.localScale;
					// Snaps to flat first, so the tween always starts from x and z at 0 even if
					// the flatten never ran.
					if(playerPosition.x != 0 || playerPosition.z != 0)
					{
						playerPosition.x = 0f;
						playerPosition.z = 0f;
						playerAnimation.transform.localScale = playerPosition;
					}
					
					m_ts.from = playerPosition;
					m_ts.to = playerOriginalScale;
					m_ts.duration = time;
					m_ts.ResetToBeginning();
					m_ts.PlayForward();
				}

				List<IPlayer> followers = myPlayer.getFollows();
				if(followers != null && followers.Count > 0)
				{
					IPlayer follower = null;
					for(int i=0,len=followers.Count; i<len; i++)
					{
						// Clearing m_ts makes each follower look up its own tween. After the loop
						// m_ts refers to the last follower's tween, and that is the one
						// doMagicAllComplete destroys.
						m_ts = null;
						
						follower = followers[i];

						if(follower.getPlayerScript() != null)
						{
							follower.getPlayerScript().setProjectorEnable(true);
						}
						
						playerOriginalScale = follower.getPlayerAniOriginalScale();
						
						playerAnimation = follower.getFighter().getPlayerSprite().getAnimationObject();
						if(playerAnimation != null)
						{
							playerPosition = playerAnimation.transform.localScale;
							if(playerPosition.x != 0 || playerPosition.z != 0)
							{
								playerPosition.x = 0f;
								playerPosition.z = 0f;
								playerAnimation.transform.localScale = playerPosition;
							}
							
							if(m_ts == null)
							{
								m_ts = playerAnimation.GetComponent<TweenScale>();
							}
							
							if(m_ts == null)
							{
								m_ts = playerAnimation.AddComponent<TweenScale>();
							}
							
							m_ts.from = playerPosition;
							m_ts.to = playerOriginalScale;
							// A zero duration with a delay makes each follower snap back once the
							// caster's tween time has passed.
							m_ts.duration = 0f;
							m_ts.delay = time;
							m_ts.ResetToBeginning();
							m_ts.PlayForward();
						}
					}
				}
			}
			else
			{
				// A non-role caster and its followers are restored at once, without tweens.
				GameObject playerAnimation = myPlayer.getRoleSprite() != null ? myPlayer.getRoleSprite().getAnimationObject() : null;
				
				if(playerAnimation != null)
				{
					playerAnimation.transform.localScale = playerOriginalScale;
				}

				List<IPlayer> followers = myPlayer.getFollows();
				if(followers != null && followers.Count > 0)
				{
					IPlayer follower = null;
					for(int i=0,len=followers.Count; i<len; i++)
					{
						follower = followers[i];

						if(follower.getPlayerScript() != null)
						{
							follower.getPlayerScript().setProjectorEnable(true);
						}

						playerOriginalScale = follower.getPlayerAniOriginalScale();
						
						playerAnimation = follower.getFighter().getPlayerSprite().getAnimationObject();
						if(playerAnimation != null)
						{
							playerAnimation.transform.localScale = playerOriginalScale;
						}
					}
				}
			}

			UIRootWrapper.instance.enableGlobalEvent(this);
			ApplicationFacade.getInstance().SendNotification("ENABLE_CONTROLPANEL");
		}

		//重置模型大小
		protected bool doResetPlayerScale(object param)
		{
			//改变角色尺寸的魔法（传送门）不受特殊场景影响，统一需要重置尺寸
			if(myPlayer != null)
			{
				if(myPlayer.getPlayerScript() != null)
				{
					myPlayer.getPlayerScript().setProjectorEnable(true);
				}

				GameObject playerAnimation = null;
				
				if(myPlayer.isRoleStyle())
				{
					playerAnimation = myPlayer.getFighter().getPlayerSprite().getAnimationObject();
				}
				else
				{
					playerAnimation = myPlayer.getRoleSprite() != null ? myPlayer.getRoleSprite().getAnimationObject() : null;
				}
				
				if(playerAnimation != null)
				{
					playerAnimation.transform.localScale = Vector3.one;
				}

				List<IPlayer> followers = myPlayer.getFollows();
				if(followers != null && followers.Count > 0)
				{
					IPlayer follower = null;
					for(int i=0,len=followers.Count; i<len; i++)
					{
						follower = followers[i];

						if(follower.getPlayerScript() != null)
						{
							follower.getPlayerScript().setProjectorEnable(true);
						}

						playerAnimation = follower.getFighter().getPlayerSprite().getAnimationObject();
						if(playerAnimation != null)
						{
							playerAnimation.transform.localScale = Vector3.one;
						}
					}
				}
			}

			return false;
		}

		//招财魔法完成
		protected bool doZhaoCai(object param)
		{
			// Raises the start and then the complete event for the same guide key, back to back.
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideStart("MAGIC_ZHAOCAI_COMPLETE");
			
			ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("MAGIC_ZHAOCAI_COMPLETE");
			
			return false;
		}

		//魔法使用作为触发NPC对话条件
		protected void doUseMagicTaskTalktoNpc(int npcID,int magicID)
		{
			// Key is the NPC id and value is the magic id.
			KeyValueVO npcVO = new KeyValueVO(0,0);
			npcVO.m_key = npcID;  //NPC ID
			npcVO.m_value = magicID; // 魔法ID

			ApplicationFacade.getInstance().SendNotification("TALK_NPC_TASK_MAGIC_DO",npcVO);
		}

		//魔法结束通知（对话）
		protected bool doTalkEndTalk(object param)
		{
			// Hides the target's areas and announces the end of the talk with the NPC id from
			// completeParam.
			if(this.m_targetObject != null)
			{
				this.m_targetObject.hideAreas();
			}
			
			ApplicationFacade.getInstance().SendNotification("NPC_TALK_END_TALK", param);

			return true;
		}

		//寻路魔法阶段触发器内的动作
		protected bool doMagicTriggerEnd(object param)
		{
			// For a magic NPC it hides the prompt object and commits the NPC's task when its task
			// id is positive. Any other target only has its areas hidden.
			if(this.m_targetObject != null)
			{
				this.m_targetObject.hideAreas();

				if(this.m_targetObject is MagicNPCObject)//魔法npc
				{
					if((this.m_targetObject as MagicNPCObject).doPrompt != null)
					{
						(this.m_targetObject as MagicNPCObject).doPrompt.SetActive(false);
					}
					//魔法npc触发动作执行
					if((this.m_targetObject as MagicNPCObject).taskId > 0)
					{
						ApplicationFacade.getInstance().SendNotification("COMMIT_TASK_DO", (this.m_targetObject as MagicNPCObject).taskId);
					}
				}
			}

			return true;
		}

		//开启宝箱魔法
		protected bool doOpenMagicBox(object param)
		{
			// In the city only the box id is sent; elsewhere the current copy id is sent with the
			// box id.
			if(GlobalStateCenter.getInstance().getGlobalStateBool(GlobalStateCenter.StateType.IN_CITY))
			{
				ApplicationFacade.getInstance().SendNotification("OPEN_MAGIC_BOX_DO", param);
			}
			else
			{
				KeyValueVO msg = new KeyValueVO(0,0); 
				msg.m_key = ApplicationControllerCenter.getInstance().battleApplicationController().getCurrentCopyId();
				msg.m_value = (int)param;

				ApplicationFacade.getInstance().SendNotification("OPEN_COPY_BOX_DO",msg);
			}

			return false;
		}

		//查询宝箱对应的NPC，打开宝箱
		protected void doSearchMagicBox(object param)
		{
			// Takes the first static NPC whose id matches the box's map NPC. With no config or no
			// match, m_targetObject keeps its value, which activeMagic has just reset to null.
			int boxId = (int)param;
			MagicBoxConfigData boxConfig = ConfigDataManagerCenter.getInstance().getData(CONFIG_TYPE_MAGIC_BOX, boxId) as MagicBoxConfigData;
			if(boxConfig != null)
			{
				int mapNpcId = boxConfig.getMapNpc();
				List<ISceneNPCObject> staticNPCs = ApplicationControllerCenter.getInstance().terrainApplicationController().getStaticNPCs();
				if(staticNPCs != null && staticNPCs.Count > 0)
				{
					for(int i=0,len=staticNPCs.Count; i<len; i++)
					{
						if(staticNPCs[i].getNPCID() == mapNpcId)
						{
							this.m_targetObject = staticNPCs[i];
							break;
						}
					}
				}
			}
		}

		//触发动作
		protected bool doTriggerAction(object param)
		{
			// Starts the magic NPC's own trigger with the caster's fighter; its completion resumes
			// the chain through continueMagic. Returns false when there is no such trigger, so
			// doMagicUse continues at once.
			if(this.m_targetObject != null && this.m_targetObject is MagicNPCObject && (this.m_targetObject as MagicNPCObject).magicTrigger != null)
			{
				TriggerManager.instance.startTriggerWith(TRIGGER_TYPE_MAGIC_MOVE,
				                                         (this.m_targetObject as MagicNPCObject).magicTrigger,
				                                         myPlayer.getFighter(),
				                                         this.onTriggerActionComplete);

				return true;
			}

			return false;
		}

		//触发动作完成
		protected void onTriggerActionComplete(SceneTriggerPoint point, object param)
		{
			this.continueMagic();
		}


		//魔法开始触发器完成
		protected void onMagicStartTriggerComplete(SceneTriggerPoint point, object param)
		{
			this.doMagicStartEffect();
		}
		
		//魔法起始特效完成
		protected void onMagicStartEffectComplete(GameObject go, object param)
		{
			// param is cast to effect data; anything else becomes null, and doMagicMove then skips
			// the tween.
			this.doMagicMove(go, param as MagicConfigData.MagicEffectData);
		}
		
		//魔法起始特效完成（UI魔法）
		protected void onMagicStartScreenEffectComplete(UIAbstractEffectHookWrapper wrapper)
		{
			// Screen effects carry their effect data through the hook's param, set in
			// doMagicEffectOnPlayer.
			this.doMagicMove(wrapper.gameObject, wrapper.getParam() as MagicConfigData.MagicEffectData);
		}

		//魔法移动完成
		protected void onMagicMoveComplete()
		{
			// The move tween is destroyed here, so each move adds or finds a fresh one.
			if(this.m_tp != null)
			{
				UIWrapperHelper.instance.destroy(m_tp, false);
				
				m_tp = null;
			}

			this.doMagicStartUITrigger();
		}

		//魔法开始UITrigger完成
		protected void onMagicStartUITriggerComplete(object param)
		{
			this.doMagicUse();
		}

		//魔法结束UITrigger完成
		protected void onMagicEndUITriggerComplete(object param)
		{
			this.doMagicEndEffect();
		}

		//魔法结束特效完成
		protected void onMagicEndEffectComplete(GameObject go, object param)
		{
			this.doMagicEndTrigger();
		}

		//魔法结束特效完成（UI魔法）
		protected void onMagicEndScreenEffectComplete(UIAbstractEffectHookWrapper wrapper)
		{
			this.doMagicEndTrigger();
		}

		//魔法结束触发器完成
		protected void onMagicEndTriggerComplete(SceneTriggerPoint point, object param)
		{
			this.doMagicAllComplete();
		}


		////////////////////////////////////步骤辅助

		//执行魔法在玩家身上的SceneTrigger（第一组：魔法使用者身上，第二组：魔法使用的目标身上）
		protected bool doMagicTriggerOnPlayer(string container, string trigger, UIStatic.UIDelegate<SceneTriggerPoint, object> callback)
		{
			// Finds the guide target by container and trigger name, preferring its realTarget
			// object. It returns true only when a SceneTriggerPoint was started, so the caller
			// waits for the callback.
			GuideTarget target = ApplicationControllerCenter.getInstance().guideApplicationcontroller().getGuideTarget(container, trigger);
			if(target != null)
			{
				GameObject targetObject = target.realTarget != null ? target.realTarget : target.gameObject;
				SceneTriggerPoint point = targetObject.GetComponent<SceneTriggerPoint>();
				if(point != null)
				{
					TriggerManager.instance.startTriggerWith(TRIGGER_TYPE_MAGIC_MOVE, point, myPlayer.getFighter(), callback);
					
					return true;
				}
			}
			
			return false;
		}

		//执行魔法特效在玩家身上的特效
		protected bool doMagicEffectOnPlayer(int loc,//表现位置
		                                     GameObject effect,//魔法特效对象
		                                     float time,//魔法作用时间
		                                     UIStatic.UIDelegate<GameObject, object> onPlayerCallback,//魔法结束回调
		                                     UIStatic.UIDelegate<UIAbstractEffectHookWrapper> onScreenCallback,//UI魔法结束回调
		                                     MagicConfigData.MagicEffectData effectData)//特效数据
		{
			// Returns false for a missing effect or a time of 0 or less, so the caller continues
			// synchronously.
			if(effect == null)
			{
				return false;
			}

			if(time <= 0)
			{
				return false;
			}


			//特效朝向镜头
			if(effect != null && effectData.effectFaceCamera && Camera.main != null)
			{
				Vector3 rotation = Camera.main.transform.eulerAngles;
				effect.transform.localEulerAngles = new Vector3(0, rotation.y, rotation.z);
			}
			
			//1..在身体，2..在头部，3..在脚部，4..在目标身体，5..在目标头部，6..在目标脚部
			switch(loc)
			{
			// Only loc 1 to 9 have cases here.
			case 1:
				myPlayer.showBodyMagicEffect(effect, time, true, onPlayerCallback, effectData);

				break;
			case 3:
				myPlayer.showFootMagicEffect(effect, time, true, onPlayerCallback, effectData);

				break;
			case 2:
				myPlayer.showHeadMagicEffect(effect, time, true, onPlayerCallback, effectData);

				break;
			case 4:
				// Target locations prefer m_targetPlayer over m_targetObject, and return false
				// when neither is set.
				if(m_targetPlayer == null && m_targetObject == null)
				{
					return false;
				}
				if(m_targetPlayer != null)
				{
					m_targetPlayer.showBodyMagicEffect(effect, time, true, onPlayerCallback, effectData);
				}
				else if(m_targetObject != null)
				{
					m_targetObject.showBodyMagicEffect(effect, time, true, onPlayerCallback, effectData);
				}
				break;
			case 6:
				if(m_targetPlayer == null && m_targetObject == null)
				{
					return false;
				}
				if(m_targetPlayer != null)
				{
					m_targetPlayer.showFootMagicEffect(effect, time, true, onPlayerCallback, effectData);
				}
				else if(m_targetObject != null)
				{
					m_targetObject.showFootMagicEffect(effect, time, true, onPlayerCallback, effectData);
				}
				break;
			case 5:
				if(m_targetPlayer == null && m_targetObject == null)
				{
					return false;
				}
				if(m_targetPlayer != null)
				{
					m_targetPlayer.showHeadMagicEffect(effect, time, true, onPlayerCallback, effectData);
				}
				else if(m_targetObject != null)
				{
					m_targetObject.showHeadMagicEffect(effect, time, true, onPlayerCallback, effectData);
				}
				break;
			//ScreenUI的特效播放完自动调用舞台魔法结束剧情的回调
			case 7://在整个屏幕中央
				// Screen effects are shown under the UI root with a hook that calls
				// onScreenCallback when playback ends; the player callback is not used for these
				// cases.
				UIEffectHookWrapper centerHook = effect.GetComponent<UIEffectHookWrapper>();
				if(centerHook == null)
				{
					centerHook = effect.AddComponent<UIEffectHookWrapper>();
				}
				
				UIRootWrapper.instance.showUI(effect, UIWidget.Pivot.Center);
				
				effect.transform.localPosition = Vector3.zero;
				
				// The effect data set here is what the screen completion handlers read back
				// through getParam.
				centerHook.setParam(effectData);
				
				centerHook.play(time, string.Empty, onScreenCallback);
				
				break;
			case 8://在屏幕上面
				UIEffectHookWrapper topHook = effect.GetComponent<UIEffectHookWrapper>();
				if(topHook == null)
				{
					topHook = effect.AddComponent<UIEffectHookWrapper>();
				}
				
				UIRootWrapper.instance.showUI(effect, UIWidget.Pivot.Center);
				
				// Half the UI height upward. Example: a height of 640 gives y = 320, with z at 1.
				effect.transform.localPosition = new Vector3(0f, GameCommonInfo.GAME_UI_HEIGHT * 0.5f, 1f);
				
				topHook.setParam(effectData);
				
				topHook.play(time, string.Empty, onScreenCallback);
				
				break;
			case 9://在屏幕下面
				UIEffectHookWrapper bottomHook = effect.GetComponent<UIEffectHookWrapper>();
				if(bottomHook == null)
				{
					bottomHook = effect.AddComponent<UIEffectHookWrapper>();
				}
				
				UIRootWrapper.instance.showUI(effect, UIWidget.Pivot.Center);
				
				// Same offset downward, so a height of 640 gives y = -320.
				effect.transform.localPosition = new Vector3(0f, -GameCommonInfo.GAME_UI_HEIGHT * 0.5f, 1f);
				
				bottomHook.setParam(effectData);
				
				bottomHook.play(time, string.Empty, onScreenCallback);
				
				break;
			}
			
			return true;
		}

		//获取魔法起始位置
		protected bool getMagicEffectLocPosition(int loc, ref Vector3 pos)
		{
			// Body is the position plus half the caster's height, head plus the full height, foot
			// the plain position. Example: caster at (2, 0, 5) with height 1.8 gives (2, 0.9, 5)
			// for loc 1. Target player cases use the caster's height, and a static object uses its
			// own position for all three. Other loc values leave pos unchanged and return true.
			switch(loc)
			{
			case 1:
				pos = myPlayer.getPosition3() + new Vector3(0f, myPlayer.getPlayerHeight() * 0.5f, 0f);
				
				break;
			case 3:
				pos = myPlayer.getPosition3();
				
				break;
			case 2:
				pos = myPlayer.getPosition3() + new Vector3(0f, myPlayer.getPlayerHeight(), 0f);
				
				break;
			case 4:
				if(m_targetPlayer == null && m_targetObject == null)
				{
					return false;
				}
				if(m_targetPlayer != null)
				{
					pos = m_targetPlayer.getPosition3() + new Vector3(0f, myPlayer.getPlayerHeight() * 0.5f, 0f);
				}
				else if(this.m_targetObject != null)
				{
					pos = this.m_targetObject.getPosition();
				}
				break;
			case 6:
				if(m_targetPlayer == null && m_targetObject == null)
				{
					return false;
				}
				if(m_targetPlayer != null)
				{
					pos = m_targetPlayer.getPosition3();
				}
				else if(m_targetObject != null)
				{
					pos = m_targetObject.getPosition();
				}
				break;
			case 5:
				if(m_targetPlayer == null && m_targetObject == null)
				{
					return false;
				}
				if(m_targetPlayer != null)
				{
					pos = m_targetPlayer.getPosition3() + new Vector3(0f, myPlayer.getPlayerHeight(), 0f);
				}
				else if(this.m_targetObject != null)
				{
					pos = this.m_targetObject.getPosition();
				}
				break;
			}
			
			return true;
		}

		public void onMessageSendSuccess(int msgId)
		{

		}

		public void onMessageSendFailed(int msgId)
		{
			// Only a failed transport conjure send is handled. It resumes the chain, but only if
			// the active cast is still the transport magic.
			if(msgId == MSG_ID_CONJURE_TP)
			{
				this.continueMagic(MagicConfigData.mg_chuansong);
			}
		}
	}
}
