/*
 * Plays full-screen cover and uncover transitions over the UI's protected area, using one mask
 * sprite plus clones of it laid out as strips, rows, columns, grid tiles or two edge bars. A
 * caller chooses a MaskStyle, and playBlackShow or playBlackHide records that style and the
 * direction before handing off to playInner. playInner picks a layout routine and passes it sizes,
 * start and end values and timings. Each layout routine lazily creates m_cellSprites with the mask
 * at index 0, reuses entries by index, clones the mask for any shortfall, then positions, sizes
 * and tweens each cell before hiding the leftovers with hideRest. clearBlack stops all tweens and
 * hides everything, and the tween helpers keep one tween component of each kind per sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIScreenMaskWrapper : UIParamWrapper
{
	//effect
	public const float WallDurationCross = 3.0f;
	public const float TileDurationCross = 3.0f;

	/// <summary>
	/// Length of a wall cell's fade, as a fraction of that cell's scale duration. With the 0.3
	/// delay below, a hiding fade starts 30% into the scale and ends exactly when the scale does
	/// (0.3 + 0.7 = 1).
	/// </summary>
	public const float WallAlphaDurationAdditive = 0.7f;
	/// <summary>
	/// Fraction of the scale duration by which a hiding wall cell's fade waits; showing passes 0
	/// instead, so the fade starts together with the scale.
	/// </summary>
	public const float WallAlphaDelayAdditive = 0.3f;

	/// <summary>
	/// The same two fractions, used by both the row/column tile styles and the diagonal tile
	/// styles.
	/// </summary>
	public const float TileAlphaDurationAdditive = 0.7f;
	public const float TileAlphaDelayAdditive = 0.3f;
	public Color cellColor = Color.black;
	/// <summary>
	/// Width and height of one strip, row, column or tile in UI units. The cell styles divide the
	/// game size by these values, so whichever component the chosen style uses must be positive
	/// before it plays; UpDownSide uses y as the bar height.
	/// </summary>
	public Vector2 cellSize = Vector2.zero;

	/// <summary>
	/// randomStyle turns a plain integer into a value of this enum, so reordering or renumbering
	/// these values changes which styles it can return.
	/// </summary>
	public enum MaskStyle
	{
		Alpha = 0,

		WindowDown = 1,
		WindowUp = 2,
		WindowLeft = 3,
		WindowRight = 4,

		WallUp = 5,
		WallDown = 6,
		WallLeft = 7,
		WallRight = 8,

		TileUp = 9,
		TileDown = 10,
		TileLeft = 11,
		TileRight = 12,

		TileTopLR = 13,
		TileTopRL = 14,
		TileBottomLR = 15,
		TileBottomRL = 16,

		UpDownSide = 17,
	}
	/// <summary>
	/// Template sprite. Alpha uses it directly, it serves as cell 0 of every grid and as the top
	/// bar of UpDownSide, and every extra cell is cloned from it; at the start of each play its
	/// color is copied to all cells.
	/// </summary>
	public UISpriteWrapper mask;


	//record
	private MaskStyle m_currentStyle = MaskStyle.Alpha;
	/// <summary>
	/// Set together with m_currentStyle by playBlackShow (true) or playBlackHide (false) just
	/// before playInner reads both.
	/// </summary>
	private bool m_currentShow = false;
	/// <summary>
	/// Pool of cell sprites, null until the first cell layout. Index 0 is always the mask, and the
	/// list only grows: entries past the current layout's count stay in it, hidden, for reuse.
	/// </summary>
	private List<UISpriteWrapper> m_cellSprites = null;

	/// <summary>
	/// Draws an integer from RandomUtils.randomInt with bounds 0 and 16 and casts it straight to
	/// MaskStyle, so the styles it can return are exactly those whose numeric values that call can
	/// produce.
	/// </summary>
	public static MaskStyle randomStyle()
	{
		int count = 16;
		int idx = RandomUtils.randomInt(0, count);

		return (MaskStyle)idx;
	}
	/// <summary>
	/// Stretches the wall and tile styles, which stagger many cells, by their multiplier and
	/// returns the base unchanged for Alpha, Window and UpDownSide. For example, a base of 0.5
	/// gives 1.5 for TileTopLR and stays 0.5 for WindowLeft.
	/// </summary>
	public static float getStyleDuration(MaskStyle style, float baseDuration)
	{
		if(style == MaskStyle.WallUp 
			|| style == MaskStyle.WallDown)
		{
			return baseDuration * WallDurationCross;
		}
		else if(style == MaskStyle.WallLeft
			||  style == MaskStyle.WallRight)
		{
			return baseDuration * WallDurationCross;
		}
		else if(style == MaskStyle.TileUp
			|| style == MaskStyle.TileDown)
		{
			return baseDuration * TileDurationCross;
		}
		else if(style == MaskStyle.TileLeft
			|| style == MaskStyle.TileRight)
		{
			return baseDuration * TileDurationCross;
		}
		else if(style == MaskStyle.TileTopLR
			|| style == MaskStyle.TileTopRL
			|| style == MaskStyle.TileBottomLR
			|| style == MaskStyle.TileBottomRL)
		{
			return baseDuration * TileDurationCross;
		}

		return baseDuration;
	}
	/// <summary>
	/// Releases the cell pool and then the mask through UIWrapperHelper and nulls both references,
	/// so the wrapper must not be played, cleared or resized after disposal.
	/// </summary>
	protected override void onDispose(bool destroy)
	{
		base.onDispose(destroy);

		UIWrapperHelper.instance.dispose(m_cellSprites, false, destroy, true);
		m_cellSprites = null;

		UIWrapperHelper.instance.dispose(mask, false, destroy, true);
		mask = null;
	}
	/// <summary>
	/// Color, width and height all forward to the mask; the cells pick up the mask's color only
	/// when the next play starts.
	/// </summary>
	public Color color
	{
		get
		{
			return mask.color;
		}
		set
		{
			mask.color = value;
		}
	}
	public override int width
	{
		get
		{
			return mask.width;
		}
		set
		{
			mask.width = value;
		}
	}
	public override int height
	{
		get
		{
			return mask.height;
		}
		set
		{
			mask.height = value;
		}
	}
	/// <summary>
	/// Shows the mask on its own, without touching its tweens, its size or any cell.
	/// </summary>
	public void showMask()
	{
		mask.show();
	}	

	//play black, default run
	public void playBlackShow(MaskStyle style, float duration, Color col)
	{
		// Records a covering run: the cells go from invisible, zero-sized or shrunk, to opaque and
		// full size in col.
		m_currentStyle = style;
		m_currentShow = true;
		mask.color = col;

		playInner(duration);
	}
	/// <summary>
	/// Mirror of playBlackShow for uncovering: the same style runs with its from and to values
	/// swapped, ending with the cells invisible.
	/// </summary>
	public void playBlackHide(MaskStyle style, float duration, Color col)
	{
		m_currentStyle = style;
		m_currentShow = false;
		mask.color = col;

		playInner(duration);
	}
	/// <summary>
	/// Dispatches on m_currentStyle to one layout routine. Each branch passes the cell size, the
	/// starting alpha, the size, scale or position from and to values, and the alpha from/to values
	/// with their timing, swapping from and to between show and hide.
	/// </summary>
	protected void playInner(float duration)
	{
		// Copies the current mask color to every pooled cell, including the mask itself at index
		// 0, so clones created earlier under another color match.
		if(m_cellSprites != null)
		{
			for(int c = 0, cnt = m_cellSprites.Count; c < cnt; ++c)
			{
				m_cellSprites[c].color = mask.color;
			}
		}

		// Alpha uses only the mask, centred and stretched to the game size, with a plain fade that
		// lasts the whole duration.
		if(m_currentStyle == MaskStyle.Alpha)
		{
			mask.pivot = UIWidget.Pivot.Center;
			mask.transform.localScale = Vector3.one; 
			mask.transform.localPosition = Vector3.zero;

			mask.width = getGameWidth();
			mask.height = getGameHeight();

			mask.show();

			if(m_cellSprites != null)
			{
				// Index 0 is the mask, so this hides every clone left behind by an earlier cell
				// style.
				hideRest(1);
			}

			if(!m_currentShow)
			{
				mask.localAlpha = 1.0f;
				tweenAlpha(mask, 1.0f, 0.0f, duration, 0.0f);
			}
			else
			{
				mask.localAlpha = 0.0f;
				tweenAlpha(mask, 0.0f, 1.0f, duration, 0.0f);
			}
		}
		else if(m_currentStyle == MaskStyle.WindowLeft)
		{
			// Window styles tween each strip's size between zero along the moving axis and
			// cellSize plus one; the extra unit overlaps the neighbouring strip. The local named
			// pivot holds alpha 0. Showing starts transparent and the alpha rises over the first
			// 30% of the duration. Hiding delays the fade to 60% so it ends at 90%, while the
			// strips shrink toward their left edges.
			Vector2 vHight = new Vector2(0.0f, getGameHeight());
			Vector2 vLow = new Vector2(cellSize.x + 1.0f, getGameHeight());
			//align left, from highwidth to lowwidth
			float pivot = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initWindowCells(vLow.x - 1.0f, vLow.y, pivot, vHight, vLow, duration, 0.0f, pivot, alpha, duration * 0.3f, 0.0f, UIWidget.Pivot.TopLeft);
			}
			else
			{
				initWindowCells(vLow.x - 1.0f, vLow.y, alpha, vLow, vHight, duration, 0.0f, alpha, pivot, duration * 0.3f, duration * 0.6f, UIWidget.Pivot.TopLeft);
			}
		}
		else if(m_currentStyle == MaskStyle.WindowRight)
		{
			// Same as WindowLeft, but anchored TopRight, so each strip grows from or shrinks
			// toward its right edge.
			Vector2 vHight = new Vector2(0.0f, getGameHeight());
			Vector2 vLow = new Vector2(cellSize.x + 1.0f, getGameHeight());
			//align right, from highwidth to lowwidth
			float pivot = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initWindowCells(vLow.x - 1.0f, vLow.y, pivot, vHight, vLow, duration, 0.0f, pivot, alpha, duration * 0.3f, 0.0f, UIWidget.Pivot.TopRight);
			}
			else
			{
				initWindowCells(vLow.x - 1.0f, vLow.y, alpha, vLow, vHight, duration, 0.0f, alpha, pivot, duration * 0.3f, duration * 0.6f, UIWidget.Pivot.TopRight);
			}
		}
		else if(m_currentStyle == MaskStyle.WindowUp)
		{
			// Horizontal strips cellSize.y tall and as wide as the game, anchored BottomLeft so
			// each shrinks toward its bottom edge.
			Vector2 vHight = new Vector2(getGameWidth(), 0.0f);
			Vector2 vLow = new Vector2(getGameWidth(), cellSize.y + 1.0f);
			//align down, from highheight to lowheight
			float pivot = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initWindowCells(vLow.x, vLow.y - 1.0f, pivot, vHight, vLow, duration, 0.0f, pivot, alpha, duration * 0.3f, 0.0f, UIWidget.Pivot.BottomLeft);
			}
			else
			{
				initWindowCells(vLow.x, vLow.y - 1.0f, alpha, vLow, vHight, duration, 0.0f, alpha, pivot, duration * 0.3f, duration * 0.6f, UIWidget.Pivot.BottomLeft);
			}
		}
		else if(m_currentStyle == MaskStyle.WindowDown)
		{
			// Same strips, anchored TopLeft, so each shrinks toward its top edge instead.
			Vector2 vHight = new Vector2(getGameWidth(), 0.0f);
			Vector2 vLow = new Vector2(getGameWidth(), cellSize.y + 1.0f);
			//align up, from highheight to lowheight
			float pivot = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initWindowCells(vLow.x, vLow.y - 1.0f, pivot, vHight, vLow, duration, 0.0f, pivot, alpha, duration * 0.3f, 0.0f, UIWidget.Pivot.TopLeft);
			}
			else
			{
				initWindowCells(vLow.x, vLow.y - 1.0f, alpha, vLow, vHight, duration, 0.0f, alpha, pivot, duration * 0.3f, duration * 0.6f, UIWidget.Pivot.TopLeft);
			}
		}
		else if(m_currentStyle == MaskStyle.WallUp)
		{
			// Wall rows: the cell width is the whole game width, so each row is a single cell.
			// Each row scales between 0.75 and 1 about its centre, and the rows start one after
			// another from the top.
			Vector2 vLow = new Vector2(getGameWidth(), cellSize.y + 1.0f);

			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initWallCells(vLow.x, vLow.y - 1.0f, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, WallAlphaDurationAdditive, 0.0f, false, false);
			}
			else
			{
				initWallCells(vLow.x, vLow.y - 1.0f, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, WallAlphaDurationAdditive, WallAlphaDelayAdditive, false, false);
			}
		}
		else if(m_currentStyle == MaskStyle.WallDown)
		{
			// reverseRow flips placement, so index 0, the first cell to animate, sits in the
			// bottom row.
			Vector2 vLow = new Vector2(getGameWidth(), cellSize.y + 1.0f);

			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initWallCells(vLow.x, vLow.y - 1.0f, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, WallAlphaDurationAdditive, 0.0f, false, true);
			}
			else
			{
				initWallCells(vLow.x, vLow.y - 1.0f, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, WallAlphaDurationAdditive, WallAlphaDelayAdditive, false, true);
			}
		}
		else if(m_currentStyle == MaskStyle.WallLeft)
		{
			// Wall columns cellSize.x wide and as tall as the game, staggered starting from the
			// left column.
			Vector2 vLow = new Vector2(cellSize.x + 1.0f, getGameHeight());

			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initWallCells(vLow.x - 1.0f, vLow.y, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, WallAlphaDurationAdditive, 0.0f, false, false);
			}
			else
			{
				initWallCells(vLow.x - 1.0f, vLow.y, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, WallAlphaDurationAdditive, WallAlphaDelayAdditive, false, false);
			}
		}
		else if(m_currentStyle == MaskStyle.WallRight)
		{
			// reverseColumn places index 0 in the rightmost column, so the stagger starts there.
			Vector2 vLow = new Vector2(cellSize.x + 1.0f, getGameHeight());

			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initWallCells(vLow.x - 1.0f, vLow.y, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, WallAlphaDurationAdditive, 0.0f, true, false);
			}
			else
			{
				initWallCells(vLow.x - 1.0f, vLow.y, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, WallAlphaDurationAdditive, WallAlphaDelayAdditive, true, false);
			}
		}
		else if(m_currentStyle == MaskStyle.TileUp)
		{
			// reverse true makes initTileCells loop over rows in its outer loop, so a whole row
			// animates together, rows starting from the top.
			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initTileCells(cellSize.x, cellSize.y, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, TileAlphaDurationAdditive, 0.0f, true, false);
			}
			else
			{
				initTileCells(cellSize.x, cellSize.y, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, TileAlphaDurationAdditive, TileAlphaDelayAdditive, true, false);
			}
		}
		else if(m_currentStyle == MaskStyle.TileDown)
		{
			// reverseInner puts the first row to animate at the bottom.
			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initTileCells(cellSize.x, cellSize.y, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, TileAlphaDurationAdditive, 0.0f, true, true);
			}
			else
			{
				initTileCells(cellSize.x, cellSize.y, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, TileAlphaDurationAdditive, TileAlphaDelayAdditive, true, true);
			}
		}
		else if(m_currentStyle == MaskStyle.TileLeft)
		{
			// reverse false: columns form the outer loop and animate together, starting from the
			// left.
			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initTileCells(cellSize.x, cellSize.y, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, TileAlphaDurationAdditive, 0.0f, false, false);
			}
			else
			{
				initTileCells(cellSize.x, cellSize.y, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, TileAlphaDurationAdditive, TileAlphaDelayAdditive, false, false);
			}
		}
		else if(m_currentStyle == MaskStyle.TileRight)
		{
			// Columns again, with the first one at the right.
			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initTileCells(cellSize.x, cellSize.y, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, TileAlphaDurationAdditive, 0.0f, false, true);
			}
			else
			{
				initTileCells(cellSize.x, cellSize.y, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, TileAlphaDurationAdditive, TileAlphaDelayAdditive, false, true);
			}
		}
		else if(m_currentStyle == MaskStyle.TileTopLR)
		{
			// Diagonal sweep that starts at the top-left corner, with no flips.
			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initTileLRCells(cellSize.x, cellSize.y, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, TileAlphaDurationAdditive, 0.0f, false, false);
			}
			else
			{
				initTileLRCells(cellSize.x, cellSize.y, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, TileAlphaDurationAdditive, TileAlphaDelayAdditive, false, false);
			}
		}
		else if(m_currentStyle == MaskStyle.TileTopRL)
		{
			// reverseColumn mirrors the sweep so it starts at the top-right corner.
			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initTileLRCells(cellSize.x, cellSize.y, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, TileAlphaDurationAdditive, 0.0f, true, false);
			}
			else
			{
				initTileLRCells(cellSize.x, cellSize.y, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, TileAlphaDurationAdditive, TileAlphaDelayAdditive, true, false);
			}
		}
		else if(m_currentStyle == MaskStyle.TileBottomLR)
		{
			// reverseRow starts the sweep at the bottom-left corner.
			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initTileLRCells(cellSize.x, cellSize.y, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, TileAlphaDurationAdditive, 0.0f, false, true);
			}
			else
			{
				initTileLRCells(cellSize.x, cellSize.y, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, TileAlphaDurationAdditive, TileAlphaDelayAdditive, false, true);
			}
		}
		else if(m_currentStyle == MaskStyle.TileBottomRL)
		{
			// Both flips together start the sweep at the bottom-right corner.
			Vector3 vFrom = new Vector3(0.75f, 0.75f, 0.75f);
			Vector3 vTo = new Vector3(1.0f, 1.0f, 1.0f);
			float pivotAlpha = 0.0f;
			float alpha = 1.0f;

			if(m_currentShow)
			{
				initTileLRCells(cellSize.x, cellSize.y, pivotAlpha, vFrom, vTo, duration, 0.0f, pivotAlpha, alpha, TileAlphaDurationAdditive, 0.0f, true, true);
			}
			else
			{
				initTileLRCells(cellSize.x, cellSize.y, alpha, vTo, vFrom, duration, 0.0f, alpha, pivotAlpha, TileAlphaDurationAdditive, TileAlphaDelayAdditive, true, true);
			}
		}
		else if(m_currentStyle == MaskStyle.UpDownSide)
		{
			// Showing slides the bars in from beyond the edges; hiding passes reverse so they
			// slide back out.
			if(m_currentShow)
			{
				initUpDownSide(duration, false);
			}
			else
			{
				initUpDownSide(duration, true);
			}
		}

	}
	/// <summary>
	/// Stops every tween on the mask and the pooled cells and hides them all, leaving the sprites
	/// and their tween components in place for the next play.
	/// </summary>
	public void clearBlack()
	{
		removeTweens(mask);
		mask.hide();

		if(m_cellSprites != null)
		{
			for(int i = 0, cnt = m_cellSprites.Count; i < cnt; ++i)
			{
				removeTweens(m_cellSprites[i]);
				m_cellSprites[i].hide();
			}
		}
	}
	/// <summary>
	/// Disables each tween kind rather than removing it, so the tween helpers find the same
	/// component with GetComponent and reuse it next time.
	/// </summary>
	protected void removeTweens(UISpriteWrapper spt)
	{
		TweenAlpha ta = spt.gameObject.GetComponent<TweenAlpha>();
		if(ta != null)
		{
			ta.enabled = false;
		}

		TweenSize tsz = spt.gameObject.GetComponent<TweenSize>();
		if(tsz != null)
		{
			tsz.enabled = false;
		}

		TweenScale tsc = spt.gameObject.GetComponent<TweenScale>();
		if(tsc != null)
		{
			tsc.enabled = false;
		}

		TweenPosition tp = spt.gameObject.GetComponent<TweenPosition>();
		if(tp != null)
		{
			tp.enabled = false;
		}
	}
	/// <summary>
	/// The protected UI size from TrueUIControllerCenter is the area every layout covers. Layouts
	/// centre that area on this wrapper with y increasing upward, so left is -width/2 and top is
	/// +height/2.
	/// </summary>
	protected int getGameWidth()
	{
		return TrueUIControllerCenter.instance.getUIProtectedWidth();
	}
	protected int getGameHeight()
	{
		return TrueUIControllerCenter.instance.getUIProtectedHeight();
	}
	/// <summary>
	/// Each tween helper gets or adds one component of its kind on the sprite; ignoreTimeScale is
	/// set only when the component is first added. ResetToBeginning followed by PlayForward
	/// restarts the tween from the new from value.
	/// </summary>
	protected void tweenAlpha(UISpriteWrapper spt, float from, float to, float duration, float delay)
	{
		TweenAlpha ta = spt.gameObject.GetComponent<TweenAlpha>();
		if (ta == null){
			ta = spt.gameObject.AddComponent<TweenAlpha>();
			ta.ignoreTimeScale = true;
		}
		ta.from = from;
		ta.to = to;
		ta.duration = duration;
		ta.delay = delay;
		ta.ResetToBeginning();
		ta.PlayForward();
	}
	/// <summary>
	/// Sets ceilToInt on every call, so the tweened widths and heights are rounded up to whole
	/// units.
	/// </summary>
	protected void tweenSize(UISpriteWrapper spt, Vector2 from, Vector2 to, float duration, float delay)
	{
		TweenSize tsz = spt.gameObject.GetComponent<TweenSize>();
		if(tsz == null){
			tsz = spt.gameObject.AddComponent<TweenSize>();
			tsz.ignoreTimeScale = true;
		}
		tsz.ceilToInt = true;
		tsz.from = from;
		tsz.to = to;
		tsz.duration = duration;
		tsz.delay = delay;
		tsz.ResetToBeginning();
		tsz.PlayForward();
	}
	/// <summary>
	/// Called only by initUpDownSide, to slide its two bars.
	/// </summary>
	protected void tweenPosition(UISpriteWrapper spt, Vector3 from, Vector3 to, float duration, float delay)
	{
		TweenPosition tp = spt.gameObject.GetComponent<TweenPosition>();
		if(tp == null){
			tp = spt.gameObject.AddComponent<TweenPosition>();
			tp.ignoreTimeScale = true;
		}
		tp.from = from;
		tp.to = to;
		tp.duration = duration;
		tp.delay = delay;
		tp.ResetToBeginning();
		tp.PlayForward();
	}
	/// <summary>
	/// Called by the wall and tile layouts, which set the Center pivot first so cells scale about
	/// their middles.
	/// </summary>
	protected void tweenScale(UISpriteWrapper spt, Vector3 from, Vector3 to, float duration, float delay)
	{
		TweenScale ts = spt.gameObject.GetComponent<TweenScale>();
		if(ts == null){
			ts = spt.gameObject.AddComponent<TweenScale>();
			ts.ignoreTimeScale = true;
		}
		ts.from = from; 
		ts.to = to;
		ts.duration = duration;
		ts.delay = delay;
		ts.ResetToBeginning();
		ts.PlayForward();
	}

	/// <summary>
	/// Hides pool entries from totalCount onward. It requires m_cellSprites to be non-null and does
	/// nothing when the layout used the whole pool.
	/// </summary>
	protected void hideRest(int totalCount)
	{
		if(totalCount < m_cellSprites.Count)
		{
			for(int idx = totalCount, count = m_cellSprites.Count; idx < count; ++idx)
			{
				m_cellSprites[idx].hide();
			}
		}
	}
	/// <summary>
	/// Covers the game area with a grid of vw by vh strips and tweens every strip's size and alpha
	/// with the same timing; the window styles always produce a single row or a single column.
	/// Example: a width of 1280 with cellSize.x 100 for WindowLeft gives vw 100, wcount ceil(12.8)
	/// = 13 and hcount 1, so 13 strips tween between 0 and 101 wide.
	/// </summary>
	protected void initWindowCells(float vw, float vh, float vAlpha, Vector2 vFrom, Vector2 vTo, float vDuration, float vDelay, float vAlphaFrom, float vAlphaTo, float vAlphaDuration, float vAlphaDelay, UIWidget.Pivot pivot)
	{
		// Lazily creates the pool with the mask as entry 0, so the mask always takes part in the
		// layout.
		if(m_cellSprites == null)
		{
			m_cellSprites = new List<UISpriteWrapper>();
			m_cellSprites.Add(mask);
		}

		float left = -getGameWidth() * 0.5f;
		float top = getGameHeight() * 0.5f;

		// The division is in floating point and the result is rounded up, so a partial strip at
		// the far edge is still covered.
		int wcount = Mathf.CeilToInt(getGameWidth() / vw);
		int hcount = Mathf.CeilToInt(getGameHeight() / vh);
		int totalCount = wcount * hcount;

		GameObject go = null;
		UISpriteWrapper spt = null;
		int i = 0;
		int j = 0;
		int idx = 0;
		for(i = 0; i <= wcount - 1; i++)
		{
			for(j = 0; j <= hcount - 1; j++)
			{
				//column by column
				idx = i * hcount + j;
				// Cells are indexed column by column (idx = i * hcount + j). An index past the end
				// of the pool clones the mask under this wrapper and registers the clone as a
				// child; otherwise the pooled sprite is reused.
				if(idx >= m_cellSprites.Count)
				{
					go = UIWrapperHelper.instance.clone(this.mask.gameObject, gameObject);
					spt = go.GetComponent<UISpriteWrapper>();

					m_cellSprites.Add(spt);
					addChild(spt, true);
				}
				else
				{
					spt = m_cellSprites[idx];
				}

				spt.pivot = pivot;
				// Right-anchored strips sit at their column's right edge, left + (i + 1) * vw;
				// left-anchored strips sit at its left edge.
				if(pivot == UIWidget.Pivot.TopRight
					|| pivot == UIWidget.Pivot.BottomRight)
				{
					spt.x = left + i * vw + vw;
				}
				else
				{
					spt.x = left + i * vw;
				}

				// Bottom-anchored strips sit at their row's lower edge, one vh below the
				// top-anchored position.
				if(pivot == UIWidget.Pivot.BottomLeft
					|| pivot == UIWidget.Pivot.BottomRight)
				{
					spt.y = top - j * vh - vh;
				}
				else
				{
					spt.y = top - j * vh;
				}

				// The size is truncated and then widened by one unit, so neighbouring cells
				// overlap instead of leaving seams; the size tween then drives the size.
				spt.width = (int)vw + 1;
				spt.height = (int)vh + 1;
				// Resets alpha to the starting value and scale to one before showing, because the
				// pooled sprite may come from a wall or tile layout.
				spt.localAlpha = vAlpha;
				spt.gameObject.transform.localScale = Vector3.one;
				spt.show();

				// Here the size tween spans the whole duration, while the alpha tween uses the
				// window the caller passed.
				tweenSize(spt, vFrom, vTo, vDuration, vDelay);
				tweenAlpha(spt, vAlphaFrom, vAlphaTo, vAlphaDuration, vAlphaDelay);
			}
		}

		// Hides clones left over from a previous layout that needed more cells.
		hideRest(totalCount);
	}

	//wall effect
	//normally reverseColumn is false in wall left/right
	//since delay increases from left to right
	//but sometime need to reverse it
	protected void initWallCells(float vw, float vh, float vAlpha, Vector3 vFrom, Vector3 vTo, float vDuration, float vDelay, float vAlphaFrom, float vAlphaTo, float vAlphaDurationAdditive, float vAlphaDelayAdditive, bool reverseColumn = false, bool reverseRow = false)
	{
		// Lays out the same column-by-column grid as initWindowCells, but with centred cells that
		// scale and fade one after another in index order. The reverse flags change only where
		// each index is placed, not the order in which cells start.
		if(m_cellSprites == null)
		{
			m_cellSprites = new List<UISpriteWrapper>();
			m_cellSprites.Add(mask);
		}

		float left = -getGameWidth() * 0.5f;
		float top = getGameHeight() * 0.5f;

		int wcount = Mathf.CeilToInt(getGameWidth() / vw);
		int hcount = Mathf.CeilToInt(getGameHeight() / vh);
		int totalCount = wcount * hcount;

		//just reduce one duration, since with scale it will tage a little longer
		//since multi cross cost the same, we should consider the last delay to calculate
		//alpha delay is base on scale duration
		float vDurationSame = vDuration / (totalCount + 3 - 1);
		// The duration is split into totalCount + 2 steps. Each cell starts one step after the
		// previous one and scales for three steps, so the last cell (index totalCount - 1)
		// finishes exactly at vDuration. Example: 4 cells over 1.2 give steps of 0.2, delays 0,
		// 0.2, 0.4 and 0.6, and a scale length of 0.6, so the last cell ends at 1.2.
		float vDelaySame = vDurationSame;
		float vDurationScale = vDurationSame * 3;

		GameObject go = null;
		UISpriteWrapper spt = null;
		int i = 0;
		int j = 0;
		int idx = 0;
		for(i = 0; i <= wcount - 1; i++)
		{
			for(j = 0; j <= hcount - 1; j++)
			{
				//column by column
				idx = i * hcount + j;
				if(idx >= m_cellSprites.Count)
				{
					go = UIWrapperHelper.instance.clone(this.mask.gameObject, gameObject);
					spt = go.GetComponent<UISpriteWrapper>();

					m_cellSprites.Add(spt);
					addChild(spt, true);
				}
				else
				{
					spt = m_cellSprites[idx];
				}

				//center mode when scaling
				spt.pivot = UIWidget.Pivot.Center;

				if(reverseColumn)
				{
					// reverseColumn places column i at the mirrored position wcount - i - 1, so
					// index 0 lands in the last column. Positions are cell centres because the
					// pivot is Center.
					spt.x = left + (wcount - i - 1) * vw + vw * 0.5f;
				}
				else
				{
					spt.x = left + i * vw + vw * 0.5f;
				}

				if(reverseRow)
				{
					spt.y = top - (hcount - j - 1) * vh - vh * 0.5f;
				}
				else
				{
					spt.y = top - j * vh - vh * 0.5f;
				}

				spt.width = (int)vw + 1;
				spt.height = (int)vh + 1;
				spt.localAlpha = vAlpha;
				spt.gameObject.transform.localScale = Vector3.one;
				spt.show();

				// The delay grows with idx. The fade lasts vAlphaDurationAdditive of the scale
				// time and starts vAlphaDelayAdditive of it after the cell's scale begins; with
				// the example above and the hiding values 0.7 and 0.3, each fade lasts 0.42 and
				// starts 0.18 into its cell's scale.
				tweenScale(spt, vFrom, vTo, vDurationScale, vDelaySame * idx);
				tweenAlpha(spt, vAlphaFrom, vAlphaTo, vDurationScale * vAlphaDurationAdditive , vDelaySame * idx + vDurationScale * vAlphaDelayAdditive);
			}
		}

		hideRest(totalCount);
	}

	//tile effect
	protected void initTileCells(float vw, float vh, float vAlpha, Vector3 vFrom, Vector3 vTo, float vDuration, float vDelay, float vAlphaFrom, float vAlphaTo, float vAlphaDurationAdditive, float vAlphaDelayAdditive, bool reverse = false, bool reverseInner = false)
	{
		if(m_cellSprites == null)
		{
			m_cellSprites = new List<UISpriteWrapper>();
			m_cellSprites.Add(mask);
		}

		float left = -getGameWidth() * 0.5f;
		float top = getGameHeight() * 0.5f;

		int wcount = 0;
		int hcount = 0;
		if(reverse)
		{
			// With reverse, the outer loop runs over rows, so wcount counts rows and hcount counts
			// columns; the two names follow the loops, not the axes.
			wcount = Mathf.CeilToInt(getGameHeight() / vh);
			hcount = Mathf.CeilToInt(getGameWidth() / vw);
		}
		else
		{
			wcount = Mathf.CeilToInt(getGameWidth() / vw);
			hcount = Mathf.CeilToInt(getGameHeight() / vh);
		}
		int totalCount = wcount * hcount;

		//just reduce one duration, since with scale it will tage a little longer
		//since multi cross cost the same, we should consider the last delay to calculate
		//alpha delay is base on scale duration
		float vDurationSame = vDuration / (wcount + 3 - 1);
		// The steps come from the outer count only (wcount + 2 parts), since every cell of a row
		// or column shares one delay. For example, 10 rows over 1.2 give steps of 0.1, a scale
		// length of 0.3 and a last row ending at 1.2.
		float vDelaySame = vDurationSame;
		float vDurationScale = vDurationSame * 3;

		GameObject go = null;
		UISpriteWrapper spt = null;
		int i = 0;
		int j = 0;
		int idx = 0;
		for(i = 0; i <= wcount - 1; i++)
		{
			for(j = 0; j <= hcount - 1; j++)
			{
				//column by column
				idx = i * hcount + j;
				if(idx >= m_cellSprites.Count)
				{
					go = UIWrapperHelper.instance.clone(this.mask.gameObject, gameObject);
					spt = go.GetComponent<UISpriteWrapper>();

					m_cellSprites.Add(spt);
					addChild(spt, true);
				}
				else
				{
					spt = m_cellSprites[idx];
				}

				//center mode when scaling
				spt.pivot = UIWidget.Pivot.Center;

				if(reverse)
				{
					// reverseInner mirrors the outer index, so the first row to animate is the
					// bottom one; the inner index j sets the column.
					if(reverseInner)
					{
						spt.y = top - (wcount - i - 1) * vh - vh * 0.5f;
					}
					else
					{
						spt.y = top - i * vh - vh * 0.5f;
					}
					spt.x = left + j * vw + vw * 0.5f;
				}
				else
				{
					if(reverseInner)
					{
						spt.x = left + (wcount - i - 1) * vw + vw * 0.5f;
					}
					else
					{
						spt.x = left + i * vw + vw * 0.5f;
					}
					spt.y = top - j * vh - vh * 0.5f;
				}

				spt.width = (int)vw + 1;
				spt.height = (int)vh + 1;
				spt.localAlpha = vAlpha;
				spt.gameObject.transform.localScale = Vector3.one;
				spt.show();

				// The delay uses only the outer index i, so all cells of one row or column start
				// together.
				tweenScale(spt, vFrom, vTo, vDurationScale, vDelaySame * i);
				tweenAlpha(spt, vAlphaFrom, vAlphaTo,  vDurationScale * vAlphaDurationAdditive, vDelaySame * i + vDurationScale * vAlphaDelayAdditive);
			}
		}

		hideRest(totalCount);
	}

	/// <summary>
	/// Builds the same grid as initWallCells, but cells on the same diagonal (equal i + j) share a
	/// delay, which produces a sweep from one corner to the opposite corner.
	/// </summary>
	protected void initTileLRCells(float vw, float vh, float vAlpha, Vector3 vFrom, Vector3 vTo, float vDuration, float vDelay, float vAlphaFrom, float vAlphaTo, float vAlphaDurationAdditive, float vAlphaDelayAdditive, bool reverseColumn = false, bool reverseRow = false)
	{
		if(m_cellSprites == null)
		{
			m_cellSprites = new List<UISpriteWrapper>();
			m_cellSprites.Add(mask);
		}

		float left = -getGameWidth() * 0.5f;
		float top = getGameHeight() * 0.5f;

		int wcount = Mathf.CeilToInt(getGameWidth() / vw);
		int hcount = Mathf.CeilToInt(getGameHeight() / vh);
		int totalCount = wcount * hcount;

		//just reduce one duration, since with scale it will tage a little longer
		//since multi cross cost the same, we should consider the last delay to calculate
		//alpha delay is base on scale duration
		int count = wcount - 1 + hcount - 1 + 1;
		// A grid has wcount + hcount - 1 diagonals, and the duration is split into that count plus
		// 2 steps. For example, a 3 by 2 grid has 4 diagonals, so 1.2 gives steps of 0.2 and a
		// scale length of 0.6, and the far-corner cell (i + j = 3) starts at 0.6 and ends at 1.2.
		float vDurationSame = vDuration / (count + 3 - 1);
		float vDelaySame = vDurationSame;
		float vDurationScale = vDurationSame * 3;

		GameObject go = null;
		UISpriteWrapper spt = null;
		int i = 0;
		int j = 0;
		int idx = 0;
		int realIdx = 0;
		for(i = 0; i <= wcount - 1; i++)
		{
			for(j = 0; j <= hcount - 1; j++)
			{
				//column by column
				realIdx = i + j;

				// realIdx (i + j) drives the timing, while idx still selects the pooled sprite.
				idx = i * hcount + j;
				if(idx >= m_cellSprites.Count)
				{
					go = UIWrapperHelper.instance.clone(this.mask.gameObject, gameObject);
					spt = go.GetComponent<UISpriteWrapper>();

					m_cellSprites.Add(spt);
					addChild(spt, true);
				}
				else
				{
					spt = m_cellSprites[idx];
				}

				//center mode when scaling
				spt.pivot = UIWidget.Pivot.Center;

				if(reverseColumn)
				{
					spt.x = left + (wcount - i - 1) * vw + vw * 0.5f;
				}
				else
				{
					spt.x = left + i * vw + vw * 0.5f;
				}

				if(reverseRow)
				{
					spt.y = top - (hcount - j - 1) * vh - vh * 0.5f;
				}
				else
				{
					spt.y = top - j * vh - vh * 0.5f;
				}

				spt.width = (int)vw + 1;
				spt.height = (int)vh + 1;
				spt.localAlpha = vAlpha;
				spt.gameObject.transform.localScale = Vector3.one;
				spt.show();

				tweenScale(spt, vFrom, vTo, vDurationScale, vDelaySame * realIdx);
				tweenAlpha(spt, vAlphaFrom, vAlphaTo,  vDurationScale * vAlphaDurationAdditive, vDelaySame * realIdx + vDurationScale * vAlphaDelayAdditive);
			}
		}

		hideRest(totalCount);
	}

	/// <summary>
	/// Uses only two sprites: the mask as a top bar anchored at its top edge, and pool entry 1 as a
	/// bottom bar anchored at its bottom edge. Each bar is the game width plus one wide and
	/// cellSize.y plus one tall. Without reverse, the top bar slides down from above the top edge
	/// until it hangs from it, and the bottom bar rises from below until it rests on the bottom
	/// edge; with reverse, both slide back out.
	/// </summary>
	protected void initUpDownSide(float duration, bool reverse = false)
	{
		if(m_cellSprites == null)
		{
			m_cellSprites = new List<UISpriteWrapper>();
			m_cellSprites.Add(mask);
		}

		float w = getGameWidth();
		float h = getGameHeight();

		float top = h * 0.5f;
		float bottom = -h * 0.5f;

		Vector3 vFrom = Vector3.zero;
		Vector3 vTo = Vector3.zero;
		//first
		vFrom = new Vector3(0.0f,  top + cellSize.y, 0.0f);
		vTo = new Vector3(0.0f, top, 0.0f);

		// The mask is reused in place as the top bar, so any size, pivot, scale or position left
		// by an earlier style is overwritten here.
		UISpriteWrapper spt = mask;
		spt.width = (int)w + 1;
		spt.height = (int)cellSize.y + 1;
		spt.localAlpha = 1.0f;
		spt.pivot = UIWidget.Pivot.Top;
		spt.gameObject.transform.localScale = Vector3.one;

		if(reverse)
		{
			spt.gameObject.transform.localPosition = vTo;
			spt.show();
			tweenPosition(spt, vTo, vFrom, duration, 0.0f);
		}
		else
		{
			spt.gameObject.transform.localPosition = vFrom;
			spt.show();
			tweenPosition(spt, vFrom, vTo, duration, 0.0f);
		}

		//second

		if(m_cellSprites.Count <= 1)
		{
			// Entry 1 is cloned on first use; otherwise the existing clone, possibly shaped by an
			// earlier grid layout, is reused and reset below.
			GameObject go = UIWrapperHelper.instance.clone(this.mask.gameObject, gameObject);
			spt = go.GetComponent<UISpriteWrapper>();
			m_cellSprites.Add(spt);
			addChild(spt, true);
		}
		else
		{
			spt = m_cellSprites[1];
		}
		vFrom = new Vector3(0.0f,  bottom - spt.height, 0.0f);
		vTo = new Vector3(0.0f, bottom, 0.0f);

		spt.width = (int)w + 1;
		spt.height = (int)cellSize.y + 1;
		spt.localAlpha = 1.0f;
		spt.pivot = UIWidget.Pivot.Bottom;
		spt.gameObject.transform.localScale = Vector3.one;

		if(reverse)
		{
			spt.gameObject.transform.localPosition = vTo;
			spt.show();
			tweenPosition(spt, vTo, vFrom, duration, 0.0f);
		}
		else
		{
			spt.gameObject.transform.localPosition = vFrom;
			spt.show();
			tweenPosition(spt, vFrom, vTo, duration, 0.0f);
		}

		// Hides every grid clone beyond the two bars.
		hideRest(2);
	}
}
