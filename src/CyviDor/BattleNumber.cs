/*
 * Pops up floating damage, miss, HP and MP numbers over fighters, drawing digits from a shared
 * number atlas and animating them with one of three shared tween recipes. A static pool keeps a
 * free list and a busy list capped at MAX_NUMBER_COUNT. getCacheNumber hands out a free instance,
 * builds a new one, or steals the oldest busy one, and the tween-complete callback hides the
 * number and returns it to the free list. The style-based showNumber maps a style to a prefix, a
 * header character and a tween slot. The lower-level overload then takes a pooled instance,
 * positions it in UI space and plays that slot's tween.
 */
using System;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// 战斗伤害飘数字
	/// </summary>
	public class BattleNumber : UIWrapper, IUITweenWrapperEventListener
	{
		/// <summary>
		/// None falls into the default branch of the style-based showNumber, which returns without
		/// showing anything; SP has no case there either and is handled the same way.
		/// </summary>
		public enum BNumberStyle
		{
			None,
			SelfBeAttack,
			SelfCritical,
			SelfCriticalEx,
			SelfMiss,
			EnemyBeAttack,
			EnemyCritical,
			EnemyCriticalEx,
			EnemyMiss,
			HP,
			MP,
			SP,
			SelfBeAttackIncrease,
			EnemyBeAttackIncrease
		}

		/// <summary>
		/// Tween recipes shared by every instance, indexed by the data ID constants below; filled
		/// once by initTweenDatas and read by prepareTweens.
		/// </summary>
		private static UITweenDataQueue[] m_tweenDataArr = null;

		/// <summary>
		/// Several IDs share a value, so all styles map onto three slots: 0 is the curve-and-bounce
		/// recipe, 1 the short rise-and-fade recipe, and 2 the HP recipe, which MP uses too.
		/// </summary>
		public const int TOTAL_TWEEN_DATA_COUNT = 3;
		public const int SelfBeAttackDataID     = 0;
		public const int SelfBeAttackData2ID    = 1;
		public const int SelfCriticalDataID     = 1;
		public const int SelfCriticalExDataID   = 1;
		public const int SelfMissDataID         = 1;
		public const int EnemyBeAttackDataID    = 1;
		public const int EnemyBeAttackData2ID   = 0;
		public const int EnemyCriticalDataID    = 1;
		public const int EnemyCriticalExDataID  = 1;
		public const int EnemyMissDataID        = 1;
		public const int HpDataID               = 2;
		public const int MpDataID               = 2;

		/// <summary>
		/// One tween wrapper per data slot, created by prepareTweens on this instance's game
		/// object; m_currentTween is whichever one playTween last started.
		/// </summary>
		private UITweenQueueWrapper[] m_tweenWrappers = null;
		private UITweenQueueWrapper m_currentTween = null;

		/// <summary>
		/// The atlas lives in one static proxy shared by all numbers; preCreate reads it when
		/// building digit sprites, so sprites built before it is set get whatever value it held
		/// then.
		/// </summary>
		private static NumberAtlasProxy m_numberProxy = new NumberAtlasProxy();
		public static UIAtlas NumberAtlas
		{
			get
			{
				return m_numberProxy.uiAltas;
			}

			set
			{
				m_numberProxy.uiAltas = value;
			}
		}

		/// <summary>
		/// Digit sprites prebuilt by preCreate, MAX_NUMBER_SPRITE of them, and passed to
		/// UIUtility.sortNumberText each time a value is shown.
		/// </summary>
		private List<UISpriteWrapper> m_numberSprites = new List<UISpriteWrapper>();
		public static int MAX_NUMBER_SPRITE = 4;

		/// <summary>
		/// Pool cap: initCacheNumbers prewarms this many, and getCacheNumber stops creating new
		/// instances once the busy list reaches it. The free list is used as a stack, while the
		/// busy list runs from the oldest handout to the newest.
		/// </summary>
		public static int MAX_NUMBER_COUNT = 18;
		private static List<BattleNumber> m_freeNumberList = new List<BattleNumber>();
		private static List<BattleNumber> m_busyNumberList = new List<BattleNumber>();

		public static void initCacheNumbers()
		{
			// The pool is already filled, so a second call adds nothing.
			if (m_freeNumberList.Count > 0)
			{
				return;
			}

			for (int i = 0; i < MAX_NUMBER_COUNT; i ++)
			{
				BattleNumber number = createCacheNumber();
				// Outside the editor each prewarmed number is attached through the UI root and
				// parked at GameCommonInfo.faraway so it stays out of view until used.
				if (!GameCommonInfo.bGameEditor)
				{
					UIRootWrapper.instance.showDynamicNumber(number.gameObject,0,0);
					number.setPosition(GameCommonInfo.faraway);
				}

				m_freeNumberList.Add(number);
			}
		}

		/// <summary>
		/// Builds one instance. In the editor it is parented under the scene's UIRoot and given
		/// that root's layer, and the UICamera is looked up if none is cached. prepareTweens reads
		/// the shared tween data, so initTweenDatas runs first; it does nothing after its first
		/// call.
		/// </summary>
		protected static BattleNumber createCacheNumber()
		{
			BattleNumber number = NGUITools.AddChild<BattleNumber>(null);
			if (GameCommonInfo.bGameEditor)
			{
				UIRoot uiRoot = UnityEngine.Object.FindObjectOfType<UIRoot>();
				if (uiRoot != null)
				{
					if (GameCommonInfo.mainUICamera == null)
					{
						GameCommonInfo.mainUICamera = UnityEngine.Object.FindObjectOfType<UICamera>();
					}

					if (uiRoot != null)
					{
						number.gameObject.layer = uiRoot.gameObject.layer;
						number.transform.parent = uiRoot.transform;
					}
				}
			}

			initTweenDatas();

			number.preCreate();
			number.prepareTweens();
			return number;
		}

		/// <summary>
		/// Three cases: pop the last free instance; if none is free and fewer than MAX_NUMBER_COUNT
		/// are busy, create one; otherwise reuse the oldest busy instance, move it to the newest
		/// end and kill its running tween so it can be restarted. Example: with 18 busy and none
		/// free, busy[0] is reused.
		/// </summary>
		public static BattleNumber getCacheNumber()
		{
			BattleNumber number = null;

			if (m_freeNumberList.Count > 0)
			{
				number = m_freeNumberList[m_freeNumberList.Count - 1];
				m_freeNumberList.RemoveAt(m_freeNumberList.Count - 1);

				m_busyNumberList.Add(number);
			}
			else if (m_busyNumberList.Count < MAX_NUMBER_COUNT)
			{
				number = createCacheNumber();
				m_busyNumberList.Add(number);
			}
			else
			{
				number = m_busyNumberList[0];
				m_busyNumberList.RemoveAt(0);
				m_busyNumberList.Add(number);

				// A null entry has already been rotated to the end of the busy list, and the
				// lookup is retried.
				if (number == null)
				{
					return getCacheNumber();
				}

				UITweenHelper.instance.killTween(number.gameObject);
			}

			return number;
		}

		/// <summary>
		/// Moves an instance from busy to free. The Contains check keeps it from appearing twice in
		/// the free list when it is recycled more than once, such as by recycleBusyNumbers and then
		/// by the tween callback.
		/// </summary>
		public static void recycleCacheNumber(BattleNumber num)
		{
			int index = m_busyNumberList.IndexOf(num);
			if (index != -1)
			{
				m_busyNumberList.RemoveAt(index);
			}

			if (!m_freeNumberList.Contains(num))
			{
				m_freeNumberList.Add(num);
			}
		}

		/// <summary>
		/// Drops an instance from both lists without adding it anywhere; onDestroyInner calls it so
		/// a destroyed number is not handed out again.
		/// </summary>
		public static void clearCacheNumber(BattleNumber num)
		{
			int index = m_busyNumberList.IndexOf(num);
			if (index != -1)
			{
				m_busyNumberList.RemoveAt(index);
			}

			index = m_freeNumberList.IndexOf(num);
			if (index != -1)
			{
				m_freeNumberList.RemoveAt(index);
			}
		}

		/// <summary>
		/// Returns every busy number to the free list at once: each is stopped, restored to full
		/// alpha and hidden. Each one leaves the busy list first, so recycleCacheNumber only has to
		/// add it to the free list.
		/// </summary>
		public static void recycleBusyNumbers()
		{
			if (m_busyNumberList.Count > 0)
			{
				BattleNumber number = null;
				while (m_busyNumberList.Count > 0)
				{
					number = m_busyNumberList[m_busyNumberList.Count - 1];
					m_busyNumberList.RemoveAt(m_busyNumberList.Count - 1);

					number.stopTweens();
					number.reset();
					number.hide();

					recycleCacheNumber(number);
				}
			}
		}

		/// <summary>
		/// Empties both lists and kills each instance's tween wrappers. With destroy true the
		/// objects are destroyed as well; otherwise they simply leave the pool. Later,
		/// getCacheNumber creates fresh instances, and initCacheNumbers can prewarm again because
		/// the free list is empty.
		/// </summary>
		public static void clearCacheNumbers(bool destroy)
		{
			if (m_busyNumberList.Count > 0)
			{
				BattleNumber number = null;
				while (m_busyNumberList.Count > 0)
				{
					number = m_busyNumberList[m_busyNumberList.Count - 1];
					m_busyNumberList.RemoveAt(m_busyNumberList.Count - 1);

					number.killTweens();

					if (destroy)
					{
						UIWrapperHelper.instance.destroy(number, true);
					}
				}
			}

			if (m_freeNumberList.Count > 0)
			{
				BattleNumber number = null;
				while (m_freeNumberList.Count > 0)
				{
					number = m_freeNumberList[m_freeNumberList.Count - 1];
					m_freeNumberList.RemoveAt(m_freeNumberList.Count - 1);

					number.killTweens();

					if (destroy)
					{
						UIWrapperHelper.instance.destroy(number, true);
					}
				}
			}
		}

		/// <summary>
		/// Maps a style to the prefix, header character and tween slot for the lower-level
		/// overload. Example: EnemyBeAttack gives slot 0, prefix "A" and a random offset; HP with
		/// -35 gives slot 2, prefix "HP", header '-' and the value 35.
		/// </summary>
		public static void showNumber(BNumberStyle style,int number,IFightPlayer owner)
		{
			int dataIndex = -1;			
			string prefix = string.Empty;
			char numHeader = (char)0;
			bool needRandom = false;

			switch (style)
			{
				case BNumberStyle.SelfBeAttack:
					{
						dataIndex = SelfBeAttackData2ID;
						prefix = "BA";
					}
					break;
				case BNumberStyle.SelfCritical:
					{
						dataIndex = SelfCriticalDataID;
						numHeader = 'T';
						prefix = "AC";
					}
					break;
				case BNumberStyle.SelfCriticalEx:
					{
						dataIndex = SelfCriticalExDataID;
						prefix = "BA";
					}
					break;
				case BNumberStyle.SelfMiss:
					{
						dataIndex = SelfMissDataID;
						numHeader = 'N';
						// Miss styles show only their header character. int.MinValue marks that no
						// digits are wanted, and the non-zero header keeps the overload's early
						// return from firing.
						number = int.MinValue;
					}
					break;                
				case BNumberStyle.EnemyBeAttack:
					{
						dataIndex = EnemyBeAttackData2ID;
						prefix = "A";
						needRandom = true;
					}
					break;
				case BNumberStyle.EnemyCritical:
					{
						dataIndex = EnemyCriticalDataID;
						numHeader = 'T';
						prefix = "AC";
					}
					break;
				case BNumberStyle.EnemyCriticalEx:
					{
						dataIndex = EnemyCriticalExDataID;
						numHeader = 'T';
						prefix = "AE";
					}
					break;
				case BNumberStyle.EnemyMiss:
					{
						dataIndex = EnemyMissDataID;
						numHeader = 'M';
						number = int.MinValue;
					}
					break;
				case BNumberStyle.HP:
					{
						dataIndex = HpDataID;
						prefix = "HP";
						// HP and MP always carry a sign header; the value is made positive so only
						// the header shows the sign.
						if (number < 0)
						{
							numHeader = '-';
							number = -number;
						}
						else
						{
							numHeader = '+';
						}
					}
					break;

				case BNumberStyle.MP:
					{
						dataIndex = MpDataID;
						prefix = "MP";

						if (number < 0)
						{
							numHeader = '-';
							number = -number;
						}
						else
						{
							numHeader = '+';
						}
					}
					break;

				case BNumberStyle.SelfBeAttackIncrease:
                {
                    dataIndex = SelfBeAttackData2ID;
                    prefix = "AC";
                }
				break;

				case BNumberStyle.EnemyBeAttackIncrease:
                {
                    dataIndex = EnemyBeAttackDataID;
                    prefix = "AC";
                }
				break;
				// None, SP and any other value return here without showing a number.
				default:
					return;
			}

			showNumber(prefix, numHeader, number, dataIndex, owner, needRandom);
		}
		
		/// <summary>
		/// Builds the three shared recipes once; later calls find the array already set and return.
		/// </summary>
		public static void initTweenDatas()
		{
			if (m_tweenDataArr == null)
			{
				m_tweenDataArr = new UITweenDataQueue[TOTAL_TWEEN_DATA_COUNT];
				
				//初始化伤害
				m_tweenDataArr[SelfBeAttackDataID] = createSelfBeAttackData();
				m_tweenDataArr[SelfBeAttackData2ID] = createSelfBeAttackData2();
				
				
				//初始化HP 和 MP
				m_tweenDataArr[HpDataID] = createHPData();
			}
		}
		
		/// <summary>
		/// Slot 0 recipe, played in order. First a curved move toward (80, -30) over 1 s with apex
		/// (0, 60). Then a group scaling 0 to 1.5 over 0.6 s and 0 to 1 over 0.4 s. Last, a 0.3 s
		/// fade to zero after a 0.7 s delay. Every move axis is flagged Current.
		/// </summary>
		public static UITweenDataQueue createSelfBeAttackData()
		{
			UITweenDataQueue sequence = new UITweenDataQueue();
			sequence.setQueueType(UITweenDataQueue.QueueType.Order);
			
			//上
			UITweenData tween = null;
			
			tween = new UITweenData(UITweenData.TweenType.PositionCurve);
			tween.fromCurrentX = UITweenData.TweenFromType.Current;
			tween.fromCurrentY = UITweenData.TweenFromType.Current;
			tween.fromCurrentZ = UITweenData.TweenFromType.Current;
			tween.toCurrentX = UITweenData.TweenFromType.Current;
			tween.toCurrentY = UITweenData.TweenFromType.Current;
			tween.toCurrentZ = UITweenData.TweenFromType.Current;
			
			tween.setFrom(new UnityEngine.Vector3(0,0,0));
			tween.setTo(new UnityEngine.Vector3(80, -30, 0));
			tween.setApex(new UnityEngine.Vector3(0, 60, 0));
			
			tween.duration = (1.0f);
			tween.ignoreTimeScale = false;
			sequence.addData(tween);
			
			//下   放大然后跳动
			UITweenDataQueue jumpGroup = new UITweenDataQueue();
			tween = new UITweenData(UITweenData.TweenType.Scale);
			tween.fromCurrentX = UITweenData.TweenFromType.Current;
			tween.fromCurrentY = UITweenData.TweenFromType.Current;
			tween.fromCurrentZ = UITweenData.TweenFromType.Current;
			tween.setFrom(new UnityEngine.Vector3(0,0,0));
			tween.setTo(new UnityEngine.Vector3(1.5f,1.5f,1.5f));
			tween.duration = (0.6f);
			tween.ignoreTimeScale = false;
			jumpGroup.addData(tween);
			
			tween = new UITweenData(UITweenData.TweenType.Scale);
			tween.fromCurrentX = UITweenData.TweenFromType.Current;
			tween.fromCurrentY = UITweenData.TweenFromType.Current;
			tween.fromCurrentZ = UITweenData.TweenFromType.Current;
			tween.setFrom(new UnityEngine.Vector3(0,0,0));
			tween.setTo(new UnityEngine.Vector3(1,1,1));
			tween.duration = (0.4f);
			tween.ignoreTimeScale = false;
			jumpGroup.addData(tween);
			// The scale group is added as a single step of the outer ordered queue; its own queue
			// type is not set here.
			sequence.addData(jumpGroup);
			
			//Disappear
			tween = new UITweenData(UITweenData.TweenType.Alpha);
			tween.fromCurrentX = UITweenData.TweenFromType.Current;
			
			tween.setFrom(0.0f);
			tween.setTo(0.0f);
			tween.duration = (0.3f);
			tween.delay = (0.7f);
			tween.ignoreTimeScale = false;
			
			sequence.addData(tween);
			
			return sequence;
			
		}
		
		/// <summary>
		/// Slot 1 recipe, run abreast: a 0.3 s rise by 40 runs alongside an inner queue that holds
		/// a 0.5 s rise by 20 and a 0.5 s fade to zero.
		/// </summary>
		public static UITweenDataQueue createSelfBeAttackData2()
		{
			UITweenDataQueue sequence = new UITweenDataQueue();
			sequence.setQueueType(UITweenDataQueue.QueueType.Abreast);
			
			//上
			UITweenData tween = null;
			
			tween = new UITweenData(UITweenData.TweenType.Position);
			tween.fromCurrentX = UITweenData.TweenFromType.Current;
			tween.fromCurrentY = UITweenData.TweenFromType.Current;
			tween.fromCurrentZ = UITweenData.TweenFromType.Current;
			tween.toCurrentX = UITweenData.TweenFromType.Current;
			tween.toCurrentY = UITweenData.TweenFromType.Current;
			tween.toCurrentZ = UITweenData.TweenFromType.Current;
			tween.setFrom(new UnityEngine.Vector3(0, 0, 0));
			tween.setTo(new UnityEngine.Vector3(0, 40, 0));
			tween.duration = (0.3f);
			tween.ignoreTimeScale = false;
			sequence.addData(tween);			
			
			//下  然后直接消失
			UITweenDataQueue second = new UITweenDataQueue();
			tween = new UITweenData(UITweenData.TweenType.Position);
			tween.fromCurrentX = UITweenData.TweenFromType.Current;
			tween.fromCurrentY = UITweenData.TweenFromType.Current;
			tween.fromCurrentZ = UITweenData.TweenFromType.Current;
			tween.toCurrentX = UITweenData.TweenFromType.Current;
			tween.toCurrentY = UITweenData.TweenFromType.Current;
			tween.toCurrentZ = UITweenData.TweenFromType.Current;

			tween.setFrom(new UnityEngine.Vector3(0, 0, 0));

			tween.setTo(new UnityEngine.Vector3(0, 20, 0));
			tween.duration = (0.5f);
			tween.ignoreTimeScale = false;

			second.addData(tween);

			//Disappear
			tween = new UITweenData(UITweenData.TweenType.Alpha);
			tween.fromCurrentX = UITweenData.TweenFromType.Current;
			tween.setFrom(0.0f);
			tween.setTo(0.0f);
			tween.duration = (0.5f);
			tween.ignoreTimeScale = false;

			second.addData(tween);

			sequence.addData(second);
			
			return sequence;			
		}
		
		
		/// <summary>
		/// Slot 2 recipe, played in order: a 0.8 s rise by 20, then a 0.5 s fade to zero after a
		/// 0.3 s delay.
		/// </summary>
		public static UITweenDataQueue createHPData()
		{
			//附加飞升飘出，消失
			UITweenDataQueue sequence = new UITweenDataQueue();
			sequence.setQueueType(UITweenDataQueue.QueueType.Order);
			
			//上
			UITweenData tween = null;
			
			tween = new UITweenData(UITweenData.TweenType.Position);
			tween.fromCurrentX = UITweenData.TweenFromType.Current;
			tween.fromCurrentY = UITweenData.TweenFromType.Current;
			tween.fromCurrentZ = UITweenData.TweenFromType.Current;
			tween.toCurrentX = UITweenData.TweenFromType.Current;
			tween.toCurrentY = UITweenData.TweenFromType.Current;
			tween.toCurrentZ = UITweenData.TweenFromType.Current;
			tween.setFrom(new UnityEngine.Vector3(0, 0, 0));
			tween.setTo(new UnityEngine.Vector3(0, 20, 0));
			tween.duration = (0.8f);
			tween.ignoreTimeScale = false;
			sequence.addData(tween);			
			
			//Disappear
			tween = new UITweenData(UITweenData.TweenType.Alpha);
			tween.fromCurrentX = UITweenData.TweenFromType.Current;
			tween.setFrom(0.0f);
			tween.setTo(0.0f);
			tween.duration = (0.5f);
			tween.delay = (0.3f);
			tween.ignoreTimeScale = false;
			
			sequence.addData(tween);

			return sequence;			
		}
		
		/// <summary>
		/// Takes a pooled instance, sets its digits and places it above the owner. It returns early
		/// for a null owner, a negative slot, or int.MinValue with no header. The target height is
		/// the owner's position plus its player height and hurt-number offset.
		/// </summary>
		public static void showNumber(string prefix,char numHeader,int num,int dataIndex,IFightPlayer owner, bool needRandom = false)
		{
			if (numHeader == 0 && num == int.MinValue)
			{
				return;
			}

			if (dataIndex < 0)
			{
				return;	
			}
			
			if (owner == null)
			{
				return;
			}
			
			// A pooled instance may still hold the scale, position and faded alpha of its last
			// use, so all three are reset before it is shown.
			BattleNumber battleNumber = BattleNumber.getCacheNumber();
			battleNumber.transform.position = UnityEngine.Vector3.zero;
			battleNumber.transform.localScale = UnityEngine.Vector3.one;
			battleNumber.reset();
			battleNumber.setNumber(prefix,numHeader,num);
			battleNumber.show();
			
			UnityEngine.Vector3 fromPosition = owner.getPosition();
			UnityEngine.Vector3 toPosition = fromPosition;
			
			toPosition.y += owner.getPlayerHeight();
			toPosition.y += owner.getHurtNumberOffsetY();
			
			// Spreads enemy hit numbers: result 1 shifts right 0.35 and up 0.1, result 2 shifts
			// left 0.35, and result 3 shifts up 0.2. Any other result leaves both points
			// unchanged.
			if (needRandom)
			{
				int random = UtilityFunction.rangeInt(1, 3);
				if (random == 1)
				{
					toPosition.x += 0.35f;
					toPosition.y += 0.1f;
					
					fromPosition.x += 0.35f;
					fromPosition.y += 0.1f;
				}
				else if (random == 2)
				{
					toPosition.x += -0.35f;
					fromPosition.x += -0.35f;
				}
				else if (random == 3)
				{
					toPosition.y += 0.2f;
					fromPosition.y += 0.2f;
				}
			}
			
			UnityEngine.Vector3 uiPosition = UnityEngine.Vector3.zero;
			// Projects the raised point first. If that fails it projects the owner point, and if
			// both fail the raw world point is used as the UI position.
			bool ok = UIUtility.worldToUIPosition(toPosition,ref uiPosition);
			
			if (!ok)
			{
				ok = UIUtility.worldToUIPosition(fromPosition,ref uiPosition);
				if (!ok)
				{
					uiPosition = toPosition;
				}
			}
			
			// Depth comes from the raised point's z, truncated and then integer-divided: z 35.6
			// gives 35/10 = 3, and z -7.9 gives -7/10 = 0.
			battleNumber.localDepth = ((int)toPosition.z)/10;
			
			
			// Outside the editor the number is attached through the UI root on every show, as in
			// initCacheNumbers, before its position is set.
			if (!GameCommonInfo.bGameEditor)
			{
				UIRootWrapper.instance.showDynamicNumber(battleNumber.gameObject,0,0);
			}
			battleNumber.setPosition(uiPosition);
			battleNumber.playTween(dataIndex);
		}
		
		
		public void setPosition(UnityEngine.Vector3 v3)
		{
			transform.position = v3;
		}
		
		/// <summary>
		/// Tops up the digit sprites to MAX_NUMBER_SPRITE, left-pivoted from the current atlas.
		/// They keep dontDestroyDisable set until onDispose clears it just before disposing them.
		/// </summary>
		public void preCreate()
		{
			UISpriteWrapper numberSprite = null;
			while(m_numberSprites.Count < MAX_NUMBER_SPRITE)
			{
				numberSprite = UIWrapperCreator.instance.createUISpriteWrapper(gameObject,UIBasicSprite.Type.Sliced,NumberAtlas,string.Empty,true,UIWidget.Pivot.Left);
				numberSprite.dontDestroyDisable = true;
				
				addChild(numberSprite,true);
				m_numberSprites.Add(numberSprite);
			}
		}
		
		/// <summary>
		/// Creates one wrapper per shared recipe, with this instance as the completion listener,
		/// but only when no wrappers exist. killTweens clears the array, so a later call rebuilds
		/// them. It reads m_tweenDataArr, so initTweenDatas must have run first.
		/// </summary>
		public void prepareTweens()
		{
			if (m_tweenWrappers == null)
			{
				m_tweenWrappers = new UITweenQueueWrapper[TOTAL_TWEEN_DATA_COUNT];
				for (int i = 0;i < TOTAL_TWEEN_DATA_COUNT;i ++)
				{
					if (m_tweenWrappers[i] == null)
					{
						m_tweenWrappers[i] = UITweenHelper.instance.createTweenQueueWrapper(gameObject,m_tweenDataArr[i],null,null,null,this,UITweenDefines.RecycleType.Kill);
						m_tweenWrappers[i].preCreate();
					}
				}
			}
		}
		
		/// <summary>
		/// Stops the previous tween before starting the one for dataIndex so the earlier recipe
		/// does not keep animating; dataIndex must be 0 to 2.
		/// </summary>
		public void playTween(int dataIndex)
		{
			if (m_currentTween != null)
			{
				UITweenHelper.instance.stopTween(m_currentTween);
			}
			
			m_currentTween = m_tweenWrappers[dataIndex];
			UITweenHelper.instance.playTween(m_currentTween);
		}
		
		/// <summary>
		/// Stops every wrapper but keeps them for reuse, unlike killTweens.
		/// </summary>
		public void stopTweens()
		{
			m_currentTween = null;
			
			if (m_tweenWrappers != null)
			{
				uint count = (uint)m_tweenWrappers.Length;
				for (uint j = 0; j < count; j ++)
				{
					if (m_tweenWrappers[j] == null)
					{
						continue;
					}
					
					UITweenHelper.instance.stopTween(m_tweenWrappers[j]);
				}
			}
		}
		
		/// <summary>
		/// Stops and recycles every wrapper, then drops the array, leaving the number without
		/// tweens until prepareTweens runs again.
		/// </summary>
		public void killTweens()
		{
			m_currentTween = null;
			
			if (m_tweenWrappers != null)
			{
				uint count = (uint)m_tweenWrappers.Length;
				for (uint j = 0; j < count; j ++)
				{
					if (m_tweenWrappers[j] == null)
					{
						continue;
					}
					
					UITweenHelper.instance.stopTween(m_tweenWrappers[j]);
					m_tweenWrappers[j].doRecycleDirectly();
					m_tweenWrappers[j] = null;
				}

				m_tweenWrappers = null;
			}
		}
		
		/// <summary>
		/// Lays out the prefix, header and digits on the prebuilt sprites through
		/// UIUtility.sortNumberText, passing the shared atlas proxy and the digit sprite list.
		/// </summary>
		public void setNumber(string prefix, char numHeader,int num)
		{
			UIUtility.sortNumberText(prefix,numHeader,num,gameObject,this,m_numberProxy,m_numberSprites,-10.0f,UIWidget.Pivot.Center);
		}
		
		/// <summary>
		/// Restores full alpha, which the fade step of every recipe takes to zero.
		/// </summary>
		public void reset()
		{
			this.localAlpha = 1.0f;
		}
		
		/// <summary>
		/// Removes a destroyed number from both pool lists.
		/// </summary>
		protected override void onDestroyInner()
		{
			base.onDestroyInner();
			clearCacheNumber(this);
		}
		
		/// <summary>
		/// Clears dontDestroyDisable on every digit sprite before disposing them, then empties the
		/// list so preCreate would rebuild it.
		/// </summary>
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			if (m_numberSprites.Count > 0)
			{
				uint numberSpriteCount = (uint)m_numberSprites.Count;
				for (uint i = 0; i < numberSpriteCount; i ++)
				{
					m_numberSprites[(int)i].dontDestroyDisable = false;
				}
			}
			UIWrapperHelper.instance.dispose(m_numberSprites, false, destroy, true);
			m_numberSprites.Clear();
		}

		/// <summary>
		/// Runs when a played recipe finishes: the number is restored to full alpha, hidden and
		/// returned to the free list, freeing its place in the pool.
		/// </summary>
		public void onUITweenWrapperComplete(IUITweenWrapper tween)
		{
			reset();
			hide();
			recycleCacheNumber(this);
		}
		
	}
}
