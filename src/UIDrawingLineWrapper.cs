/*
 * Lets the user trace a line through an ordered chain of drawing points and renders the traced
 * part through a line renderer child. Points live in m_points, linked to their neighbours, and
 * their list index doubles as their weight. A stroke begins when a point in the start or end
 * region is pressed, advances as moved-over points are accepted by the head or tail handlers, and
 * redraws from the line's end to the furthest point reached. Update polls the mouse and, on
 * release, completes the stroke if it reached the opposite end, otherwise cancels it and clears
 * the drawing. A UIVirtualWidget child tracks depth and holds the line material.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDrawingLineWrapper : UIWrapper {

	[SerializeField]
	private UIVirtualWidget m_depthAgent = null;
	[SerializeField]
	private UIDrawingLineRenderer m_lineRenderer = null;

	[SerializeField]
	[HideInInspector]
	private Vector2 m_lineSize = new Vector2(40.0f, 20.0f);
	[HideInInspector]
	[SerializeField]
	private Material m_lineMaterial = null;

	[SerializeField]
	private List<UIDrawingPointWrapper> m_points = new List<UIDrawingPointWrapper>();

	[SerializeField]
	[HideInInspector]
	private bool m_useCollidePoint = true;
	[HideInInspector]
	[SerializeField]
	private Vector2 m_pointCollideSize = new Vector2(200.0f, 100.0f);
	[SerializeField]
	[HideInInspector]
	private Vector2 m_pointCollideOffset = new Vector2(0.0f, 0.0f);

	[SerializeField]
	[HideInInspector]
	private int m_startLength = 4;
	[SerializeField]
	[HideInInspector]
	private int m_endLength = 4;

	[HideInInspector]
	[SerializeField]
	private int m_drawGap = 6;

	[SerializeField]
	[HideInInspector]
	private Color m_lineColor = Color.white;

	private UIStatic.UIDelegate<UIDrawingLineWrapper> m_drawingStartCallback = null;
	private UIStatic.UIDelegate<UIDrawingLineWrapper> m_drawingCancelCallback = null;
	private UIStatic.UIDelegate<UIDrawingLineWrapper> m_drawingCompleteCallback = null;

	/// <summary>
	/// True when the current stroke began in the end region, so it runs toward the head and is
	/// drawn in reverse.
	/// </summary>
	private bool m_startIsTail = false;
	/// <summary>
	/// Point pressed to begin the stroke; non-null exactly while a stroke is in progress.
	/// </summary>
	private UIDrawingPointWrapper m_currentStartPointer = null;
	/// <summary>
	/// Furthest point the stroke has reached so far, or null before the first accepted move.
	/// </summary>
	private UIDrawingPointWrapper m_currentMovePointer = null;
	private bool m_lockDrawing = false;

	private bool m_isComplete = false;


	/// <summary>
	/// Makes sure a line renderer child exists, applies the serialized width, material and colour
	/// to it, and finds or adds the depth agent.
	/// </summary>
	protected override void onInit(){
		base.onInit ();
		
		if (m_lineRenderer == null) {
			m_lineRenderer = NGUITools.AddChild<UIDrawingLineRenderer> (gameObject);
			m_lineRenderer.name = "line_render";
			m_lineRenderer.transform.localPosition = Vector3.zero;
			m_lineRenderer.transform.localScale = Vector3.one;
		}

		setLineWidth (m_lineSize, m_lineRenderer);
		setLineMaterial (m_lineMaterial, m_lineRenderer);
		setLineColor (m_lineColor, m_lineRenderer);


		m_depthAgent = gameObject.GetComponent<UIVirtualWidget> ();
		if (m_depthAgent == null) {
			m_depthAgent = gameObject.AddComponent<UIVirtualWidget> ();
		}
	}

	/// <summary>
	/// Wires existing points for tracing, sets each point's weight to its list index, syncs depth
	/// and the virtual material, then reapplies the line settings.
	/// </summary>
	protected override void onInitWrapper(){
		base.onInitWrapper ();

		if (m_useCollidePoint) {
			int count = m_points.Count;
			if(count > 0){
				for(int i = 0; i < count; i ++){
					m_points[i].setMouseDownCallback(onPointPressed);
					// The weight set here is the index that isStartPoint, isEndPoint and
					// updateDrawingFrom(point, point) rely on, so it has to match the list order.
					m_points[i].setPointWeight(i);
					m_points[i].setSize(m_pointCollideSize.x, m_pointCollideSize.y);
					m_points[i].updateAllBaseRect();
				}
			}
		}

		if (m_depthAgent != null) {
			m_depthAgent.depth = globalDepth;
			initRenderers();
		}
		

		setLineWidth (m_lineSize, m_lineRenderer);
		setLineMaterial (m_lineMaterial, m_lineRenderer);
		setLineColor (m_lineColor, m_lineRenderer);
	}
	
	/// <summary>
	/// Registers the line material on slot 0 of the depth agent so it is drawn at the agent's
	/// depth.
	/// </summary>
	protected void initRenderers(){
		m_depthAgent.addVirtualMaterial (0, m_lineMaterial);
	}
	
	/// <summary>
	/// Disposes every point and the renderer through the helper, then drops all references and
	/// callbacks so no stale stroke or listener survives.
	/// </summary>
	protected override void onDispose (bool destroy)
	{
		base.onDispose (destroy);
		
		UIWrapperHelper.instance.dispose<UIDrawingPointWrapper> (m_points, false, destroy);
		m_points = null;
		UIWrapperHelper.instance.dispose (m_lineRenderer, false, destroy);
		m_lineRenderer = null;

		m_currentStartPointer = null;
		m_currentMovePointer = null;

		m_depthAgent = null;

		m_drawingStartCallback = null;
		m_drawingCancelCallback = null;
		m_drawingCompleteCallback = null;
	}
	
	protected override void onDepthChange(int value){
		base.onDepthChange (value);
		
		if (m_depthAgent != null) {
			m_depthAgent.depth = globalDepth;
		}
	}

	/// <summary>
	/// Replaces the renderer colour with white carrying only the new alpha, so any tint from
	/// lineColor is overwritten here.
	/// </summary>
	protected override void onAlphaChange(float value){
		base.onAlphaChange(value);

		if (m_lineRenderer != null) {
			Color col = Color.white;
			col.a = value;
			m_lineRenderer.color = col;
		}
	}




	public int depthSize{
		get{
			if(m_depthAgent != null){
				return m_depthAgent.depthSize;
			}else{
				// With no depth agent the line is treated as taking one depth slot.
				return 1;
			}
		}
		set{
			if(m_depthAgent != null){
				m_depthAgent.depthSize = value;
			}
		}
	}
	public int renderQueue{
		get{
			if(m_depthAgent != null){
				return m_depthAgent.renderQueue;
			}else{
				return 0;
			}
		}
	}





	public UIDrawingLineRenderer lineRenderer{
		get{ return m_lineRenderer; }
	}





	public Vector2 lineSize{
		get{ return m_lineSize; }
		// Stores the size only; it reaches the renderer on the next press start, updateDrawing or
		// onInitWrapper.
		set{
			if(m_lineSize.Equals(value)){
				return;
			}

			m_lineSize = value;
		}
	}
	protected void setLineWidth(Vector2 lineWidth, UIDrawingLineRenderer lineRenderer){
		if (lineRenderer == null) {
			return;
		}
		lineRenderer.lineWidth = lineWidth;
	}

	protected void setLineMaterial(Material mat, UIDrawingLineRenderer lineRenderer){
		if (lineRenderer == null) {
			return;
		}
		lineRenderer.setMaterial (mat);
	}

	protected void setLineColor(Color col, UIDrawingLineRenderer lineRenderer){
		if (lineRenderer == null) {
			return;
		}
		lineRenderer.color = col;
	}

	public Color lineColor{
		get{ return m_lineColor; }
		set{
			if(m_lineColor == value){
				return;
			}
			
			m_lineColor = value;
			setLineColor(m_lineColor, m_lineRenderer);
		}
	}
	
	public Material lineMaterial{
		get{ return m_lineMaterial; }
		set{
			if(m_lineMaterial == value){
				return;
			}
			
			m_lineMaterial = value;
			setLineMaterial(m_lineMaterial, m_lineRenderer);
		}
	}
	
	/// <summary>
	/// Toggling turns colliders on or off on every existing point; it does not rewire their press
	/// callbacks.
	/// </summary>
	public bool useCollidePoint{
		get{ return m_useCollidePoint; }
		set{
			if(m_useCollidePoint == value){
				return;
			}
			
			m_useCollidePoint = value;
			
			int count = m_points.Count;
			if (count > 0) {
				for(int i = 0; i < count; i ++){
					m_points[i].useCollider(m_useCollidePoint);
				}
			}
		}
	}
	public Vector2 pointCollideSize{
		get{ return m_pointCollideSize; }
		set{
			if(m_pointCollideSize == value){
				return;
			}
			
			m_pointCollideSize = value;
			
			int count = m_points.Count;
			if (count > 0) {
				for(int i = 0; i < count; i ++){
					m_points[i].setSize(m_pointCollideSize.x, m_pointCollideSize.y);
				}
			}
		}
	}
	public Vector2 pointCollideOffset{
		get{ return m_pointCollideOffset; }
		set{
			if(m_pointCollideOffset == value){
				return;
			}
			
			m_pointCollideOffset = value;
			
			int count = m_points.Count;
			if (count > 0) {
				for(int i = 0; i < count; i ++){
					m_points[i].setOffset(m_pointCollideOffset.x, m_pointCollideOffset.y);
				}
			}
		}
	}

	public int drawGap{
		get{ return m_drawGap; }
		set{ m_drawGap = value; }
	}

	public int startLength{
		get{ return m_startLength;}
		set{ m_startLength = value; }
	}
	
	public int endLength{
		get{ return m_endLength;}
		set{ m_endLength = value; }
	}

	/// <summary>
	/// Sets the size without equality check and, like lineSize, without pushing it to the renderer.
	/// </summary>
	public void setLineSize(float vx, float vy){
		m_lineSize.x = vx;
		m_lineSize.y = vy;
	}

	/// <summary>
	/// Builds and configures a point child but does not add it to m_points or link it;
	/// addDrawingPoint and addDrawingPointAt do that.
	/// </summary>
	public UIDrawingPointWrapper createDrawingPoint(){
		UIDrawingPointWrapper point = NGUITools.AddChild<UIDrawingPointWrapper> (gameObject);
		point.name = "point";
		point.transform.localPosition = Vector3.zero;
		point.transform.localScale = Vector3.one;
		
		if (m_useCollidePoint) {
			point.useCollider(true);
			point.setSize(m_pointCollideSize.x, m_pointCollideSize.y);
			point.setMouseDownCallback (onPointPressed);
			point.setMouseUpCallback (onPointReleased);
		} else {
			point.useCollider(false);
			point.setMouseDownCallback(null);
			point.setMouseUpCallback(null);
		}
		
		point.setLineWrapper (this);

		return point;
	}

	public void updateDrawingPointNames(){
		int count = m_points.Count;
		if (count > 0) {
			for(int i = 0; i < count; i ++){
				m_points[i].name = string.Format("point_{0}", i);
			}
		}
	}

	/// <summary>
	/// Appends a point after the current tail; with an empty list getDrawingPointAt(-1) returns
	/// null, so the new point becomes a lone head.
	/// </summary>
	public UIDrawingPointWrapper addDrawingPoint(){
		UIDrawingPointWrapper point = createDrawingPoint ();

		int lastIndex = m_points.Count;
		UIDrawingPointWrapper prev = getDrawingPointAt (lastIndex - 1);
		point.setPreviousPoint (prev);
		point.setNextPoint (null);
		if (prev != null) {
			prev.setNextPoint (point);
		}
		
		m_points.Add (point);
		return point;
	}
	/// <summary>
	/// Links the new point between the points at index-1 and index before inserting; List.Insert
	/// throws if index is greater than the count.
	/// </summary>
	public UIDrawingPointWrapper addDrawingPointAt(int index){
		UIDrawingPointWrapper point = createDrawingPoint ();
		
		UIDrawingPointWrapper prev = getDrawingPointAt (index - 1);
		UIDrawingPointWrapper next = getDrawingPointAt (index);

		point.setPreviousPoint (prev);
		point.setNextPoint (next);
		if (prev != null) {
			prev.setNextPoint (point);
		}
		if (next != null) {
			next.setPreviousPoint (point);
		}
		
		m_points.Insert (index, point);
		return point;
	}
	public int getDrawingPointIndex(UIDrawingPointWrapper point){
		if (point == null) {
			return -1;
		}
		return m_points.IndexOf (point);
	}


	/// <summary>
	/// Inserts count points evenly spaced on the straight segment between the neighbours at
	/// insertIndex-1 and insertIndex, doing nothing if either neighbour is missing.
	/// </summary>
	public void insertDrawingPoints(int insertIndex, int count){
		UIDrawingPointWrapper prevPoint = getDrawingPointAt (insertIndex - 1);
		UIDrawingPointWrapper nextPoint = getDrawingPointAt (insertIndex);

		if (prevPoint == null || nextPoint == null) {
			return;
		}

		Vector3 prevPos = prevPoint.transform.localPosition;
		Vector3 nextPos = nextPoint.transform.localPosition;

		float distance = Vector3.Distance (prevPos, nextPos);

		// Splitting into count+1 gaps; for count 2 and distance 30 each gap is 10.
		float dis = distance / (count + 1.0f);

		UIDrawingPointWrapper point = null;
		Vector3 pos = Vector3.zero;
		Vector3 dir = Vector3.zero;

		dir = nextPos - prevPos;
		dir = Vector3.Normalize(dir);

		// Each new point is inserted at insertIndex, in front of the ones already placed, so they
		// are positioned from far to near: with count 2 and gap 10, i=0 lands at 20 and i=1 at 10,
		// giving the order prev, 10, 20, next.
		for (int i = 0; i < count; i ++) {
			point = addDrawingPointAt(insertIndex);
			pos = prevPos + dir * (count - 1 - i + 1.0f) * dis;
			pos.z = 0.0f;
			point.transform.localPosition = pos;
		}
	}

	/// <summary>
	/// A point not in the list gives IndexOf -1, which removeDrawingPointAt ignores.
	/// </summary>
	public void removeDrawingPoint(UIDrawingPointWrapper point, bool destroy = true){
		removeDrawingPointAt (m_points.IndexOf (point), destroy);
	}
	
	/// <summary>
	/// Relinks the neighbours around the removed point and unhooks its callbacks before removing
	/// it, optionally destroying it as well.
	/// </summary>
	public void removeDrawingPointAt(int index, bool destroy = true){
		if (index < 0 || index >= m_points.Count) {
			return;
		}

		UIDrawingPointWrapper prev = getDrawingPointAt (index - 1);
		UIDrawingPointWrapper next = getDrawingPointAt (index + 1);

		if (prev != null) {
			prev.setNextPoint (next);
		}
		if (next != null) {
			next.setPreviousPoint (prev);
		}

		UIDrawingPointWrapper point = m_points[index];
		point.setMouseDownCallback (null);
		point.setMouseUpCallback (null);

		m_points.RemoveAt (index);
		
		if (destroy) {
			UIWrapperHelper.instance.destroy (point, true);
		}
		point = null;
	}

	public UIDrawingPointWrapper getDrawingPointAt(int index){
		if (index < 0 || index >= m_points.Count) {
			return null;
		}
		
		return m_points [index];
	}

	public UIDrawingPointWrapper getHeadDrawingPoint(){
		if (m_points.Count <= 0) {
			return null;
		}
		return m_points [0];
	}
	
	public UIDrawingPointWrapper getTailDrawingPoint(){
		if (m_points.Count <= 0) {
			return null;
		}
		return m_points [m_points.Count - 1];
	}

	public int getDrawingPointCount(){
		return m_points.Count;
	}

	
	public UIDrawingPointWrapper getCurrentStartPoint(){
		return m_currentStartPointer;
	}
	public UIDrawingPointWrapper getCurrentMovePoint(){
		return m_currentMovePointer;
	}

	public void setDrawingStartCallback(UIStatic.UIDelegate<UIDrawingLineWrapper> callback){
		m_drawingStartCallback = callback;
	}
	
	public void setDrawingCancelCallback(UIStatic.UIDelegate<UIDrawingLineWrapper> callback){
		m_drawingCancelCallback = callback;
	}
	
	public void setDrawingCompleteCallback(UIStatic.UIDelegate<UIDrawingLineWrapper> callback){
		m_drawingCompleteCallback = callback;
	}

	public void setLockDrawing(bool lockOrNot){
		m_lockDrawing = lockOrNot;
	}
	public bool isLockDrawingNow(){
		return m_lockDrawing;
	}

	public void setIsComplete(bool value){
		m_isComplete = value;
	}
	public bool isComplete(){
		return m_isComplete;
	}


	/// <summary>
	/// Uses the current list index; with count 10 and both lengths 4, indices 0 to 3 and 6 to 9
	/// match, while the i &gt; 0 test leaves the last index to the first check.
	/// </summary>
	public bool isStartOrEndPoint (UIDrawingPointWrapper point)
	{
		int index = m_points.IndexOf (point);
		if (index == 0 || index == m_points.Count - 1) {
			return true;
		}
		if (m_startLength > 1) {
			if(index < m_startLength){
				return true;
			}
		}
		if (m_endLength > 1) {
			int i = m_points.Count - 1 - index;
			if(i > 0 && i < m_endLength){
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Uses the point weight rather than the list index; with startLength 4, weights 0 to 3 count
	/// as start.
	/// </summary>
	protected bool isStartPoint(UIDrawingPointWrapper point){
		if (point != null) {
			if(m_startLength > 1){
				return point.getPointWeight() < m_startLength;
			}else{
				return isHeadPoint(point);
			}
		}
		return false;
	}
	protected bool isEndPoint(UIDrawingPointWrapper point){
		if (point != null) {
			if(m_endLength > 1){
				// Distance from the tail in weights; with 10 points and endLength 4, weights 6 to
				// 9 give i from 3 to 0 and count as end.
				int i = m_points.Count - 1 - point.getPointWeight();
				return i >= 0 && i < m_endLength;
			}else{
				return isTailPoint(point);
			}
		}
		return false;
	}
	protected bool isHeadPoint(UIDrawingPointWrapper point){
		return point != null && point.Equals (getHeadDrawingPoint ());
	}

	protected bool isTailPoint(UIDrawingPointWrapper point){
		return point != null && point.Equals (getTailDrawingPoint ());
	}




	/// <summary>
	/// move false is the initial press, which can only begin a stroke; move true is a drag over a
	/// point, which is only handled once a stroke exists and the point differs from its start.
	/// </summary>
	protected void onPointPressed(UIDrawingPointWrapper point, bool move){
		if (m_lockDrawing) {
			return;
		}
		if (m_isComplete) {
			return;
		}
		if (point == null) {
			return;
		}

		if (!move) {
			if(m_currentStartPointer == null){
				// Start region is tested first, so when the regions overlap on a short line the
				// stroke runs from the head.
				if (isStartPoint (point)) {
					m_startIsTail = false;
					m_currentStartPointer = point;
					
					setLineWidth(m_lineSize, m_lineRenderer);
					
					notifyStart ();
				} else if(isEndPoint(point)){
					m_startIsTail = true;
					m_currentStartPointer = point;
					
					// Swapped width for a stroke that begins at the tail, matching the reversed
					// drawing order.
					Vector2 realLineSize = new Vector2(m_lineSize.y, m_lineSize.x);
					setLineWidth(realLineSize, m_lineRenderer);
					
					notifyStart ();
				}
			}
		} else {
			if(m_currentStartPointer != null && !m_currentStartPointer.Equals(point)){
				if(m_startIsTail){
					onTailPointPressed(point);
				}else{
					onHeadPointPressed(point);
				}
			}
		}
	}
	/// <summary>
	/// Handles drags for a stroke that runs toward the tail, always redrawing from the head up to
	/// the current move point.
	/// </summary>
	protected void onHeadPointPressed(UIDrawingPointWrapper point){
		if (isHeadPoint(point)) {
			return;
		}
		
		if (m_currentMovePointer == null) {
			// The first accepted move must pass the start point's compareNextPoint check; other
			// points are ignored.
			if(m_currentStartPointer.compareNextPoint(point)){
				m_currentMovePointer = point;
				
				updateDrawingFrom(null, m_currentMovePointer);
			}
		} else {
			if(m_currentMovePointer.isPointAfter(point, drawGap)){
				m_currentMovePointer = point;
				
				// After advancing, also takes in any following points that are already pressed, so
				// the move point jumps to the end of a pressed run.
				for(UIDrawingPointWrapper nextUpdatePoint = point.getNextPoint(); nextUpdatePoint != null && nextUpdatePoint.isPressed();
				    nextUpdatePoint = nextUpdatePoint.getNextPoint()){
					m_currentMovePointer = nextUpdatePoint;
				}
				
				updateDrawingFrom(null, m_currentMovePointer);
			}else if(m_currentMovePointer.isPointBefore(point)){
				
				UIDrawingPointWrapper nextUpdatePoint = m_currentMovePointer.getNextPoint();
				if(nextUpdatePoint == null || !nextUpdatePoint.isPressed()){
					if(!m_currentMovePointer.isPressed()){
						m_currentMovePointer = point;
						
						// Going back to the start point resets to a stroke with no progress and
						// wipes the drawing.
						if(m_currentMovePointer.Equals(m_currentStartPointer)){
							m_currentMovePointer = null;
							
							clearDrawing();
						}else{
							updateDrawingFrom(null, m_currentMovePointer);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Mirror of onHeadPointPressed for a stroke that runs toward the head, drawing from the move
	/// point to the tail in reverse.
	/// </summary>
	protected void onTailPointPressed(UIDrawingPointWrapper point){
		if (isTailPoint(point)) {
			return;
		}
		
		if (m_currentMovePointer == null) {
			if(m_currentStartPointer.comparePreviousPoint(point)){
				m_currentMovePointer = point;
								
				updateDrawingFrom(m_currentMovePointer, null);
			}
		} else {
			if(m_currentMovePointer.isPointBefore(point, drawGap)){
				m_currentMovePointer = point;
				
				for(UIDrawingPointWrapper nextUpdatePoint = point.getPreviousPoint(); nextUpdatePoint != null && nextUpdatePoint.isPressed();
				    nextUpdatePoint = nextUpdatePoint.getPreviousPoint()){
					m_currentMovePointer = nextUpdatePoint;
				}
				
				updateDrawingFrom(m_currentMovePointer, null);
			}else if(m_currentMovePointer.isPointAfter(point)){
				
				UIDrawingPointWrapper nextUpdatePoint = m_currentMovePointer.getPreviousPoint();
				if(nextUpdatePoint == null || !nextUpdatePoint.isPressed()){
					if(!m_currentMovePointer.isPressed()){
						m_currentMovePointer = point;
						
						if(m_currentMovePointer.Equals(m_currentStartPointer)){
							m_currentMovePointer = null;
							
							clearDrawing();
						}else{
							updateDrawingFrom(m_currentMovePointer, null);
						}
					}
				}
			}
		}
	}

	protected void onPointReleased(UIDrawingPointWrapper point){

	}
	
	
	
	
	
	
	/// <summary>
	/// Success raises the complete callback, which also locks further strokes through m_isComplete;
	/// failure raises cancel and clears the line. Either way the stroke pointers are reset, ending
	/// isMoving.
	/// </summary>
	protected void setComplete(bool success){
		if (success) {
			notifyComplete ();
		} else {
			notifyCancel ();
			clearDrawing();
		}
		
		m_currentMovePointer = null;
		m_currentStartPointer = null;
	}
	
	
	
	protected void notifyStart(){
		if (m_drawingStartCallback != null) {
			m_drawingStartCallback(this);
		}
	}
	protected void notifyCancel(){
		if (m_drawingCancelCallback != null) {
			m_drawingCancelCallback(this);
		}
	}
	protected void notifyComplete(){
		setIsComplete (true);
		if (m_drawingCompleteCallback != null) {
			m_drawingCompleteCallback(this);
		}
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Redraws the whole chain in one direction with the matching width, clearing the drawing when
	/// there are no points.
	/// </summary>
	public void updateDrawing(bool reverse){
		if (reverse) {
			Vector2 realLineSize = new Vector2 (m_lineSize.y, m_lineSize.x);
			setLineWidth(realLineSize, m_lineRenderer);
		} else {
			setLineWidth(m_lineSize, m_lineRenderer);
		}
		
		int pCount = m_points.Count;
		if (pCount > 0) {
			if(!updateDrawingSingleLine(0, m_points.Count - 1, m_lineRenderer, reverse)){
				clearDrawing();
			}
		} else {
			clearDrawing();
		}
	}
	
	/// <summary>
	/// Writes the positions of points indexFrom to indexTo into the renderer, returning false for a
	/// missing renderer or an invalid or inverted range. A point with detail positions contributes
	/// one position per detail, each an offset added to the point's own position; a failed detail
	/// lookup falls back to the point position. Forward, a plain A followed by B with 3 details
	/// gives A, B+d0, B+d1, B+d2, so 4 positions; reverse walks points and details backwards.
	/// </summary>
	protected bool updateDrawingSingleLine(int indexFrom, int indexTo, UIDrawingLineRenderer lineRender, bool reverse){
		if (lineRender == null) {
			return false;
		}
		if (indexFrom < 0 || indexFrom >= m_points.Count) {
			return false;
		}
		if (indexTo < 0 || indexTo >= m_points.Count) {
			return false;
		}
		if (indexFrom > indexTo) {
			return false;
		}
		
		Vector3 pos = Vector3.zero;
		
		int lineCount = 0;
		int pointCount = 0;
		int detailPointCount = 0;
		int j = indexFrom;
		
		Vector3 detailPos = Vector3.zero;
		
		if (reverse) {
			j = indexTo;
			for (; j >= indexFrom; j --) {
				pos = m_points [j].transform.localPosition;
				
				detailPointCount = m_points [j].getDetailPointCount ();
				if(detailPointCount <= 0){
					lineRender.setPositionAt (lineCount, pos);
					lineCount ++;
				}else{
					pointCount = detailPointCount - 1;
					for (; pointCount >= 0; pointCount --) {
						if (!m_points [j].getDetailPositionAt (pointCount, ref detailPos)) {
							detailPos = pos;
						} else {
							detailPos += pos;
						}
						
						lineRender.setPositionAt (lineCount, detailPos);
						lineCount ++;
					}
				}
			}
		} else {
			j = indexFrom;
			for (; j <= indexTo; j ++) {
				pos = m_points [j].transform.localPosition;
				
				detailPointCount = m_points [j].getDetailPointCount ();
				if(detailPointCount <= 0){
					lineRender.setPositionAt (lineCount, pos);
					lineCount ++;
				}else{
					pointCount = 0;
					for (; pointCount < detailPointCount; pointCount ++) {
						if (!m_points [j].getDetailPositionAt (pointCount, ref detailPos)) {
							detailPos = pos;
						} else {
							detailPos += pos;
						}
						lineRender.setPositionAt (lineCount, detailPos);
						lineCount ++;
					}
				}
			}
		}
		
		// Trims the renderer to the positions written this pass so leftovers from a longer earlier
		// line are not drawn.
		lineRender.setPositionCount (lineCount);
		lineRender.updateTexture ();
		
		return true;
	}
	
	/// <summary>
	/// Clamps both indices into the list range and draws in the direction of the current stroke; an
	/// empty list clamps to -1 and ends in clearDrawing.
	/// </summary>
	public void updateDrawingFrom(int indexFrom, int indexTo){
		if (indexFrom < 0) {
			indexFrom = 0;
		}
		if (indexTo < 0) {
			indexTo = 0;
		}
		
		if (indexTo >= m_points.Count) {
			indexTo = m_points.Count - 1;
		}
		if (indexFrom >= m_points.Count) {
			indexFrom = m_points.Count - 1;
		}
		
		if (indexFrom > indexTo) {
			clearDrawing ();
			return;
		}
		
		if (!updateDrawingSingleLine (indexFrom, indexTo, m_lineRenderer, m_startIsTail)) {
			clearDrawing();
		}
	}
	/// <summary>
	/// Null ends mean the head and tail; the points' weights are used as list indices.
	/// </summary>
	public void updateDrawingFrom(UIDrawingPointWrapper pointFrom, UIDrawingPointWrapper pointTo){
		if (m_points.Count <= 0) {
			return;
		}
		
		if (pointFrom == null) {
			pointFrom = m_points[0];
		}
		if (pointTo == null) {
			pointTo = m_points[m_points.Count - 1];
		}
		
		int weightFrom = pointFrom.getPointWeight ();
		int weightTo = pointTo.getPointWeight ();
		updateDrawingFrom (weightFrom, weightTo);
	}
	
	/// <summary>
	/// Builds the same sequence of positions updateDrawingSingleLine would write for the whole
	/// chain, returning an empty list when there are no points.
	/// </summary>
	public List<Vector3> generatePositions(bool reverse){
		
		List<Vector3> poses = new List<Vector3> ();
		
		int pCount = m_points.Count;
		if (pCount > 0) {
			int indexFrom = 0;
			int indexTo = m_points.Count - 1;
			
			Vector3 pos = Vector3.zero;
			int detailPointCount = 0;
			int pointCount = 0;
			int j = indexFrom;
			
			Vector3 detailPos = Vector3.zero;
			
			if (reverse) {
				j = indexTo;
				for (; j >= indexFrom; j --) {
					pos = m_points [j].transform.localPosition;
					
					detailPointCount = m_points [j].getDetailPointCount ();
					if(detailPointCount <= 0){
						poses.Add (pos);
					}else{
						pointCount = detailPointCount - 1;
						for (; pointCount >= 0; pointCount --) {
							if (!m_points [j].getDetailPositionAt (pointCount, ref detailPos)) {
								detailPos = pos;
							} else {
								detailPos += pos;
							}
							
							poses.Add (detailPos);
						}
					}
				}
			} else {
				j = indexFrom;
				for (; j <= indexTo; j ++) {
					pos = m_points [j].transform.localPosition;
					
					detailPointCount = m_points [j].getDetailPointCount ();
					if(detailPointCount <= 0){
						poses.Add (pos);
					}else{
						pointCount = 0;
						for (; pointCount < detailPointCount; pointCount ++) {
							if (!m_points [j].getDetailPositionAt (pointCount, ref detailPos)) {
								detailPos = pos;
							} else {
								detailPos += pos;
							}

							poses.Add (detailPos);
						}
					}
				}
			}
		}
		
		return poses;
	}
	
	/// <summary>
	/// Turns off custom touch size on every point outside the start and end regions, leaving those
	/// regions unchanged.
	/// </summary>
	public void updateDrawingPointTouchSize(){
		int pCount = m_points.Count;
		for (int i = 0; i < pCount; i ++) {
			if(!isStartOrEndPoint(m_points[i])){
				m_points[i].customTouchSize = false;
			}
		}
	}
	
	public bool isMoving(){
		return m_currentStartPointer != null;
	}
	
	public void clearDrawing(){
		if (m_lineRenderer != null) {
			m_lineRenderer.clearTexture ();
		}
	}
	
	/// <summary>
	/// Asks the renderer to drop positions from index m_points.Count onward.
	/// </summary>
	public void clearSparePositions(){
		if (m_lineRenderer != null) {
			m_lineRenderer.removePositionFrom(m_points.Count);
		}
	}
	
	
	
	
	
	
	
	
	/// <summary>
	/// Polls every frame while a stroke is active and tracing is allowed, deciding the outcome once
	/// the mouse is up.
	/// </summary>
	private void Update(){
		if (!m_useCollidePoint) {
			return;
		}
		if (m_lockDrawing) {
			return;
		}
		if (m_isComplete) {
			return;
		}
		if (m_currentStartPointer == null) {
			return;
		}

		if (!TrueUIControllerCenter.instance.isMouseDown ()) {	// up == complete
			// Releasing before any move was accepted cancels the stroke.
			if(m_currentMovePointer == null){
				setComplete(false);
			}else{
				// A stroke succeeds only when its move point reached the end opposite where it
				// began; any other release cancels it.
				if(m_startIsTail){
					if(isHeadPoint(m_currentMovePointer)){
						setComplete(true);
						return;
					}
				}else{
					if(isTailPoint(m_currentMovePointer)){
						setComplete(true);
						return;
					}
				}
				
				setComplete(false);
			}
		}
		
	}
}
