/*
 * Runs a pipe-connection puzzle on a 12×7 grid: it lays out cell centers and bounds from the
 * screen width, builds tiles from a text scene asset, lets the player drag tiles and swap them,
 * and then searches from the start tile for a connected path to the end tile. Tiles live in
 * allPanels indexed [row, column]. Each tile's PipePanel posX/posY and its name "cell_row_col" are
 * kept in step with that index by updatePiplePanelPos. Drag-and-drop arrives through the
 * PipeMouseTouch callbacks, with onDragOver recording a target in overPanel for OnDrop to use.
 * checkTouch does the same job by polling the mouse and raycasting. After any swap, checkPipeLine
 * reruns the search.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace CyviDor
{
	public class PipeMediator: PipeMouseTouch
	{
		/// <summary>
		/// The grid is wCellNum columns by hCellNum rows; every per-cell array here is indexed
		/// [row, column].
		/// </summary>
		private const int wCellNum = 12;
		private const int hCellNum = 7;
		/// <summary>
		/// Cell size in pixels scales by Screen.width / DEFAULT_WIDTH, so a 1920-wide screen gives
		/// 88 × 2 = 176 px cells.
		/// </summary>
		private const int DEFAULT_WIDTH = 960;
		private const float cellWidth = 88.0F;
		/// <summary>
		/// Sprites must be named by an integer index below SPRITE_NUM, because the name is used as
		/// the slot in pipeSprite.
		/// </summary>
		private const int SPRITE_NUM = 8;
		/// <summary>
		/// touchedCellX/Y hold the cell grabbed in checkTouch, and hittedX/Y the cell currently
		/// faded as the hover target. A value of -1 means none.
		/// </summary>
		private int touchedCellX=-1;
		private int touchedCellY=-1;
		private int hittedX = -1;
		private int hittedY = -1;
		private GameObject[,] allPanels;
		private Sprite[] pipeSprite;
		Vector3[,] allPos;
		/// <summary>
		/// minPos holds each cell's left/upper corner and maxPos its right/lower corner, converted
		/// from screen bounds to world space.
		/// </summary>
		Vector3[,] minPos;
		Vector3[,] maxPos;
		private float[] widthPos;
		private float[] heightPos;
		private GameObject start,end;
		/// <summary>
		/// Set by onDragOver and read by OnDrop to decide whether a drop swaps tiles or sends the
		/// dragged tile back.
		/// </summary>
		private GameObject overPanel;
		private bool isTouched=false;
		/// <summary>
		/// The drag offset is captured only on the first frame of a touch, so the tile keeps its
		/// grip point instead of jumping to the pointer.
		/// </summary>
		private bool isFirstTouch=true;
		private Vector3 offset;
		private HashSet<PipePanel> visitedPanels=new HashSet<PipePanel>();

		// Use this for initialization
		void Start ()
		{
			// Arrays must exist before layout, and layout before initScene, because scene building
			// positions tiles from allPos.
			allPanels=new GameObject[hCellNum,wCellNum];
			allPos=new Vector3[hCellNum, wCellNum];
			minPos=new Vector3[hCellNum, wCellNum];
			maxPos=new Vector3[hCellNum, wCellNum];
			pipeSprite=new Sprite[SPRITE_NUM];
			try {
				UnityEngine.Object[] so = Resources.LoadAll("smallGame/pipe");
				foreach (UnityEngine.Object o in so) {
					if (o is Sprite) {
						int i = int.Parse (o.name);
						pipeSprite [i] = o as Sprite;
					}
				}
			} catch (UnityException ex) {
				if (DebugInfo.DEBUG) {
					UnityEngine.Debug.LogError ("LOAD PIPE IMAGE FAIL");
				}

				if (DebugInfo.DEBUG) {
					UnityEngine.Debug.LogException (ex);
				}
			}
			float ratio;
			// ratio scales the 88 px design cell to the current screen width.
			float width=UnityEngine.Screen.width;
			ratio=width/DEFAULT_WIDTH;
			initWidthPos();
			initHeightPos();
			for (int j=0;j<hCellNum;j++) {
				for(int i=0;i<wCellNum;i++){
					// Each cell center is converted from screen pixels to world space, and z is
					// forced to 0.
					Vector3 screenPos=UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(widthPos[i],heightPos[j],0));
					allPos[j,i]=new Vector3(screenPos.x,screenPos.y,0);
					float minX=widthPos[i]-cellWidth*ratio*0.5f;
					float maxX=widthPos[i]+cellWidth*ratio*0.5f;
					// minY lies above the center and maxY below it, since screen y grows upward.
					float minY=heightPos[j]+cellWidth*ratio*0.5f;
					float maxY=heightPos[j]-cellWidth*ratio*0.5f;
					minPos[j,i]=UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(minX,minY,0));
					maxPos[j,i]=UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(maxX,maxY,0));
				}
			}
			initScene(0);
		}

		/// <summary>
		/// Computes each column's center x in pixels, spaced one scaled cell apart.
		/// </summary>
		void initWidthPos(){
			float width=UnityEngine.Screen.width;
			float ratio=width/DEFAULT_WIDTH;
			widthPos=new float[wCellNum];
			//Center=0,Left=1,Right=2
			int pMode=0;
			//center position, the number start from 0
			int center=5;
			// pMode is fixed at 0, so the grid is centered. With a width of 960, midx = 480,
			// widthPos[5] = 436 and widthPos[6] = 524, while widthPos[0] = -4 and widthPos[11] =
			// 964, so the outer columns sit half off screen.
			if(pMode==0){
				float midx=width/2.0f;
				for(int i=center;i>=0;i--){
					widthPos[i]=midx-cellWidth*ratio*(center-i+0.5f);
				}
				for(int i=center+1;i<wCellNum;i++){
					widthPos[i]=midx+cellWidth*ratio*(i-center-0.5f);
				}
			}else{
				widthPos[center]=width/2.0f;
				for(int i=center-1;i>=0;i--){
					widthPos[i]=widthPos[center]-cellWidth*ratio*(center-i);
				}
				for(int i=center+1;i<wCellNum;i++)
				{
					widthPos[i]=widthPos[center]+cellWidth*ratio*(i-center);
				}
			}
		}

		/// <summary>
		/// Computes each row's center y in pixels. Row spacing also scales with screen width, not
		/// height.
		/// </summary>
		void initHeightPos(){
			float height=UnityEngine.Screen.height;
			float width=UnityEngine.Screen.width;
			float ratio=width/DEFAULT_WIDTH;
			heightPos=new float[hCellNum];
			//Top=0,Bottom=1
			int pMode=1;
			//center position, the number start from 0
			int center=3;
			if(pMode==0){
				float midy=height/2.0f;
				for(int i=center-1;i>=0;i--){
					heightPos[i]=midy+cellWidth*ratio*(center-i-0.5f);
				}
				for(int i=center+1;i<wCellNum;i++){
					heightPos[i]=midy-cellWidth*ratio*(i-center-0.5f);
				}
			}else{
				// pMode is 1, so row 3 sits on the middle line. At a height of 640 and ratio 1,
				// rows run from heightPos[0] = 584 down to heightPos[6] = 56.
				heightPos[center]=height/2.0f;
				for(int i=center-1;i>=0;i--){
					heightPos[i]=heightPos[center]+cellWidth*ratio*(center-i);
				}
				for(int i=center+1;i<hCellNum;i++)
				{
					heightPos[i]=heightPos[center]-cellWidth*ratio*(i-center);
				}
			}
		}

		/// <summary>
		/// Called while a drag passes over another object. It marks a type 0 or -3 tile under the
		/// pointer at half alpha and stores it as the drop target.
		/// </summary>
		public override void onDragOver (GameObject overObj, GameObject draggedObj){
			if (draggedObj == null) 
				return;
			PipePanel originPanel=draggedObj.GetComponent<PipePanel>();
			if(originPanel==null)
				return ;
			if (DebugInfo.DEBUG) {
				DebugInfo.Log(string.Format("on drag over{0}",overObj));
			}
			if (overObj == null) {
				overPanel=null;
				return;
			}
			if (overObj != draggedObj) {
				PipePanel over=overObj.GetComponent<PipePanel>();
				if (DebugInfo.DEBUG) {
					DebugInfo.Log(string.Format("on drag over",over.type));
				}
				// The target is cleared first, so hovering a tile of any other type leaves OnDrop
				// with nothing to swap with.
				overPanel=null;
				if (over != null&&(over.type==0||over.type==-3)) {
					itweenFadeTo(overObj, 0.5f);
					overPanel=overObj;
				}
			}
		}
		
		/// <summary>
		/// Restores full alpha on a tile that the dragged tile has left.
		/// </summary>
		public override void onDragOut (GameObject outObj, GameObject draggedObj){
			if (draggedObj == null||outObj==null)
				return;
			PipePanel origin=outObj.GetComponent<PipePanel>();
			if(origin==null)
				return ;
			if (outObj != null && outObj != draggedObj) {
				if(DebugInfo.DEBUG){
					DebugInfo.Log (string.Format ("{0} onDragOut   is drag over out", outObj.name));
				}
				itweenFadeTo (outObj, 1f);
			}
		}

		/// <summary>
		/// Moves the dragged tile by the screen-space delta. It goes via screen coordinates so the
		/// delta is applied in pixels, then back to world space.
		/// </summary>
		public override void onDrag(GameObject curObj,Vector2 delta){
			if (curObj != null) {
				PipePanel pipePanel=curObj.GetComponent<PipePanel>();
				if(pipePanel==null||pipePanel.type==-3)return ;
				Vector3 curScreenPos=UnityEngine.Camera.main.WorldToScreenPoint(curObj.transform.position);
				curScreenPos=new Vector3(curScreenPos.x+delta.x,curScreenPos.y+delta.y,curScreenPos.z);
				Vector3 curWorldPos=UnityEngine.Camera.main.ScreenToWorldPoint(curScreenPos);
				// z = -1 keeps the dragged tile in front of the grid; OnDrop resets it to 0.
				curObj.transform.position=new Vector3(curWorldPos.x,curWorldPos.y,-1);
			}
		}
		
		/// <summary>
		/// A drop swaps two tiles only when both are type 0. In every other case the dragged tile
		/// is sent back to its own cell.
		/// </summary>
		public override void OnDrop (GameObject before, GameObject dragged){
			if (dragged != null) {
				Vector3 draggedPos=dragged.transform.position;
				dragged.transform.position=new Vector3(draggedPos.x,draggedPos.y,0);
				PipePanel dragPanel=dragged.GetComponent<PipePanel>();
				if(overPanel==null){
					if(dragPanel!=null){
						moveBack(dragPanel,dragged);
					}
					return ;
				}
				PipePanel overP=overPanel.GetComponent<PipePanel>();
				if(overP==null){
					dragged.transform.position=allPos[dragPanel.posY,dragPanel.posX];
					return ;
				}
				if(dragPanel.type==0 &&overP.type==0){
					swapPanel(dragged,overPanel);
					checkPipeLine();
				}else {
					moveBack(dragPanel,dragged);
				}
			}
		}

		/// <summary>
		/// Moves the back.
		/// </summary>
		/// <param name="pipe">Pipe.</param>
		/// <param name="obj">Object.</param>
		private void moveBack(PipePanel pipe,GameObject obj){
			// Only movable (0), start (1) and end (2) tiles are animated back. Other types stay
			// where they were dropped.
			if(pipe.type==0||pipe.type==1||pipe.type==2){
				itweenMoveTo(obj,allPos[pipe.posY,pipe.posX]);
			}
		}

		/// <summary>
		/// Exchanges two tiles' grid slots. Each tile takes the other's coordinates and name, and
		/// is tweened to the other's cell center.
		/// </summary>
		void swapPanel(GameObject from,GameObject to){
			PipePanel fromPanel=from.GetComponent<PipePanel>();
			PipePanel toPanel =to.GetComponent<PipePanel>();
			int fromPosy=fromPanel.posY;
			int fromPosx=fromPanel.posX;
			int toPosy=toPanel.posY;
			int toPosx=toPanel.posX;
			allPanels[fromPosy,fromPosx]=to;
			updatePiplePanelPos(fromPosx,fromPosy,to);
			allPanels[toPosy,toPosx]=from;
			updatePiplePanelPos(toPosx,toPosy,from);
		}

		/// <summary>
		/// Polling version of drag-and-drop. Mouse-down picks a tile by raycast, each frame moves
		/// it under the pointer, and mouse-up swaps it with the cell underneath or snaps it back.
		/// </summary>
		void checkTouch(){
			if(Input.GetMouseButtonUp(0)){
				//检查是否要交换两个方块
				if(isTouched){
					//let the sorting layer=1
					allPanels[touchedCellY,touchedCellX].renderer.sortingOrder=1;
					Vector3 touchUpPos=UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
					//first check mouse on which cell
					Vector2 mouseCell=checkMouseOnCell(touchUpPos);
					int cellV=(int)(mouseCell.y);
					int cellH=(int)(mouseCell.x);
					// checkMouseOnCell returns -1 for the tile's own cell, so releasing over the
					// starting cell falls through to the snap-back branch.
					if(cellH!=-1&&cellV!=-1){
						itweenFadeTo(allPanels[cellV,cellH],1f);
						GameObject temp=allPanels[cellV,cellH];
						allPanels[cellV,cellH]=allPanels[touchedCellY,touchedCellX];
						allPanels[touchedCellY,touchedCellX]=temp;
						updatePiplePanelPos(touchedCellX,touchedCellY,allPanels[touchedCellY,touchedCellX]);
						updatePiplePanelPos(cellH,cellV,allPanels[cellV,cellH]);
						//when mouse up need check the pipeline
						checkPipeLine();
					}else{
						updatePiplePanelPos(touchedCellX,touchedCellY,allPanels[touchedCellY,touchedCellX]);
					}
					// Offset is zeroed so the next touch recomputes it.
					offset=new Vector3(0,0,0);
				}
				isTouched=false;
				isFirstTouch=true;
				touchedCellX=-1;
				touchedCellY=-1;
				hittedX = -1;
				hittedY = -1;
			}
			// A new grab is ignored while a tile is already held.
			if(Input.GetMouseButtonDown(0)&&!isTouched){
				// Ray. 
				RaycastHit hit; 
				Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition); 
				//if ray hit a collider. 
				if (Physics.Raycast(ray, out hit)) 
				{ 
					//常规方块名称分为三段，cell_行索引_列索引
					string cellName=hit.collider.name;
					// Only colliders named "cell_row_col" are accepted, so hits on other objects
					// never start a drag.
					if(cellName.IndexOf('_')>0){
						string[] pipePanelAttr=cellName.Split(new char[]{'_'});
						if(pipePanelAttr.Length==3&&pipePanelAttr[0]=="cell"){
							touchedCellY=int.Parse(pipePanelAttr[1]);
							touchedCellX=int.Parse(pipePanelAttr[2]);
							isTouched=true;
						}
					}
				} 
			}
			if(isTouched){
				//only in the first touch,the calculating offset = panel center - mouse position
				if(isFirstTouch){
					Vector3 tempOffset=allPanels[touchedCellY,touchedCellX].transform.position-UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
					offset=new Vector3(tempOffset.x,tempOffset.y,0);
					isFirstTouch=false;
				}
				Vector3 worldPos=offset+UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
				allPanels[touchedCellY,touchedCellX].transform.position=new Vector3(worldPos.x,worldPos.y,0);
				// sortingOrder 10 draws the held tile above its neighbours until mouse-up restores
				// 1.
				allPanels[touchedCellY,touchedCellX].renderer.sortingOrder=10;
				// Passes the raw pointer position, not pointer plus offset, so the hover highlight
				// follows the cursor.
				checkMouseOnAnotherCell(UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition));
			}
			// Touch input moves the tile by the finger delta directly in world units.
			if(Input.touchCount==1){
				if(Input.GetTouch(0).phase==TouchPhase.Moved){
					Vector2 move=Input.GetTouch(0).deltaPosition;
					Vector3 curPos=allPanels[touchedCellY,touchedCellX].transform.position;
					allPanels[touchedCellY,touchedCellX].transform.position=new Vector3(curPos.x+move.x,curPos.y+move.y,curPos.z);
				}
			}
		}

		/// <summary>
		/// The search result is only logged here.
		/// </summary>
		void checkPipeLine(){
			//loop from start to children panel,check children one by one
			visitedPanels.Clear();
			bool ret=loopPipeChild(start);
			if(ret){
				if(DebugInfo.DEBUG){
					DebugInfo.Log ("open");
				}
			}else{
				if(DebugInfo.DEBUG){
					DebugInfo.Log ("blocked");
				}
			}
		}
		
		/// <summary>
		/// Depth-first search from obj toward the end tile, matching by grid position. Tiles
		/// already visited in the current check are skipped.
		/// </summary>
		bool loopPipeChild(GameObject obj){
			// The end tile is recognized by grid position, not by object identity.
			PipePanel end_panel=end.GetComponent<PipePanel>();
			PipePanel curPanel=obj.GetComponent<PipePanel>();
			if(curPanel==null){
				return false;
			}
			// HashSet.Add returns false for a tile already seen in this check, which stops loops
			// through closed pipe circuits.
			if(!visitedPanels.Add(curPanel)){
				return false;
			}
			if(curPanel.posX==end_panel.posX&&curPanel.posY==end_panel.posY){
				return true;
			}
			int[] curPipeVal=curPanel.pipeVal;
			// The children list is rebuilt on every visit, so it reflects the current layout after
			// swaps.
			curPanel.children.Clear();
			for(int i=0;i<curPipeVal.Length;i++){
				//get curPanel 's child to see is blocked
				if(curPipeVal[i]==1)
				{
					//0：上 ，1：右 ，2：下，3：左
					int posx=curPanel.posX;
					int posy=curPanel.posY;
					switch(i){
					case 0:
						posy--;
						break;
					case 1:
						posx++;
						break;
					case 2:
						posy++;
						break;
					case 3:
						posx--;
						break;
					}
					//parent val can not out of the range
					if(posx<0 || posx>=wCellNum ||posy<0 ||posy>=hCellNum )continue;
					// Two tiles connect only if their pipes face each other. For example, opening
					// right (1) requires the neighbour to open left ((1+2)%4 = 3).
					int opposite=(i+2)%4;
					PipePanel childPanel=allPanels[posy,posx].GetComponent<PipePanel>();
					//只有当孩子在自己的相反方向有管道才进行递归
					if(childPanel.pipeVal[opposite]==1){
						curPanel.children.Add(childPanel);
						bool isFound=loopPipeChild(allPanels[posy,posx]);
						if(isFound){
							return true;
						}
					}
				}
			}
			return false;		
		}
		
		void checkMouseOnAnotherCell(Vector3 mousePos){
			Vector2 mouseCell=checkMouseOnCell(mousePos);
			int cellH=(int)(mouseCell.x);
			int cellV=(int)(mouseCell.y);
			if(hittedX!=-1&&hittedY!=-1){
				if(hittedX!=cellH||hittedY!=cellV){
					itweenFadeTo(allPanels[hittedY,hittedX],1f);
				}
			}
			if(cellH!=-1&&cellV!=-1){
				if(cellH!=touchedCellX||cellV!=touchedCellY){
					hittedX=cellH;
					hittedY=cellV;
					itweenFadeTo(allPanels[cellV,cellH],0.5f);
				}
			}
		}

		/// <summary>
		/// Finds the cell whose bounds contain the world point, with x in (min, max] and y in (max,
		/// min), returned as (column, row). A cell without a PipePanel, or the currently touched
		/// cell, yields (-1, -1).
		/// </summary>
		Vector2 checkMouseOnCell(Vector3 mousePos){
			bool isFind=false;
			Vector2 ret=new Vector2(-1f,-1f);
			for(int i=0;i<hCellNum;i++){
				for(int j=0;j<wCellNum;j++){
					if(mousePos.x>minPos[i,j].x&&mousePos.x<=maxPos[i,j].x
					   &&mousePos.y<minPos[i,j].y&&mousePos.y>maxPos[i,j].y){
						PipePanel curPanel=allPanels[i,j].GetComponent<PipePanel>();
						if(curPanel==null){
							return ret;
						}
						isFind=true;
						ret=new Vector2(j,i);
						// This break leaves only the column loop, so rows below are still scanned.
						break;
					}
				}
			}
			if(isFind){
				if((int)ret.x!=touchedCellX||(int)ret.y!=touchedCellY){
					return ret;
				}
			}
			return new Vector2(-1f,-1f);
		}
		
		/// <summary>
		/// Loads a scene text asset from Resources and builds the tiles from it.
		/// </summary>
		void initScene(int sceneId){
			string sceneName="pipe_scene02";
			string scenePath=StringUtils.combine("Config/PipeScene/",sceneName);
			try{
				UnityEngine.Object sceneAsset=Resources.Load(scenePath);
				string sceneText=sceneAsset.ToString();
				initPanelsByScene(sceneText);
			}catch(UnityException ex){
				if(DebugInfo.DEBUG){
					UnityEngine.Debug.LogException(ex);
				}
			}
		}
		
		void initPanelsByScene(string sceneStr){
			// Records are separated by '|'. Each record has six '_' fields: column, an unused
			// field, row, sprite and shape id, quarter turns, and type.
			string[] panels=sceneStr.Split(new char[]{'|'});
			foreach(string panel in panels){
				string[] propStr=panel.Split(new char[]{'_'});
				if(propStr.Length!=6){
					if(DebugInfo.DEBUG){
						UnityEngine.Debug.LogException(new UnityException("panel parse error"));
					}
					continue;
				}
				try{
					int posx=int.Parse(propStr[0]);
					int posy=int.Parse(propStr[1]);
					int posrow=int.Parse(propStr[2]);
					int poscol=int.Parse(propStr[3]);
					int rotate=int.Parse(propStr[4]);
					int type=int.Parse(propStr[5]);
					// A GameObject is created for the cell even for type -3, so the fill pass
					// below skips that cell.
					allPanels[posrow,posx]=NGUITools.AddChild(this.gameObject);
					allPanels[posrow,posx].name="cell_"+posrow+"_"+posx;
					// Scene cells of type -3 get no sprite, collider or PipePanel.
					if(type==-3){continue;}
					SpriteRenderer renderer=allPanels[posrow,posx].AddComponent<SpriteRenderer>();
					renderer.sprite=pipeSprite[poscol];
					// Only type 0 tiles get a collider, so only they can be picked by raycast.
					// Types 1 and 2 are remembered as the search's start and end.
					if(type==0){
						BoxCollider col=allPanels[posrow,posx].AddComponent<BoxCollider>();
						col.size=new Vector3(1f, 1f, 0.1f);
					}else if(type==1){
						start=allPanels[posrow,posx];
					}else if(type==2){
						end=allPanels[posrow,posx];
					}
					createPipePanel(posx,posrow,rotate,type,poscol,allPanels[posrow,posx]);
					allPanels[posrow,posx].transform.position=allPos[posrow,posx];
					// The visual rotation is 90° per quarter turn, matching the shifted pipeVal
					// from rotatePipeVal.
					allPanels[posrow,posx].transform.Rotate(new Vector3(0,0,90*rotate));
				}catch(UnityException ex){
					if(DebugInfo.DEBUG){
						UnityEngine.Debug.LogException(ex);
					}
				}
				
			}
			//fill width and height
			for(int i=0;i<hCellNum;i++){
				for(int j=0;j<wCellNum;j++){
					if(allPanels[i,j]==null){
						allPanels[i,j]=NGUITools.AddChild(this.gameObject);
						allPanels[i,j].name="cell_"+i+"_"+j;
						int type=0;
						if(j==0||j==wCellNum-1||i==0||i==hCellNum-1){
							type=-3;
						}else{
							SpriteRenderer renderer=allPanels[i,j].AddComponent<SpriteRenderer>();
							renderer.sprite=pipeSprite[0];
							BoxCollider col=allPanels[i,j].AddComponent<BoxCollider>();
							col.size=new Vector3(1f, 1f, 0.1f);
						}
						createPipePanel(j,i,0,type,0,allPanels[i,j]);
						allPanels[i,j].transform.position=allPos[i,j];
					}
				}
			}
		}
		
		/// <summary>
		/// Attaches the PipePanel holding a tile's grid position, type, shape and open sides.
		/// </summary>
		private void createPipePanel(int posx,int posy,int rotate,int type,int pic_id,GameObject obj){
			PipePanel pipe=obj.AddComponent<PipePanel>();
			pipe.posX=posx;
			pipe.posY=posy;
			pipe.rotate=rotate;
			pipe.type=type;
			pipe.pic_id=pic_id;
			pipe.pipeVal=rotatePipeVal(pic_id,rotate);
			pipe.children=new List<PipePanel>();
		}
		
		/// <summary>
		/// Keeps the PipePanel coordinates and the object name in sync with the grid slot, and
		/// tweens the object only if it is not already at that cell center.
		/// </summary>
		private void updatePiplePanelPos(int posx,int posy,GameObject obj){
			PipePanel pipe=obj.GetComponent<PipePanel>();
			pipe.posX=posx;
			pipe.posY=posy;
			obj.name="cell_"+posy+"_"+posx;
			if(obj.transform.position.x!=allPos[posy,posx].x ||
			   obj.transform.position.y!=allPos[posy,posx].y){
				itweenMoveTo(obj,allPos[posy,posx]);
			}
		}
		
		//need renderer 2 materials
		private void itweenFadeTo(GameObject obj,float alpha){
			// Sets alpha on the first material's "_Color" property.
			Color matColor=obj.renderer.materials[0].color;
			matColor.a=alpha;
			obj.renderer.materials[0].SetColor("_Color",matColor);
		}
		
		/// <summary>
		/// Itweens the move to.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <param name="toPos">To position.world position</param>
		private void itweenMoveTo(GameObject obj,Vector3 toPos,bool needFade=false){
			// Builds an iTween argument table for a 0.3 s linear move to a world position.
			Hashtable MoveIT=new Hashtable();
			MoveIT.Add("easyType",iTween.EaseType.linear);
			MoveIT.Add("time",0.3f);
			MoveIT.Add("delay",0f );
			MoveIT.Add("loopType","none");
			MoveIT.Add("position",toPos);
			iTween.MoveTo( obj, MoveIT ); 
		}
		
		/// <summary>
		/// Returns the tile's open sides in order up, right, down, left. Shapes 1 to 4 are
		/// straight, corner, T and cross; any other id is fully closed.
		/// </summary>
		private int[] rotatePipeVal(int pic_id,int rotate){
			int[] ret=new int[0];
			switch(pic_id){
			case 1:
				//1,0,1,0
				ret=new int[]{1,0,1,0};
				break;
			case 2:
				ret=new int[]{1,1,0,0};
				break;
			case 3:
				ret=new int[]{1,1,0,1};
				break;
			case 4:
				ret=new int[]{1,1,1,1};
				break;
			default:
				ret=new int[]{0,0,0,0};
				break;
			}
			// The cross is open on all sides, so rotating it would change nothing.
			if(pic_id==4){
				return ret;
			}
			// Each turn shifts the sides left. For example, the corner {1,1,0,0} (up and right)
			// becomes {1,0,0,1} (up and left) after one turn.
			for(int i=0;i<rotate;i++){
				ret=this.rotate(ret);
			}
			return ret;
		}
		
		/// <summary>
		/// Shifts the array one place left in place, moving the first entry to the end. Arrays
		/// whose length is not 4 are returned unchanged.
		/// </summary>
		private int[] rotate(int[] pipeVal){
			int length=pipeVal.Length;
			if(length!=4)return pipeVal;
			int first=pipeVal[0];
			for(int i=0;i<length;i++){
				if(i==length-1){
					pipeVal[i]=first;
				}else{
					pipeVal[i]=pipeVal[i+1];
				}
			}
			return pipeVal;
		}
	}
}
