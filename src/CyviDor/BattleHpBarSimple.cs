using UnityEngine;
using System;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// 简化的血条脚本
	/// </summary>
	public class BattleHpBarSimple : UIWrapper
	{
		/// <summary>
		/// 血条背景图片
		/// </summary>
		public UISpriteWrapper m_background;
		
		/// <summary>
		/// 血条中间图片(用于多余的血量逻辑)
		/// </summary>
		public UISpriteWrapper m_middle;
		
		/// <summary>
		/// 血条前景图片
		/// </summary>
		public UISpriteWrapper m_front;
		
		/// <summary>
		/// 血量闪动的效果
		/// </summary>
		public UISpriteWrapper m_hpFlash;

		/// <summary>
		/// 血量背景底条数量的UI元素
		/// </summary>
		public UILabelWrapper m_hpCountLabel;

		/// <summary>
		/// 血量底条数量的UI元素，前面一个"x"的标记
		/// </summary>
		public UILabelWrapper m_hpCountPrefixLabel;
		
		/// <summary>
		/// 是否为反向的血条
		/// </summary>
		public bool m_reverse;
		
		/// <summary>
		/// 圆角宽度
		/// </summary>
		public float m_roundWidth;
		
		/// <summary>
		/// 默认的血条宽度
		/// </summary>
		public int m_hpDefaultW;
		
		/// <summary>
		/// 默认的血条X轴坐标
		/// </summary>
		public float m_hpDefaultX;

		/// <summary>
		/// 血条单位变化的位置
		/// </summary>
		public List<BattleHpBarCell> m_hpBarCells = new List<BattleHpBarCell>();

		/// <summary>
		/// 不同等级对应的血条值
		/// </summary>
		private List<Vector3> m_suitList = new List<Vector3>();
		
		/// <summary>
		/// 血条图片名称的格式
		/// </summary>
		public const string MONSTER_HP_PREFIX = "MonsterHP{0}";

		/// <summary>
		/// 循环使用的血条图片数量
		/// </summary>
		private int m_hpBarTotal;

		/// <summary>
		/// 血条最大是5段
		/// </summary>
		public const int HP_BAR_COUNT = 5;

		private int m_uid;

		/// <summary>
		/// 血量闪动的时间
		/// </summary>
		public const float HP_FLASH_DURATION = 0.5f;

		/// <summary>
		/// 每段血条的血量
		/// </summary>
		private int m_cellHp;

		/// <summary>
		/// 当前总血量
		/// </summary>
		private int m_totalHp;

		/// <summary>
		/// 所需要血条段数
		/// </summary>
		private int m_totalHpCount;

		/// <summary>
		/// 血量闪动的缓动动画(需要动态添加)
		/// </summary>
		private TweenAlpha m_hpFlashTween;

		/// <summary>
		/// 血条总格数
		/// </summary>
		public const int HP_BAR_SPLIT_TOTAL = 99;
		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
			//		修复当前血量和血条底色不对等的bug(血条底色成功的时候血量还没成功)
			this.m_front.allowSlicedMinWidth = false;
		}

		/// <summary>
		/// 获取和覆盖血条宽度
		/// </summary>
		public override int width
		{
			get
			{
				return m_background.width;
			}
			
			// Width and height always come from the background, so setters are ignored.
			set{}
		}
		
		/// <summary>
		/// 获取和覆盖血条高度
		/// </summary>
		public override int height
		{
			get
			{
				return m_background.height;
			}
			
			set{}
		}

		/// <summary>
		/// 设置是否为反向血条
		/// </summary>
		public void setReverse(bool value)
		{
			m_reverse = value;
		}

		/// <summary>
		/// 初始化血量
		/// </summary>
		public void initSuit()
		{
			m_suitList.Clear();
			m_hpBarTotal = HP_BAR_COUNT;
		}

		/// <summary>
		/// 设置血条的UID(一般为角色的ID)
		/// </summary>
		public bool setUID(int value)
		{
			if( m_uid != value )
			{
				m_uid = value;
				return true;
			}
			return false;
		}

		/// <summary>
		/// 获取血条的UID
		/// </summary>
		public int getUID()
		{
			return m_uid;
		}

		/// <summary>
		/// 设置总血量
		/// </summary>
		/// <param name="total">总血量</param>
		/// <param name="bJudgeReset">是否判断重置血条(同一个值就不重置)</param>
		public void setHp(int total,bool bJudgeReset=false)
		{
			if( bJudgeReset )
			{
				bool totalChanged = (m_totalHp != total);
				m_totalHp = total;
				if( totalChanged )
				resetHP();
			}
			else
			{
				m_totalHp = total;
			}
		}
		
		/// <summary>
		/// 重置血量(高亮为当前值)
		/// <para> 会根据血量上限自动调节单格血量 </para>
		/// <para> <c>每段血条不可以超过100</c> </para>
		/// </summary>
		public void resetHP()
		{
			m_hpBarCells.Clear();
			changeSuit(getSuit(m_totalHp));
			
			if( m_totalHp == 0 )
			{
				hideHPBar(m_middle);
				hideHPBar(m_front);
			}
			else
			{
				int hpValue = m_totalHp;
				int hpMin = 0;
				for(int i=0;i<m_totalHpCount;i++)
				{
					m_hpBarCells.Add(createHPBarCell());
					updateHPBarCell(m_hpBarCells[i],i,ref hpValue,ref hpMin);
				}
				
				if( m_totalHpCount > 0 )
				{
					// The last segment absorbs the integer-division remainder so the segments sum
					// to m_totalHp. Example: 1000 HP over 3 segments gives m_cellHp 333, so
					// segments end at 333, 666, 999, and this stretches the last to 1000 with cell
					// 334.
					m_hpBarCells[m_totalHpCount-1].cell = m_hpBarCells[m_totalHpCount-1].cell + m_totalHp - m_hpBarCells[m_totalHpCount-1].max;
					m_hpBarCells[m_totalHpCount-1].max = m_totalHp;
				}
				
				updateHpChange(m_totalHpCount-1);
			}
			
			m_front.localAlpha = 1.0f;
		}
		
		/// <summary>
		/// 重置为特定值(不会逐格变化,直接到该值)
		/// </summary>
		/// <param name="current">到什么值</param>
		public void resetHPTo(int current)
		{
			resetHP();
			
			// A value at or above the total leaves the bar full.
			if( current >= m_totalHp )
			{
				return;
			}
			
			if( m_hpBarCells.Count > 0 )
			{
				BattleHpBarCell cell = null;
				int count = m_hpBarCells.Count;
				for(int i=count-1;i>=0;i--)
				{
					cell = m_hpBarCells[i];
					if( current < cell.min )
					{
						m_hpBarCells.RemoveAt(i);
					}
					else if( current > cell.max )
					{
						continue;
					}
					else
					{
						updateHpChange(i);
						if( isHPBarVisible(m_front) )
							m_front.width = (int)((float)(current - cell.min) / (cell.max - cell.min) * cell.defaultW);
					}
				}
			}
		}
		
		/// <summary>
		/// 更新血条
		/// </summary>
		/// <param name="value"> 当前血量 </param>
		/// <param name="lastValue"> 上一次血量 </param>
		public void updateHp(int value,int lastValue)
		{
			int changeLastIndex = -1;
			int changeTargetIndex = -1;
			int count = m_hpBarCells.Count;
			
			int hpBarSize = -1;
			float hpBarTweenX = 0;
			List<BattleHpBarCell> toRemove = new List<BattleHpBarCell>();
			bool bPass = false;
			bool bFind = false;
			BattleHpBarCell targetCell = null;
			
			// The scan walks from the top segment down and stops once it has found both the
			// segment holding the target HP and a segment at or below the previous HP. Segments
			// above the previous HP and segments passed with neither value are removed, so the
			// list shrinks as HP drops.
			for(int i=count-1;i>=0;i--)
			{
				if( lastValue > m_hpBarCells[i].max )
				{
					bPass = true;
				}
				
				if( cellContainsHP(m_hpBarCells[i],lastValue) )	//上次的血在该格子中,作为起点格子
				{
					bPass = true;
					if( cellContainsHP(m_hpBarCells[i],value) )	//目标血也在该格子中,为同格子的缓动移动
					{
						targetCell = m_hpBarCells[i];
						bFind = true;
					}
					else	//目标血在其它格子中,
					{
						changeLastIndex = i;
						toRemove.Add(m_hpBarCells[i]);
					}
				}
				else if( cellContainsHP(m_hpBarCells[i],value) )	//目标血在该格子中,作为结束格子
				{
					changeTargetIndex = i;
					targetCell = m_hpBarCells[i];
					bFind = true;
				}
				else
				{
					toRemove.Add(m_hpBarCells[i]);	//无用的血条格子
				}
				
				if( bFind && bPass ) //目标血量递减时,上次所在血量一定位于目标血量以上
				{
					break;	
				}
			}
			
			//移除无用的格子
			if( toRemove.Count > 0 )
			{
				int removeCount = toRemove.Count;
				for(int i=0;i<removeCount;i++)
				{
					m_hpBarCells.Remove(toRemove[i]);
				}
			}
			
			//改变血条
			if( changeLastIndex != -1 || changeTargetIndex != -1 )
			{
				if( changeTargetIndex != -1 )
				{
					changeLastIndex = changeTargetIndex;
				}
				else
				{
					// The previous HP's segment was removed and no target segment was found, so
					// the index steps down one to the segment now on top.
					changeLastIndex = changeLastIndex - 1;
				}
				updateHpChange(changeLastIndex);
			}
			
			//改变单格血格子
			if( targetCell != null )
			{
				cellMove(targetCell,lastValue,value,m_front,ref hpBarSize,ref hpBarTweenX);
			}
			
			//闪动效果
			if( hpBarSize > 0 )
			{
				if( m_hpFlashTween != null )
				{
					m_hpFlashTween.enabled = false;
				}
				// The flash covers the lost width plus both rounded ends.
				m_hpFlash.width = hpBarSize + (int)(m_roundWidth*2);
				m_hpFlash.x = hpBarTweenX;
				
				if( m_hpFlashTween == null )
				{
					m_hpFlashTween = m_hpFlash.gameObject.GetComponent<TweenAlpha>();
				}
				
				// The tween is added once and reused. Disabling it first and resetting it restarts
				// the 0.5 s fade on every hit instead of stacking fades.
				if( m_hpFlashTween == null )
				{
					m_hpFlashTween = m_hpFlash.gameObject.AddComponent<TweenAlpha>();
					m_hpFlashTween.from = 1f;
					m_hpFlashTween.to = 0f;
					m_hpFlashTween.duration = HP_FLASH_DURATION;
					m_hpFlashTween.ignoreTimeScale = true;
				}
				
				m_hpFlashTween.ResetToBeginning();
				m_hpFlashTween.PlayForward();
			}
		}

		/// <summary>
		/// 通知血条发生变化
		/// </summary>
		/// <param name="changeIndex"> 发生变化的格子 </param>
		protected void updateHpChange(int changeIndex)
		{
			if( changeIndex < 0 )
			{
				hideHPBar(m_middle);
				hideHPBar(m_front);
			}
			else if( changeIndex == 0 )
			{
				hideHPBar(m_middle);
				showHPBar(m_front);
				
				if( m_hpBarCells.Count > 0 )
				{
					cellReset(m_hpBarCells[changeIndex],m_front);
				}
			}
			else
			{
				showHPBar(m_middle);
				showHPBar(m_front);
				
				// Index changeIndex-1 is the segment under the top one, and the middle sprite
				// shows it so the next colour appears beneath the draining front.
				if( (changeIndex-1)<m_hpBarCells.Count )
				{
					cellReset(m_hpBarCells[changeIndex-1],m_middle);
					if( changeIndex<m_hpBarCells.Count )
					{
						cellReset(m_hpBarCells[changeIndex],m_front);
					}
				}
			}
			
			setHpCount(m_hpBarCells.Count);
		}

		/// <summary>
		/// 显示血条
		/// </summary>
		protected void showHPBar(UISpriteWrapper spt)
		{
			// Sprites flagged dontDestroyDisable are hidden by setting x scale to 0 instead of
			// being deactivated. isHPBarVisible must check the same way.
			if( spt.dontDestroyDisable )
			{
				spt.scaleX = 1;
			}
			else
			{
				spt.show();
			}
		}

		/// <summary>
		/// 隐藏血条
		/// </summary>
		protected void hideHPBar(UISpriteWrapper spt)
		{
			if( spt.dontDestroyDisable )
			{
				spt.scaleX = 0;
			}
			else
			{
				spt.hide();
			}
		}

		protected bool isHPBarVisible(UISpriteWrapper spt)
		{
			if( spt.dontDestroyDisable )
			{
				return spt.scaleX > 0;
			}
			else
			{
				return spt.visible;
			}
		}

		/// <summary>
		/// 创建一条血条
		/// </summary>
		public BattleHpBarCell createHPBarCell()
		{
			return new BattleHpBarCell{defaultW = m_hpDefaultW, defaultX = m_hpDefaultX };
		}

		/// <summary>
		/// 切换格子(情况由单个格子单位变化的格子)
		/// </summary>
		/// <param name="cell"> 切换的格子 </param>
		/// <param name="index"> 格子的下标(用于判定备用资源,切换次数多了就需要用备用资源间隔替代初级格子) </param>
		/// <param name="hpValue"> 当前剩余的总血量</param>
		/// <param name="hpMin"> 这里面的血量的范围最小值  </param>
		public void updateHPBarCell(BattleHpBarCell cell,int index,ref int hpValue,ref int hpMin)
		{
			cell.index = index;
			if( index == 0 )	//第0索引时为 MonsterHP1
			{
				cell.spriteName = string.Format(MONSTER_HP_PREFIX,index+1);
			}
			else
			{
				// Indexes above 0 cycle through sprites 2..m_hpBarTotal, and sprite 1 is kept for
				// the bottom segment. With m_hpBarTotal 5, index 1 maps to sprite 2, 4 maps to 5,
				// 5 maps back to 2, and 8 maps back to 5.
				while (index > m_hpBarTotal - 1)
					index -= m_hpBarTotal - 1;
				index++;
				cell.spriteName = string.Format(MONSTER_HP_PREFIX,index);
			}
			
			cell.min = hpMin;
			if( hpValue >= m_cellHp )
			{
				cell.max = hpMin + m_cellHp;
				cell.cell = m_cellHp;
				hpMin = hpMin + m_cellHp;
				hpValue = hpValue - m_cellHp;
			}
			else
			{
				cell.max = hpMin + hpValue;
				cell.cell = hpValue;
				hpMin = hpMin + hpValue;
				hpValue = 0;
			}
			
			cell.reverse = m_reverse;
		}
		
		/// <summary>
		/// 判断血条格子是否包含血量值
		/// </summary>
		/// <param name="cell"> 格子 </param>
		/// <param name="value"> 血量值 </param>
		public bool cellContainsHP(BattleHpBarCell cell,int value)
		{
			if( value >= cell.min && value <= cell.max )
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// 改变格子血量(会控制血条数值的替换)
		/// </summary>
		/// <param name="cell"> 血条 </param>
		/// <param name="from"> 从该血量开始 </param>
		/// <param name="to"> 到该血量结束 </param>
		/// <param name="bar"> 血条UI </param>
		/// <param name="tweenSize"> 血量缓动的长度 </param>
		/// <param name="tweenX"> 血量缓动X轴的位置 </param>
		public void cellMove(BattleHpBarCell cell,int from,int to,UISpriteWrapper bar,ref int tweenSize,ref float tweenX)
		{
			if( from < cell.min )
			{
				from = cell.min;
			}
			else if( from > cell.max )
			{
				from = cell.max;
			}
			
			if( to < cell.min )
			{
				to = cell.min;
			}
			else if( to > cell.max )
			{
				to = cell.max;
			}
			
			// Segments built from the same bound have max == min, so the zero divisor here yields
			// NaN or infinity before the int cast.
			int beforeSize = (int)((float)(from - cell.min) / (cell.max - cell.min) * cell.defaultW);
			int afterSize = (int)((float)(to - cell.min) / (cell.max - cell.min) * cell.defaultW);
			bar.width = afterSize;
			
			// bar.width was just set to afterSize, so this only matters when the sprite enforces a
			// larger minimum width. The flash size then uses the width actually drawn.
			if( afterSize < bar.width )
			{
				afterSize = bar.width;
			}
			
			//修正问题(血条底色上方出现浅灰色线  以及在血条幅度快速变化时出现)
			bar.localAlpha = 1.0f;
			
			//修正问题(血条底色没有正确清空)
			if( cell.min <= 0 && to == 0 )
			{
				bar.localAlpha = 0;
			}
			
			tweenSize = Mathf.Abs(afterSize - beforeSize);
			// Only reversed bars move x. A normal bar grows from defaultX, so the lost region
			// starts at defaultX plus the smaller width.
			if( cell.reverse )
			{
				float tHpBarTweenBefore = cell.defaultX + cell.defaultW - beforeSize;
				float tHpBarTweenAfter = cell.defaultX + cell.defaultW - afterSize;
				bar.x = tHpBarTweenAfter;
				tweenX = tHpBarTweenBefore < tHpBarTweenAfter ? tHpBarTweenBefore : tHpBarTweenAfter;
			}
			else
			{
				tweenX = cell.defaultX + Mathf.Min(beforeSize, afterSize);
			}
		}
		
		/// <summary>
		/// 重置血条格子(一般用于切换单格单位变化时)
		/// </summary>
		/// <param name="cell"> 血条格子 </param>
		/// <param name="bar"> 血条UI </param>
		public void cellReset(BattleHpBarCell cell,UISpriteWrapper bar)
		{
			bar.spriteName = cell.spriteName;
			bar.width = cell.defaultW;
			bar.x = cell.defaultX;
		}

		/// <summary>
		/// 替换血条有多少格的label的文字
		/// </summary>
		/// <param name="count"> 格数 </param>
		protected void setHpCount(int count)
		{
			if (m_hpCountLabel == null)
				return;

			m_hpCountLabel.text = count.ToString();
			if (m_hpCountPrefixLabel != null)
			{
				m_hpCountPrefixLabel.text = "x";
				//血条格子数量到10时血条格子数量与之前前缀重叠显示，起规避作用
				if (count < 10)
					m_hpCountLabel.x = m_hpCountPrefixLabel.x + 9.0f;
				else
					m_hpCountLabel.x = m_hpCountPrefixLabel.x + 5.0f;
			}
				
		}

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_background, false, destroy, true);
			m_background = null;
			UIWrapperHelper.instance.dispose(m_middle, false, destroy, true);
			m_middle = null;
			UIWrapperHelper.instance.dispose(m_front, false, destroy, true);
			m_front = null;
			UIWrapperHelper.instance.dispose(m_hpFlash, false, destroy, true);
			m_hpFlash = null;
			UIWrapperHelper.instance.dispose(m_hpCountLabel, false, destroy, true);
			m_hpCountLabel = null;
			UIWrapperHelper.instance.dispose(m_hpCountPrefixLabel, false, destroy, true);
			m_hpCountPrefixLabel = null;

			m_hpFlashTween = null;
		}
		
		/// <summary>
		/// 添加血量归属
		/// </summary>
		/// <param name="suit"> 每格多少血 </param>
		/// <param name="min"> 血量最小值 </param>
		/// <param name="max"> 血量最大值 </param>
		public void addSuit(int suit,int min,int max)
		{
			Vector3 tSuit = new Vector3(min, max, suit);
			m_suitList.Add(tSuit);
		}
		
		/// <summary>
		/// 查找血量在什么范围然后切换血量配装(固定每格的血量值)
		/// </summary>
		/// <param name="value"> 血量值 </param>
		protected int getSuit(int value)
		{
			if( value < 0 )
			{
				value = 0;
			}
			
			int count = m_suitList.Count;
			for(int i=0;i<count;i++)
			{
				if( i == count - 1 )
				{
					// The last suit entry only has a lower bound, so any value at or above its min
					// matches. Earlier entries need min <= value <= max, and the first match wins.
					if( value >= (int)m_suitList[i].x )
					{
						return (int)m_suitList[i].z;
					}
				}
				else
				{
					if( value >= (int)m_suitList[i].x )
					if( value <= (int)m_suitList[i].y )
					{
						return (int)m_suitList[i].z;
					}
				}
			}
			
			// Zero means no suit matched. changeSuit then treats the whole HP as a single segment.
			return 0;
		}
		
		protected void changeSuit(int suit)
		{
			m_cellHp = suit;
			
			// A suit of zero or less, for example when no suit range matches, collapses to a
			// single segment. Otherwise the count is ceil(total / suit), clamped to
			// 1..HP_BAR_SPLIT_TOTAL.
			m_totalHpCount = m_cellHp <= 0 ? 1 : Mathf.CeilToInt((float)m_totalHp/m_cellHp);
			if( m_totalHpCount > BattleHpBarSimple.HP_BAR_SPLIT_TOTAL )
			{
				m_totalHpCount = BattleHpBarSimple.HP_BAR_SPLIT_TOTAL;
			}
			if( m_totalHpCount < 1 )
			{
				m_totalHpCount = 1;
			}
			
			// The per-segment HP is recomputed from the clamped count, so a clamp to 99 segments
			// widens each segment instead of dropping HP. Example: 10000 HP with suit 50 gives 200
			// segments, clamped to 99, so each segment holds 101 HP.
			m_cellHp = m_totalHp / m_totalHpCount;//一个BLOCK的血量最多和HP总血量
			
			setHpCount(m_totalHpCount);
		}

	}

	/// <summary>
	/// 血量的单位变化格子(如单格100变为了单格500)
	/// </summary>
	public class BattleHpCell
	{
		/// <summary>
		/// 该格子血量的最大值
		/// </summary>
		public int max;
		
		/// <summary>
		/// 该格子的血量的最小值
		/// </summary>
		public int min;

		/// <summary>
		/// 该血条格子的血量(max - min)
		/// </summary>
		public int value;
	}
}
