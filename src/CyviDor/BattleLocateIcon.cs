/*
 * Places markers on the left or right UI edge for world points that lie past the sides of the
 * screen, and limits how many markers are shown per edge. updateLocate projects the point into
 * viewport space, picks an edge, sets the marker's position and facing, and passes a state to
 * setActiveState. Static per-edge lists, shared by every instance, hold up to m_maxActiveCount
 * shown ids, and extra ids wait in a backup queue until a slot frees. With the default max of 0,
 * no marker without alwaysShow is ever shown, so setMaxActiveCount must run first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class BattleLocateIcon : UIWrapper
	{
	    public static int locateIconIdCounter = 0;

		/// <summary>
		/// The limit applies to each edge separately, since each edge keeps its own activated and
		/// backup lists.
		/// </summary>
		private static int m_maxActiveCount = 0;
		private static List<int> m_leftActivatedList = new List<int>();
		private static List<int> m_leftBackupList = new List<int>();
		private static List<int> m_rightActivatedList = new List<int>();
		private static List<int> m_rightBackupList = new List<int>();

		/// <summary>
		/// These are vertical UI ranges that markers on that edge are pushed out of; a range whose
		/// min is not below its max turns filtering off.
		/// </summary>
		private static int m_leftIgnoreYMin = 0;
		private static int m_leftIgnoreYMax = 0;
		private static int m_rightIgnoreYMin = 0;
		private static int m_rightIgnoreYMax = 0;

		public static void setLeftIgnoreYs(int from, int to)
		{
			m_leftIgnoreYMin = from;
			m_leftIgnoreYMax = to;
		}
		
		public static void setRightIgnoreYs(int from, int to)
		{
			m_rightIgnoreYMin = from;
			m_rightIgnoreYMax = to;
		}
		
		public static void setMaxActiveCount(int max)
		{
			m_maxActiveCount = max;
		}
		
		public static void removeFromAllActivatedList(int id)
		{
			removeFromLeftActivatedList(id);
			removeFromRightActivatedList(id);
		}
		
		/// <summary>
		/// An id lives on at most one edge, so it leaves the right side first, which may promote a
		/// waiting id there.
		/// </summary>
		public static void addToLeftActivatedList(int id)
		{
			removeFromRightActivatedList(id);
			addToActivatedList(id, m_leftActivatedList, m_leftBackupList);
		}
		
		public static void removeFromLeftActivatedList(int id)
		{
			removeFromActivatedList(id, m_leftActivatedList, m_leftBackupList);
		}
		
		public static void addToRightActivatedList(int id)
		{
			removeFromLeftActivatedList(id);
			addToActivatedList(id, m_rightActivatedList, m_rightBackupList);
		}
		
		public static void removeFromRightActivatedList(int id)
		{
			removeFromActivatedList(id, m_rightActivatedList, m_rightBackupList);
		}
		
		/// <summary>
		/// Duplicate adds are ignored, and a full edge queues the id instead, e.g. with max 2 and
		/// [3,5] shown, adding 7 gives backup [7].
		/// </summary>
		protected static void addToActivatedList(int id, List<int> activatedList, List<int> backupList)
		{
			if (activatedList.Contains(id))
			{
				return;
			}
			
			if (activatedList.Count >= m_maxActiveCount) 
			{
				if (!backupList.Contains(id))
				{
					backupList.Add(id);
				}
			}
			else if (!activatedList.Contains(id))
			{
				activatedList.Add(id);
			}
		}
		
		protected static void removeFromActivatedList(int id, List<int> activatedList, List<int> backupList)
		{
			int index = activatedList.IndexOf(id);
			if (index != -1) 
			{
				activatedList.RemoveAt(index);
				
				// Promotion is first in, first out: removing 3 from [3,5] with backup [7] leaves
				// [5,7] and an empty backup.
				if (backupList.Count > 0 && activatedList.Count < m_maxActiveCount)
				{
					activatedList.Add(backupList[0]);
					backupList.RemoveAt(0);
				}
			}
			else
			{
				index = backupList.IndexOf(id);
				if (index != -1)
				{
					backupList.RemoveAt(index);
				}
			}
		}
		
		public static bool isActivated(int id)
		{
			return m_leftActivatedList.Contains(id) || m_rightActivatedList.Contains(id);
		}

		public int id;	
		public UISpriteWrapper icon;
		public UISpriteWrapper arrow;

		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(icon, false, destroy);
			icon = null;
			UIWrapperHelper.instance.dispose(arrow, false, destroy);
			arrow = null;
		}

		private bool m_alwaysShow;
		private int m_activeState = -1;

		/// <summary>
		/// A state of -1 makes the next setActiveState call take its state as given and recompute
		/// visibility.
		/// </summary>
		public void activeItem(bool alwaysShow = false)
		{
			m_activeState = -1;
			m_alwaysShow = alwaysShow;
		}

		/// <summary>
		/// Frees this id's slot on either edge, which may promote another marker.
		/// </summary>
		public void deactiveItem()
		{
			removeFromAllActivatedList(id);
			hide();
			m_activeState = -1;
			m_alwaysShow = false;
		}

		public void setIcon(int id)
		{
			// Ids of zero or below use the base sprite, and the sprite is then resized to its
			// pixel-perfect size.
			if (id > 0)
			{
				icon.spriteName = string.Format("locate_{0}", id);
			}
			else
			{
				icon.spriteName = "locate_0";
			}
			
			icon.MakePixelPerfect();
		}

		public void turnRight()
		{
			// Facing is the sign of the x scale, so it is flipped only when needed and its
			// magnitude is kept.
			Vector3 s = transform.localScale;
			if (s.x < 0)
			{
				s.x = -s.x; 
				transform.localScale = s;
			}
		}

		public void turnLeft()
		{
			Vector3 s = transform.localScale;
			if (s.x > 0)
			{
				s.x = -s.x;
				transform.localScale = s;
			}
		}
		
		public void updateLocate(Vector3 pos)
		{
			if (Camera.main == null)
			{
				setActiveState(0);
				return;
			}
			
			Vector3 vpos = Vector3.zero;
			Vector3 p = Camera.main.WorldToViewportPoint(pos);
			// Only y is clamped, so the marker slides along the edge at the point's height.
			if (p.y < 0)
			{
				p.y = 0;
			}
			else if (p.y > 1)
			{
				p.y = 1;
			}
			
			// This is a margin of 50 UI units in viewport terms, so a point must be that far past
			// a side before a marker appears.
			float border = 50f / GameCommonInfo.GAME_UI_WIDTH;
			// Points behind the camera (negative z) project mirrored, so the left and right tests
			// swap.
			bool leftBorder = (p.z >= 0 ? p.x < -border : p.x > 1 + border);
			bool rightBorder = (p.z >= 0 ? p.x > 1 + border : p.x < -border);
			
			if (leftBorder)
			{
				turnLeft();
				// UI coordinates are centred on the screen, and y maps viewport 0..1 to minus and
				// plus half the height, e.g. height 720 with p.y 0.25 gives -180.
				vpos.x = -GameCommonInfo.GAME_UI_WIDTH * 0.5f;
				vpos.y = -GameCommonInfo.GAME_UI_HEIGHT * 0.5f + GameCommonInfo.GAME_UI_HEIGHT * p.y;
				
				filterY(m_leftIgnoreYMin, m_leftIgnoreYMax, ref vpos.y);
				
				transform.localPosition = vpos;
				
				setActiveState(1);
			} 
			else if (rightBorder)
			{
				turnRight();
				vpos.x = GameCommonInfo.GAME_UI_WIDTH * 0.5f;
				vpos.y = -GameCommonInfo.GAME_UI_HEIGHT * 0.5f + GameCommonInfo.GAME_UI_HEIGHT * p.y;
				
				filterY(m_rightIgnoreYMin, m_rightIgnoreYMax, ref vpos.y);
				
				transform.localPosition = vpos;
				
				setActiveState(2);
			}
			else
			{
				setActiveState(0);
			}
		}

		protected void filterY(int ignoreMin, int ignoreMax, ref float vy)
		{
			// A y strictly inside the range moves just past the nearer bound, then is offset by
			// the pivot so the whole icon clears it, e.g. with range 100..200, y 130 becomes 99,
			// or 79 for a centred icon 40 high.
			if (ignoreMin < ignoreMax && vy > ignoreMin && vy < ignoreMax) 
			{
				int diffMin = Mathf.Abs((int)vy - ignoreMin);
				int diffMax = Mathf.Abs((int)vy - ignoreMax);
				// Equal distances go to the upper bound.
				if (diffMin < diffMax) 
				{
					vy = ignoreMin - 1;
					if (icon.pivot == UIWidget.Pivot.Left 
						|| icon.pivot == UIWidget.Pivot.Center 
						|| icon.pivot == UIWidget.Pivot.Right) 
					{
						vy = vy - icon.height * 0.5f;
					}
					else if (icon.pivot == UIWidget.Pivot.BottomLeft 
							 || icon.pivot == UIWidget.Pivot.Bottom 
						     || icon.pivot == UIWidget.Pivot.BottomRight) 
					{
						vy = vy - icon.height;
					}
				}
				else
				{
					vy = ignoreMax + 1;
					if (icon.pivot == UIWidget.Pivot.Left 
						|| icon.pivot == UIWidget.Pivot.Center 
						|| icon.pivot == UIWidget.Pivot.Right) 
					{
						vy = vy + icon.height * 0.5f;
					}
					else if (icon.pivot == UIWidget.Pivot.TopLeft 
							 || icon.pivot == UIWidget.Pivot.Top 
							 || icon.pivot == UIWidget.Pivot.TopRight) 
					{
						vy = vy + icon.height;
					}
				}
			}
		}
		
		/// <summary>
		/// State 0 is hidden, 1 is the left edge and 2 is the right edge. While the state is
		/// unchanged only a waiting marker that a freed slot promoted is shown, so per frame calls
		/// stay cheap.
		/// </summary>
		protected void setActiveState(int state)
		{
			if (m_activeState == -1) 
			{
				m_activeState = state;
			} 
			else 
			{
				if (m_activeState == state)
				{
					if (state != 0 && !m_alwaysShow && isActivated(id))
					{
						show();
					}
					return;
				}
				
				m_activeState = state;
			}

			// Leaving the screen frees the slot on both edges.
			if (m_activeState == 0) 
			{
				removeFromAllActivatedList(id);
				hide();
			} 
			else 
			{
				if (m_alwaysShow) 
				{
					// alwaysShow markers skip the per-edge lists, so they do not count toward the
					// limit.
					show();
				} 
				else 
				{
					if (m_activeState == 1) 
					{
						addToLeftActivatedList(id);
					} 
					else if (m_activeState == 2) 
					{
						addToRightActivatedList(id);
					}
					
					// The add may only have queued the id as backup, in which case the marker
					// stays hidden until promoted.
					if (isActivated(id))
					{
						show();
					}
					else
					{
						hide();
					}
				}
			}
		}
	}
}
