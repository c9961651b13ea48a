using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;

namespace CyviDor
{
	public class PipeMapEdit : PipeMouseTouch
	{
	
		/// <summary>
		/// The grid has 12 columns and 7 rows, and every grid array in the class is indexed [row,
		/// column], that is [y, x], while PipePanel stores posX as the column and posY as the row.
		/// </summary>
		private const int wCellNum = 12;				
		private const int hCellNum = 7;		
		/// <summary>
		/// This is the reference screen width: pixel sizes are scaled by Screen.width /
		/// DEFAULT_WIDTH, so cells are 88 pixels apart on a 1400-wide screen and 44 on a 700-wide
		/// one.
		/// </summary>
		private const int DEFAULT_WIDTH = 1400;
	
		/// <summary>
		/// Holds one GameObject per cell; drops and loads replace entries here, and
		/// generateSceneStr reads the map back from it.
		/// </summary>
		private GameObject[,] allPanels;
	
		private const float cellWidth = 88f;
		private const float paddingLeft = 120f;
	
		/// <summary>
		/// These are set in the scene. initStartEnd gives them PipePanel types -1 and -2, and
		/// dropping one on a border cell places a copy on the grid.
		/// </summary>
		public GameObject startExamplePanel ;	
		public GameObject endExamplePanel;

		public GameObject saveBtn;
		public GameObject loadBtn;

		/// <summary>
		/// These are the start and end pieces placed on the grid. Once one is set, dropping the
		/// matching palette piece again swaps the existing piece with the target instead of making
		/// another copy.
		/// </summary>
		private GameObject startPanel ;	
		private GameObject endPanel;
		/// <summary>
		/// The cell under the dragged piece. onDragOver sets it only for empty or border cells, and
		/// OnDrop treats null as "snap back".
		/// </summary>
		private GameObject overPanel;
	
		private Sprite[] pipeSprite ;
		/// <summary>
		/// World positions of each cell's centre, its top-left corner (minPos) and its bottom-right
		/// corner (maxPos), all filled in by Start.
		/// </summary>
		private Vector3[,] allPos ;
		private Vector3[,] minPos;
		private Vector3[,] maxPos ;
		/// <summary>
		/// Captured in initStartEnd so a start or end palette piece can be returned there after a
		/// drop.
		/// </summary>
		private Vector3 startExamplePos;
		private Vector3 endExamplePos ;
	
		/// <summary>
		/// Column and row centres in screen pixels, before Start converts them to world space.
		/// </summary>
		private float[] widthPos ;
		private float[] heightPos;
	
		//exmaple pipe pos
		private Vector3[] exmplePos;
		private GameObject[] exampleObj;
		const int EXAMPLE_NUM = 6;
		const int SPRITE_NUM = 8;
	
	
		private GameObject selectedExample;
		private bool isTouched = false;
		private bool ischange = false;
		private Vector3 offset;
		private int touchedCellX = -1;
		private int touchedCellY = -1;
	
		private int hittedX = -1;
		private int hittedY = -1;
		bool isFirstTouch = true;
	
		/// <summary>
		/// The file name, without extension, used by save and load; OnClick ignores clicks while it
		/// is empty.
		/// </summary>
		public string input ;
	
		// Use this for initialization
		void Start ()
		{
			// These must be allocated before initExample and initEmptyPanel write into them. The
			// palette arrays hold five entries, matching exampleCount in initExample.
			exmplePos = new Vector3[5];
			exampleObj = new GameObject[5];
			allPanels = new GameObject[hCellNum, wCellNum];
			allPos = new Vector3[hCellNum, wCellNum];
			minPos = new Vector3[hCellNum, wCellNum];
			maxPos = new Vector3[hCellNum, wCellNum];
		
			pipeSprite = new Sprite[SPRITE_NUM];
			try {
				// Sprites are stored by their numeric asset name, so a sprite named "3" lands in
				// pipeSprite[3]. Names must parse as integers from 0 to 7, and only UnityException
				// is caught here.
				UnityEngine.Object[] tempSprites = Resources.LoadAll("smallGame/pipe");
				foreach (UnityEngine.Object item in tempSprites) {
					if (item is Sprite) {
						int id = int.Parse(item.name);					
						pipeSprite [id] = (Sprite)item;
					}
				}
			} catch (UnityException e) {
				if (DebugInfo.DEBUG) {
					DebugInfo.LogError("LOAD PIPE IMAGE FAIL");
				}
				Debug.LogException(e);
			}
					
		
			float width = Screen.width;
			float ratio = width / DEFAULT_WIDTH;
		
			// Both position tables must exist before the loop below converts them, and initExample
			// needs pipeSprite already loaded.
			initWidthPos();			
			initHeightPos();
			initExample();
		
			for (int i = 0; i < hCellNum; i++) {
				for (int j = 0; j < wCellNum; j++) {
					Vector3 translatePos = Camera.main.ScreenToWorldPoint(new Vector3 (widthPos [j], heightPos [i], 0));
					allPos [i, j] = new Vector3 (translatePos.x, translatePos.y, 0);
				
					// The cell bounds are half a scaled cell either side of the centre: at ratio
					// 1, a column centred at 776 spans 732 to 820.
					float miniX = widthPos [j] - cellWidth * ratio * 0.5f;
					float maxX = widthPos [j] + cellWidth * ratio * 0.5f;
				
					float maxY = heightPos [i] + cellWidth * ratio * 0.5f;					
					float miniY = heightPos [i] - cellWidth * ratio * 0.5f;
				
				
					// Pairing min x with max screen y makes minPos the top-left corner and maxPos
					// the bottom-right corner on screen.
					minPos [i, j] = Camera.main.ScreenToWorldPoint(new Vector3(miniX, maxY, 0));
					maxPos [i, j] = Camera.main.ScreenToWorldPoint(new Vector3(maxX, miniY, 0));
				}
			}

			initScene(0);
				
		}

		/// <summary>
		/// With iscenter fixed at 0, the grid sits paddingLeft to the right of screen centre,
		/// leaving room for the palette. Column 5 ends at leftPos and column 6 begins there. For
		/// example, at width 1400 leftPos is 820, so column 5 is centred at 776, column 0 at 336,
		/// column 6 at 864 and column 11 at 1304.
		/// </summary>
		void initWidthPos ()
		{
			float width = Screen.width;
			float ratio = width / DEFAULT_WIDTH;
			widthPos = new float[wCellNum];
			int iscenter = 0;
			//center : 5,
			int center = 5;
			if (iscenter == 0) {
				float leftPos = width/2f + paddingLeft*ratio;
				for (int i = center; i >=0 ; i--) {
					widthPos [i] = leftPos - cellWidth*ratio*(center - i + 0.5f);
				}
				for (int j =center + 1; j < wCellNum; j++) {
					widthPos [j] = leftPos + cellWidth*ratio*(j - center - 0.5f);
				}
			} else {
				widthPos [center] = width / 2f;
				for (int i = center - 1; i >= 0; i--) {
					widthPos [i] = widthPos [center] - cellWidth*ratio*(center - i);
				}
				for (int j=center +1; j<wCellNum; j++) {
					widthPos [j] = widthPos [center] + cellWidth*ratio*(j - center);
				}
			}
		
		
		
		}
	
		/// <summary>
		/// iscenter is 1, so the else branch runs: row 3 sits at screen middle and lower row
		/// indices go up the screen. At height 800 and ratio 1, row 0 is at 664, row 3 at 400 and
		/// row 6 at 136.
		/// </summary>
		void initHeightPos ()
		{
			float height = Screen.height;
			float width = Screen.width;
			float ratio = width / DEFAULT_WIDTH;

			heightPos = new float[hCellNum];
			int iscenter = 1;

			//center : 3,
			int center = 3;
			if (iscenter == 0) {
				float midPos = height/2f;
				for (int i = center - 1; i >= 0; i--) {
					heightPos [i] = midPos + cellWidth*ratio*(center - i -0.5f);
				}
				for (int j =center + 1; j < wCellNum; j++) {
					heightPos [j] = midPos - cellWidth*ratio*(j - center -0.5f);
				}
			} else {
				heightPos [center] = height / 2f;
				for (int i = center - 1; i >= 0; i--) {
					heightPos [i] = heightPos [center] + cellWidth*ratio*(center - i);
				}
				for (int j=center +1; j<hCellNum; j++) {
					heightPos [j] = heightPos [center] - cellWidth*ratio*(j - center);
				}
			}
		
		
		}
	
		void initExample()
		{
			float width = Screen.width;
			float ratio = width / DEFAULT_WIDTH;
			float posX = paddingLeft*ratio;
			float height = Screen.height;

			int exampleCount = 5;
			int center = exampleCount / 2;
			// The palette is one column at x = paddingLeft*ratio, with index 2 at mid-height and
			// neighbours one scaled cell apart; index 0 is at the top.
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(posX, height / 2f, 0));
			float center_pos = height/2f;
			exmplePos [center] = new Vector3(pos.x, pos.y, 0);
			for (int i = center - 1; i >= 0; i--) {
				float tmp_pos = center_pos + cellWidth*ratio*(center - i);
				pos = Camera.main.ScreenToWorldPoint(new Vector3(posX, tmp_pos, 0));
				exmplePos [i] = new Vector3(pos.x, pos.y, 0);
			}
			for (int j =center + 1; j <exampleCount; j++) {
				float tmp_pos = center_pos - cellWidth*ratio*(j - center);;
				pos = Camera.main.ScreenToWorldPoint(new Vector3(posX, tmp_pos, 0));
				exmplePos [j] = new Vector3(pos.x, pos.y, 0);
			}
		

			for(int i=0; i<exampleCount; i++)
			{
				// Each palette piece shows sprite i and has pic_id i. Its posY is set to i, not a
				// grid row, so moveBack and OnDrop can return it to exmplePos[i].
				exampleObj[i] = new GameObject();
				exampleObj[i].name = "base_"+i;
				exampleObj[i].transform.position=exmplePos[i];
				SpriteRenderer sr = exampleObj[i].AddComponent<SpriteRenderer>();
				sr.sprite= pipeSprite[i];
			
				BoxCollider bc = exampleObj[i].AddComponent<BoxCollider>();
				// The collider is one world unit square whatever the scaled cell size.
				bc.size = new Vector3(1f, 1f, 0.1f);
			
				PipePanel pipePanel = exampleObj[i].AddComponent<PipePanel>();
				pipePanel.pic_id = i;
				pipePanel.posY = i;			
				pipePanel.type = TYPE_EXAMPLE;
			}
		
		}
	
		void initStartEnd()
		{
			// pic_id 1 lets the copies placed on the grid pass generateSceneStr's pic_id 1 to 4
			// filter and be saved.
			startExamplePanel.name="startExamplePanel";
			BoxCollider bc = (BoxCollider)startExamplePanel.AddComponent<BoxCollider>();
			bc.size = new Vector3(1f, 1f, 1f);
			PipePanel pipePanel = (PipePanel)startExamplePanel.AddComponent<PipePanel>();
			pipePanel.type = -1;
			pipePanel.pic_id=1;
			startExamplePos=startExamplePanel.transform.position;

			endExamplePanel.name="endExamplePanel";		
			bc = (BoxCollider)endExamplePanel.AddComponent<BoxCollider>();
			bc.size = new Vector3(1f, 1f, 1f);		
			pipePanel = (PipePanel)endExamplePanel.AddComponent<PipePanel>();
			pipePanel.type = -2;
			pipePanel.pic_id=1;
			
			endExamplePos=endExamplePanel.transform.position;
			
		}
		void initScene(int sceneId)
		{
			initEmptyPanel();
			initStartEnd ();
		}
	
		/// <summary>
		/// The outer loop runs over columns and the inner one over rows, and only null cells are
		/// filled. Column 0 or 11 and row 0 or 6 form the border ring of TYPE_CANNOTREACH cells,
		/// leaving a 10 by 5 interior of TYPE_EMPTY cells. For example, row 0 column 4 is border,
		/// while row 3 column 4 is empty.
		/// </summary>
		void initEmptyPanel()
		{		
			for (int i=0; i<wCellNum; i++) {
				for (int j=0; j<hCellNum; j++) {
			
					if(allPanels[j, i] == null)
					{
						allPanels [j, i] = new GameObject ();
						string name1 = "cell_" + j + "_" + i;
						allPanels[j, i].name=name1;		
					
					
						if (i == 0 || j == 0 || i == 11 || j == 6) {					
							SpriteRenderer sr1 = (SpriteRenderer)allPanels [j, i].AddComponent<SpriteRenderer> ();					
							sr1.sprite=pipeSprite[SPRITE_EMPTY_CANNOTREACH];						
							BoxCollider bc = (BoxCollider)allPanels [j, i].AddComponent<BoxCollider> ();
							bc.size = new Vector3(1f, 1f, 0.1f);

							createPipePanel(i, j, 0, TYPE_CANNOTREACH, 0,allPanels[j,i]);						
							allPanels[j, i].transform.position=allPos[j, i];
						} else {

							SpriteRenderer sr1 = (SpriteRenderer)allPanels [j, i].AddComponent<SpriteRenderer> ();					
							sr1.sprite=pipeSprite[SPRITE_EMPTY];													
							BoxCollider bc = (BoxCollider)allPanels [j, i].AddComponent<BoxCollider> ();
							bc.size = new Vector3(1f, 1f, 0.1f);
							createPipePanel(i, j, 0, TYPE_EMPTY, 0, allPanels[j, i]);
							allPanels[j, i].transform.position=allPos[j, i];
						}
					}				
				}
			}
		}
	
		/// <summary>
		/// The arguments are column then row. pipeVal is worked out from pic_id and rotate, so it
		/// reflects the rotation given here.
		/// </summary>
		void createPipePanel(int posx, int posy, int rotate, int type, int pic_id, GameObject obj)
		{
			PipePanel pipePanel = (PipePanel)obj.AddComponent<PipePanel> ();
			pipePanel.posX=posx;
			pipePanel.posY = posy;
			pipePanel.rotate = rotate;
			pipePanel.type = type;
			pipePanel.pic_id=pic_id;			
			pipePanel.pipeVal=rotatePipeVal(pic_id, rotate);
			pipePanel.children=new List<PipePanel>();
		}
	

		/// <summary>
		/// Renames the cell to match its new slot as cell_row_column, and tweens only when x or y
		/// differ; z is ignored.
		/// </summary>
		void updatePiplePanelPos(int posx, int posy, GameObject obj)
		{
			PipePanel panel = obj.GetComponent<PipePanel> ();
			panel.posX = posx;
			panel.posY = posy;	
		
			string name1 = "cell_" + posy + "_" + posx;
			obj.name = name1;	
			if (obj.transform.position.x != allPos [posy, posx].x || obj.transform.position.y != allPos [posy, posx].y) {
				itweenMoveTo (obj, allPos [posy, posx]);
			}
		}
	
		/// <summary>
		/// Sets the alpha on the first material at once, without a tween.
		/// </summary>
		void itweenFadeTo(GameObject obj, float alpha)
		{
			Color color = obj.renderer.materials [0].color;
			color.a = alpha;
			obj.renderer.materials [0].SetColor ("_Color", color);
		}
	
		/// <summary>
		/// Moves the object linearly to toPos over 0.3 seconds through iTween.
		/// </summary>
		void itweenMoveTo(GameObject obj, Vector3 toPos, bool needFade = false)
		{
		
			Hashtable ht = new Hashtable ();
			ht.Add ("easyType", iTween.EaseType.linear);
			ht.Add ("time", 0.3f);
			ht.Add ("delay", 0.0f);
			ht.Add ("loopType", "none");
			ht.Add ("position", toPos);
			iTween.MoveTo (obj, ht);
		}

		/// <summary>
		/// Returns four flags, one per side, where 1 means open. pic_id 4 is open on all sides, so
		/// rotation is skipped, and an unknown pic_id gives all zeros. For example, pic_id 2
		/// {1,1,0,0} with rotate 1 becomes {1,0,0,1}, and with rotate 2 becomes {0,0,1,1}. rotate
		/// is not reduced modulo 4; larger counts just loop more. A fresh array is built on each
		/// call, so rotating it in place is harmless.
		/// </summary>
		int[] rotatePipeVal(int pic_id, int rotate)
		{
			int[] pipeVal = new int[0];
			switch (pic_id) {
			case 1:{
					pipeVal = new int[]{1,0,1,0};
					break;
			}
			case 2:{
					pipeVal = new int[]{1,1,0,0};
					break;
			}
			case 3:{
					pipeVal = new int[]{1,1,0,1};
					break;
			}
			case 4:{
					pipeVal = new int[]{1,1,1,1};
					break;
			}
			default:{
					pipeVal = new int[4];
					break;
			}
			}
		
			if (pic_id == 4) {
				return pipeVal;
			}
		
			for (int i=0; i<rotate; i++) {
				pipeVal = this.rotate(pipeVal);
			}		
			return pipeVal;
		}
	

		/// <summary>
		/// Shifts the entries one place left in place, moving entry 0 to the end; arrays not of
		/// length 4 are returned unchanged.
		/// </summary>
		int[] rotate(int[] pipeVal)
		{
			int len = pipeVal.Length;		
			if (len != 4) {
				return pipeVal;
			}
		
			int temp0 = pipeVal[0];
			for(int i=0;i< len; i++)
			{
				if(i == len-1)
				{
					pipeVal[i] = temp0;
				}
				else{
					pipeVal[i] = pipeVal[i+1];
				}
			}			
		
			return pipeVal;
		
		}
	
		#region implemented abstract members of PipeMouseTouch
		/// <summary>
		/// Only types 0 to 2 rotate: empty-type cells (which include palette copies) and the placed
		/// start (1) and end (2). rotate keeps counting up and is saved as is, and a load applies
		/// rotate*90 degrees.
		/// </summary>
		public override void OnDoubleClick (GameObject obj)
		{
			if (obj == null) {
				return;
			}
			PipePanel pipePanel = obj.GetComponent<PipePanel>();
			if (pipePanel == null) {
				return ;
			}
			int type = pipePanel.type;				
			if (type >= 0 && type <3) {
				//rotate
				pipePanel.rotate = pipePanel.rotate + 1;
				obj.transform.Rotate(0, 0, 90);							
			}
		}
	
		/// <summary>
		/// Dragging over the piece itself leaves overPanel unchanged, while any other panel clears
		/// it. Only empty or border cells become targets and fade to half alpha.
		/// </summary>
		public override void onDragOver (GameObject overObj, GameObject draggedObj)
		{
		
			if (draggedObj == null) {
				return;
			}
			PipePanel dragPanel = draggedObj.GetComponent<PipePanel> ();
			if (dragPanel == null) {
				return ;
			}
			if (DebugInfo.DEBUG) {
				DebugInfo.Log (string.Format("on drag over{0}", overObj));
			}
		
			if (overObj == null) {
				overPanel = null;	
			}
			else if (overObj != draggedObj) {
			
				PipePanel overPanelTmp = overObj.GetComponent<PipePanel> ();
				if (DebugInfo.DEBUG) {
					DebugInfo.Log (string.Format("on drag over{0}", overPanelTmp.type));
				}
				//empty cell
				if (overPanelTmp != null) {
					overPanel = null;
					if (overPanelTmp.type == TYPE_EMPTY || overPanelTmp.type == TYPE_CANNOTREACH) {
						itweenFadeTo (overObj, 0.5f);
						overPanel = overObj;								
					} 
				}
			
			}
		}
	
		/// <summary>
		/// Restores full opacity on the cell the drag leaves.
		/// </summary>
		public override void onDragOut (GameObject outObj, GameObject draggedObj)
		{			
			if (draggedObj == null || outObj == null) {
				return;
			}

			PipePanel outPanel = outObj.GetComponent<PipePanel> ();
			if (outPanel == null) {
				return;
			}

			if (outObj != null && outObj != draggedObj) {
				if (DebugInfo.DEBUG) {
					DebugInfo.Log (string.Format ("{0} onDragOut   is drag over out", outObj.name));				
				}
				itweenFadeTo (outObj, 1f);
			}
		}
	
		/// <summary>
		/// Moves by the pointer delta in screen pixels, then converts back to world space. Border
		/// cells are not draggable. z is lifted to -1 while dragging, and OnDrop resets it to 0.
		/// </summary>
		public override void onDrag (GameObject curObj, Vector2 delta)
		{	
		
			if (curObj != null) {
				PipePanel pipe = curObj.GetComponent<PipePanel> ();
				if (pipe == null || pipe.type == TYPE_CANNOTREACH) {
					return ;
				}
				Vector3 pos_current = Camera.main.WorldToScreenPoint (curObj.transform.position);
				pos_current = new Vector3 (pos_current.x + delta.x, pos_current.y + delta.y, pos_current.z);			
				Vector3 pos_common = Camera.main.ScreenToWorldPoint (pos_current);			
				curObj.transform.position = new Vector3 (pos_common.x, pos_common.y, -1.0f);		
			}
		
		}
	
		public override void OnDrop (GameObject before, GameObject dragged)
		{		
		
			if (dragged != null) {
				Vector3 dragPos = dragged.transform.position;
				dragged.transform.position = new Vector3 (dragPos.x, dragPos.y, 0);
			
				PipePanel pipe = dragged.GetComponent<PipePanel> ();
			
				// With no valid target, the piece tweens back to where it belongs.
				if (overPanel == null) {								
					if (pipe != null) {
						moveBack (pipe, dragged);						
					}

					return;
				}
                

				PipePanel dplt = overPanel.GetComponent<PipePanel>();
				if (dplt == null) {
					dragged.transform.position = allPos [pipe.posY, pipe.posX];
					return ;
				}

				// Placed pipes are TYPE_EMPTY too, so this swaps a pipe with an empty cell or with
				// another pipe. A placed start or end (type 1 or 2) may swap only with a border
				// cell.
				if ( (pipe.type == TYPE_EMPTY  && dplt.type == TYPE_EMPTY)
				     || ((pipe.type == 1||pipe.type == 2) && dplt.type == TYPE_CANNOTREACH)) {
					ischange=true;
					swapPanel (dragged, overPanel);
				}  else if (pipe.type == TYPE_EXAMPLE && dplt.type == TYPE_EMPTY) {
					// The palette piece is cloned, keeping its sprite and pic_id. The clone
					// becomes a TYPE_EMPTY grid piece in the target's slot, the target cell is
					// destroyed and the palette original snaps back.
					GameObject temppipe = (GameObject)Instantiate (dragged);
					PipePanel childtemp = temppipe.GetComponent<PipePanel> ();
					childtemp.posX = dplt.posX;
					childtemp.posY = dplt.posY;
				
					childtemp.type = TYPE_EMPTY;
					allPanels [childtemp.posY, childtemp.posX] = temppipe;
					itweenMoveTo (temppipe, allPos [dplt.posY, dplt.posX]);
				

					ischange=true;					

					Destroy (overPanel);
					dragged.transform.position = exmplePos [pipe.posY];
				}
				else if (pipe.type == -1 || pipe.type == -2) {
					// This accepts any border cell except the four corners (0,0), (0,6), (11,0)
					// and (11,6); for example, column 0 row 3 passes and column 11 row 6 does not.
					if (dplt.type == TYPE_CANNOTREACH && (dplt.posX != 0 || (dplt.posY != 0 && dplt.posY != 6)) && (dplt.posX != 11 || (dplt.posY != 6 && dplt.posY != 0))) {
						if (pipe.type == -1) {
							// If a start is already placed, that start is moved to the target by
							// swapping rather than making a second copy.
							if (startPanel != null) {
								swapPanel (startPanel, overPanel);
							} else {
								GameObject temppipe = (GameObject)Instantiate (dragged);
								PipePanel childtemp = temppipe.GetComponent<PipePanel> ();

								childtemp.posX = dplt.posX;
								childtemp.posY = dplt.posY;
								// Types 1 and 2 mark the placed start and end, so moveBack and
								// OnDoubleClick treat them as grid pieces.
								childtemp.type = 1;
								allPanels [childtemp.posY, childtemp.posX] = temppipe;
								
								startPanel = temppipe;
								itweenMoveTo (temppipe, allPos [dplt.posY, dplt.posX]);

								ischange=true;
								
								Destroy (overPanel);
								dragged.transform.position = startExamplePos;
							
							}

							
						}
						if (pipe.type == -2) {
							if (endPanel != null) {
								ischange=true;
								swapPanel (endPanel, overPanel);
							} else {
								GameObject temppipe = (GameObject)Instantiate (dragged);
								PipePanel childtemp = temppipe.GetComponent<PipePanel> ();								

								childtemp.posX = dplt.posX;
								childtemp.posY = dplt.posY;
							
								childtemp.type = 2;
								allPanels [childtemp.posY, childtemp.posX] = temppipe;
								
								endPanel = temppipe;
								itweenMoveTo (temppipe, allPos [dplt.posY, dplt.posX]);
								Destroy(overPanel);
								dragged.transform.position = endExamplePos;
								ischange=true;
							}
						}
					}
					
					else {
						// A start or end dropped on a non-border cell or a corner goes back to its
						// palette spot.
						moveBack (pipe, dragged);							
					}	

				}
				
				else {						
					moveBack (pipe, dragged);
				
				}
			
			}
		}
	
		public override void OnClick (GameObject obj)
		{
			// A null input passes this check, but save rejects it below.
			if (obj == null || input == string.Empty) {
				return ;
			}
			if (obj.name == "save") {
				string scene = generateSceneStr();				
				if (input != string.Empty && input != null) {
					
					// When the file already exists, its previous text goes to
					// <input>_<Time.time>.txt before overwriting, so "lvl" at time 12.5 is backed
					// up to lvl_12.5.txt. Text from Resources.Load is used when available,
					// otherwise the file on disk.
					string filepath = StringUtils.combine(Application.streamingAssetsPath, "/Resources/", "Config/PipeScene/", input + ".txt");
					if (System.IO.File.Exists(filepath)){
						float curr_time = Time.time;
						string file = StringUtils.combine("Config/PipeScene/",input);
						string backupPath = StringUtils.combine (Application.streamingAssetsPath, "/Resources/", "Config/PipeScene/", input);						
						backupPath = backupPath + "_" + Time.time.ToString() + ".txt";						
						UnityEngine.Object sceneAsset = Resources.Load(file);
						string sceneText = sceneAsset != null ? sceneAsset.ToString() : System.IO.File.ReadAllText(filepath);
						System.IO.File.WriteAllText(backupPath, sceneText);
					}
					System.IO.File.WriteAllText(filepath, scene);					
				}
				
			}
			
			if (obj.name == "load") {
				string loadFilePath = string.Empty; 
                // Unsaved edits are written to pipe_scene_tmp.txt before loading replaces the
                // grid.
                if(ischange)
                {
                    string scene = generateSceneStr();
                    loadFilePath = StringUtils.combine(Application.streamingAssetsPath, "/Resources/", "Config/PipeScene/", "pipe_scene_tmp.txt");
                    System.IO.File.WriteAllText(loadFilePath, scene);
                }

				// Resources.Load takes a path without extension relative to a Resources folder.
				loadFilePath = StringUtils.combine("Config/PipeScene/", input);				
				try {			
				UnityEngine.Object sceneAsset = Resources.Load(loadFilePath);
			 
				string sceneText = sceneAsset.ToString();

				initPanelsByScene(sceneText);
				
				
				} catch (UnityException e) {
					Debug.LogException(e);
				}
			}
		
		}
	
		/// <summary>
		/// Destroy runs at frame end, but nulling the entries lets the rebuild proceed at once.
		/// Entries are separated by '|' and each holds index_x_y_pic_rotate_type; for example,
		/// "0_3_2_2_1_0" places pic 2 at column 3, row 2, turned 90 degrees, as type 0. The leading
		/// index is read but not used. An entry without six fields, or one that fails to parse, is
		/// logged and skipped. An empty string yields one empty entry, so the grid comes back all
		/// empty and border cells.
		/// </summary>
		void initPanelsByScene(string sceneStr)
		{
			for (int x = 0; x < hCellNum; x ++) {
				for (int y = 0; y < wCellNum; y ++) {
					if(allPanels[x, y] != null)
					{					
						Destroy(allPanels[x, y]);
						allPanels[x, y] = null;
					}
				}
			}
			
			string[] pipes = sceneStr.Split('|');
			foreach (string panel in pipes) {
				string[] values = panel.Split('_');
				if (values.Length != 6) {
					Debug.LogException(new UnityException("panel parse error"));
					continue;
				}

				try{	
				int pipeIdx = int.Parse (values [0]);
				int posx = int.Parse (values [1]);			
				int posy = int.Parse (values [2]);
				
				
				int pic_id = int.Parse (values [3]);
				int rotate = int.Parse (values [4]);
				int type = int.Parse (values [5]);
				
				allPanels [posy, posx] = new GameObject ();
				string name1 = "cell_" + posy + "_" + posx;
				allPanels [posy, posx].name = name1;
								
				
				SpriteRenderer sr = (SpriteRenderer)allPanels [posy, posx].AddComponent<SpriteRenderer> ();
				sr.sprite = pipeSprite [pic_id];
				BoxCollider bc = (BoxCollider)allPanels [posy, posx].AddComponent<BoxCollider> ();
				bc.size = new Vector3(1f, 1f, 0.1f);				
				
				// Loaded pieces of type 1 and 2 become the current start and end, so later palette
				// drops swap them.
				if (type == 1) {
					startPanel = allPanels [posy, posx];
				} else if (type == 2) {
					endPanel = allPanels [posy, posx];
				}
				createPipePanel (posx, posy, rotate, type, pic_id,allPanels[posy, posx]);
				allPanels[posy, posx].transform.position=allPos[posy, posx];
				allPanels [posy, posx].transform.Rotate (new Vector3(0, 0, rotate * 90) );
			} catch (Exception e) {
				Debug.LogException(e);			
			
			}

			}			
			// Every cell left null is rebuilt as a border or empty cell, with the same ring rule
			// as initEmptyPanel.
			for (int j =0; j<wCellNum; j++) {
				for (int i=0; i<hCellNum; i++) {
					if(allPanels[i, j] == null)
					{								
						allPanels [i, j] = new GameObject ();
						string name1 = "cell_" + i + "_" + j;
						allPanels [i, j].name = name1;
						BoxCollider bc = (BoxCollider)allPanels [i, j].AddComponent<BoxCollider> ();
						bc.size = new Vector3(1f, 1f, 0.1f);
						SpriteRenderer sr = (SpriteRenderer)allPanels [i, j].AddComponent<SpriteRenderer> ();
						if (j == 0 || j == 11 || i == 0 || i == 6) {	
							sr.sprite = pipeSprite [SPRITE_EMPTY_CANNOTREACH];						
										
							createPipePanel (j, i, 0, TYPE_CANNOTREACH, 0, allPanels [i, j]);
						} else {
							sr.sprite = pipeSprite [SPRITE_EMPTY];
							createPipePanel (j, i, 0, TYPE_EMPTY, 0, allPanels [i, j]);
						}		
						
						allPanels[i, j].transform.position=allPos[i, j];
					}
					
					
				}
			}
		}
	
		/// <summary>
		/// Walks rows then columns and writes the column as x and the row as y, matching
		/// initPanelsByScene. Cells with pic_id 0 (empty and border cells) are left out and rebuilt
		/// on load. The trailing '|' is cut off, and a map with no pipes gives an empty string.
		/// </summary>
		string generateSceneStr()
		{
			int pipenum = 0 ;
			string pipes = string.Empty;
		
			for(int i=0; i< hCellNum; i++)
			{
				for(int j =0; j< wCellNum; j++)
				{
					PipePanel pipe = allPanels[i, j].GetComponent<PipePanel>();
					if (pipe == null) {
						continue;
					}
					if( pipe.pic_id>=1 && pipe.pic_id <=4)
					{	

						pipes = pipes + pipenum + "_" + j + "_" + i + "_" + pipe.pic_id + "_" + pipe.rotate + "_" + pipe.type + "|";
						pipenum ++;
					}
					
				}
			
			}		
			if (pipes.Length > 0) {
				pipes = pipes.Substring(0, pipes.Length -1);
			}
			return pipes;
		}
		#endregion
	


		/// <summary>
		/// Both positions are read before any write, since updatePiplePanelPos changes posX and
		/// posY; each object then takes the other's slot, name and position.
		/// </summary>
		void swapPanel(GameObject from, GameObject to)
		{
			PipePanel first = from.GetComponent<PipePanel> ();
			PipePanel second = to.GetComponent<PipePanel> ();
			int fromPosy = first.posY;
			int fromPosx = first.posX;
			int toPosy = second.posY;
			int toPosx = second.posX;
			allPanels[fromPosy, fromPosx] = to;
			updatePiplePanelPos (fromPosx, fromPosy, to);
			allPanels [toPosy, toPosx] = from;
			updatePiplePanelPos (toPosx, toPosy, from);
		}
	
		/// <summary>
		/// Picks the home position by type. TYPE_EXAMPLE uses posY as its palette index, and border
		/// cells (-3) match no case and stay where they are.
		/// </summary>
		void moveBack(PipePanel pipe, GameObject obj)
		{
			if (pipe.type == TYPE_EMPTY || pipe.type == 1 || pipe.type == 2) {
				itweenMoveTo (obj, allPos [pipe.posY, pipe.posX]);
			}
			if (pipe.type == TYPE_EXAMPLE) {
				itweenMoveTo (obj, exmplePos [pipe.posY]);
			}
			if (pipe.type == -1) {
				itweenMoveTo (obj, startExamplePos);
			}
			if (pipe.type == -2) {
				itweenMoveTo (obj, endExamplePos);
			}						
		}

		// Cell types as PipeMediator reads the saved map: 0 an empty draggable cell, -3 a border
		// cell; -1 and -2 are the start and end pieces, and example pieces get their own type.
		const int TYPE_EMPTY = 0;
		const int TYPE_CANNOTREACH = -3;
		const int TYPE_EXAMPLE = 3;
		// PipeMediator draws empty cells with sprite 0; the last sprite marks border cells.
		const int SPRITE_EMPTY = 0;
		const int SPRITE_EMPTY_CANNOTREACH = SPRITE_NUM - 1;
	}
}
