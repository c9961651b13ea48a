/*
 * Builds a Unity mesh from vertex, uv, color and index lists that a subclass fills in
 * drawTextureInner, and renders it with shared material data obtained from MeshUIMaterialCenter.
 * Awake creates or reuses the mesh, makes sure a MeshRenderer and a MeshFilter exist, and requests
 * the material. It then builds geometry for a new mesh, or only reapplies the material for a
 * reused one. Later changes go through updateTexture, which defers drawing to the next frame
 * through TrueUIControllerCenter and uses m_updating to merge repeated requests. Once
 * destroyTexture sets m_disposed, the drawing and clearing paths return early.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * 基于mesh实现的ui元素抽象
**/ 
[ExecuteInEditMode]
public abstract class MeshUIWrapperBase : MonoBehaviour, IDispose,IMeshUIWrapper
{
	/**最低渲染层级*/
	public const int BaseRenderQueue = 3000;

	/*1%的尺寸*/
	public const float SizePercent = 0.01f;

	/// <summary>
	/// Serialized, so a mesh that already exists when Awake runs is kept; only a null mesh is
	/// created and passed to initMesh.
	/// </summary>
	[HideInInspector][SerializeField]
	protected Mesh m_mesh = null;

	[SerializeField][HideInInspector]
	private UIWidget.Pivot m_pivot = UIWidget.Pivot.Center;

	/// <summary>
	/// Cached arrays that copyArr fills from the working lists in drawTexture; an array is reused
	/// whenever its length still matches.
	/// </summary>
	[HideInInspector][SerializeField]
	protected Vector3[] m_vertArr = null;

	[HideInInspector][SerializeField]
	protected Vector2[] m_uvArr = null;

	[HideInInspector][SerializeField]
	protected Color[] m_colArr = null;

	[SerializeField][HideInInspector]
	protected int[] m_indexArr = null;

	/**材质数据是共享*/
	private MeshUIMaterialData m_materialData = null;

	[HideInInspector]
	[SerializeField]
	protected MeshRenderer m_meshRenderer = null;

	[SerializeField]
	[HideInInspector]
	protected MeshFilter m_meshFilter = null;

	[HideInInspector]
	[SerializeField]
	private Color m_color = Color.white;

	[HideInInspector]
	[SerializeField]
	private float m_alpha = 1.0f;

	/**是否始终朝向摄像头*/
	[HideInInspector]
	[SerializeField]
	private bool m_keepLookAtCamera = false;

	/*是否已经初始化*/ 
	private bool m_initialized = false;

	/*等待进行界面的刷新*/
	private bool m_waitForUpdating = false;

	/*正在请求进行绘制操作*/
	private bool m_updating = false;

	/*显示的优先层级*/
	[HideInInspector]
	[SerializeField]
	private int m_sortingOrder = 0;

	/**
	 * 始终朝向摄像头组件
	**/
	private LookAtCamera m_lookComp = null;

	/*基本UI透明度, 可以给组立统一设置透明度
	* 如果直接修改alpha, 是无法保持动态设置总的透明度的
	* 比如, 先设置了alpha = 1, 再设置了alpha = 0.5其实是覆盖了之前的
	* advance: 先设置alpha = 1再设置basicAlpha = 0.5
	* pseudo代码:
	*  alpha = basicAlpha * localAlpha
	**/
	[HideInInspector]
	[SerializeField]
	private float m_basicAlpha = 1.0f;

	/// <summary>
	/// Multiplied by m_basicAlpha in globalAlpha; both default to 1, so the product starts at 1.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private float m_localAlpha = 1.0f;

	/// <summary>
	/// Picks the ZWrite shader in getShaderName. The shaderZWrite setter only stores the flag; the
	/// name is read again the next time updateMainMaterial requests material data.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private bool m_shaderZWrite = false;

	/*已经被销毁*/
	private bool m_disposed = false;

	/**顶点数据*/
	private List<Vector3> m_vertList = new List<Vector3>();

	/**uv数据*/
	private List<Vector2> m_uvList = new List<Vector2>();

	/**颜色数据，支持其实可能是必要的？*/
	private List<Color> m_colList = new List<Color>();

	/**绘制三角形索引*/
	private List<int> m_indexList = new List<int>();

	/**
	 * 是否支持渲染
	 * 如果数据内容为空, 就不会去绘制
	 * 返回false
	**/
	protected virtual bool isRenderAvailable(){
		// With this default nothing is drawn: updateTexture and updateTextureAtOnce call
		// clearTexture instead, and updateMaterialAtOnce does nothing.
		return false;
	}

	protected virtual void Awake () 
	{
		bool isCreate = false;

		string instanceNm = GetInstanceID().ToString();
		
		// isCreate records whether the mesh was made here, so the end of Awake knows whether to
		// build geometry or only refresh the material.
		if(m_mesh == null){
			isCreate = true;

			m_mesh = new Mesh();
			initMesh();
		}
		
		if (m_meshRenderer == null) {
			m_meshRenderer = gameObject.GetComponent<MeshRenderer> ();
		}
		
		if (m_meshRenderer == null) {
			m_meshRenderer = gameObject.AddComponent<MeshRenderer> ();
		}
		
		if (m_meshFilter == null) {
			m_meshFilter = gameObject.GetComponent<MeshFilter> ();
		}
		
		if (m_meshFilter == null) {
			m_meshFilter = gameObject.AddComponent<MeshFilter> ();
		}

        m_mesh.name = StringUtils.combine(this.namePrefix, instanceNm);

		m_meshRenderer.hideFlags = HideFlags.None;
		m_meshFilter.hideFlags = HideFlags.None;
		
		// m_materialData is not serialized and is still null on the first Awake, so this assigns
		// null until updateMainMaterial below fills the data.
		m_meshRenderer.material = getMainMaterial ();
		
		// Register material & mesh		
		m_meshFilter.mesh = m_mesh;
		
		// Apply the current sorting layer
		if (m_meshRenderer != null) {
			m_meshRenderer.sortingOrder = m_sortingOrder;
		}

		// Material data is requested before any drawing, because drawTexture and
		// updateMaterialAtOnce read it through getMainMaterial.
		updateMainMaterial();
		// A new mesh has no geometry yet, so it is built now; a reused mesh keeps its data, and
		// only the renderer's material and enabled state are set.
		if (isCreate) {
			updateTextureAtOnce ();
		}
		else {
			updateMaterialAtOnce();
		}

		/*还有一些善后工作*/
		initKeepLook();

		// Set last: until this point updateTexture only marks m_waitForUpdating instead of queuing
		// onNextFrame.
		m_initialized = true;
	}

	/**
	 * 是否已经销毁
	**/
	protected bool isDisposed(){
		return m_disposed;
	}

	protected virtual void Start()
	{
	}
	
	/// <summary>
	/// Returns the shared material data to the center, with this object as owner, before
	/// onDestroyInner runs; the base onDestroyInner destroys the mesh.
	/// </summary>
	protected void OnDestroy()
	{
		/**相关材质的数据回收*/
		MeshUIMaterialCenter.instance.recycleMaterialData(m_materialData,this);

		/*子类的扩展*/
		onDestroyInner();
	}
	
	/**相关文字的*/
	protected virtual void onDestroyInner(){
		/*直接销毁*/
		destroyTexture();
	}

	/// <summary>
	/// Editor edits to serialized values go through the same deferred redraw as changes made at
	/// runtime.
	/// </summary>
	protected virtual void OnValidate(){
		tryUpdateTexture();
	}

	protected virtual void OnEnable () {
		tryUpdateTexture();
	}
	
	protected virtual void OnDisable () {}

	/**文字前缀*/
	protected virtual string namePrefix{
		get{
			return string.Empty;
		}
	}

	/**初始化mesh的数据*/
	protected virtual void initMesh(){}
	
	/// <summary>
	/// The shader name is one of the keys passed to requestMaterialData, so the ZWrite flag selects
	/// different shared material data.
	/// </summary>
	protected virtual string getShaderName(){
		if (m_shaderZWrite) {
			return "Unlit/Transparent Colored ZWrite";
		}
		return "Unlit/Transparent Colored";
	}

	/**是否需要保持始终朝向摄像机*/
	protected void initKeepLook(){
		// Reuses a LookAtCamera already on the object before adding one; when the flag is off, the
		// component is destroyed through UIWrapperHelper.
		if (m_keepLookAtCamera) {
			if(m_lookComp == null){
				m_lookComp = gameObject.GetComponent<LookAtCamera>();
			}
			
			if(m_lookComp == null){
				m_lookComp = gameObject.AddComponent<LookAtCamera>();
			}


		}
		else{
			if(m_lookComp != null){
				UIWrapperHelper.instance.destroy(m_lookComp,false,true);
			}
			m_lookComp = null;
		}
	}

	/**
	 * 显示
	**/
	public void show(){
		// Checks activeSelf, not activeInHierarchy, so an object that is active under an inactive
		// parent is left as it is.
		if(gameObject.activeSelf){
			return;
		}
		
		gameObject.SetActive(true);
	}
	/**
	 * 隐藏
	**/
	public void hide(){
		if(!gameObject.activeSelf){
			return;
		}
		
		gameObject.SetActive(false);
	}

	/**
	 * 当前是否可见
	**/
	public bool visible{
		get{
			return gameObject.activeSelf;
		}
	}

	/**销毁*/
	public void destroyTexture(){
		// clearTexture must run while m_disposed is still false, because it returns early once
		// disposed; the flag is set only after the mesh is destroyed.
		onDestroyTextureInner();
		
		// A callback already queued still reaches drawTexture, which then returns because
		// m_disposed is set.
		m_updating = false;
		clearTexture();

		UIWrapperHelper.instance.destroy(m_mesh,false,true);
	
		m_disposed = true;
	}

	/**子类实现*/
	protected virtual void onDestroyTextureInner(){

	}

	/**
	 * 清理掉分量界面
	**/
	public virtual void clearTexture(){
		// Empties the working lists and hides the renderer. The mesh and cached arrays keep their
		// last data.
		if(m_disposed)
			return;

		clearDatas();
		if(m_meshRenderer!=null){
			m_meshRenderer.enabled = false;
			m_meshRenderer.material = null;
		}
	}

	/**清理顶点相关数据*/
	protected void clearDatas(){
		m_vertList.Clear();
		m_uvList.Clear();
		m_colList.Clear();
		m_indexList.Clear();
	}

	/**
	 * 尝试更新界面
	**/
	public void tryUpdateTexture(){
		if(m_disposed)
			return;
		
		updateTexture();
	}

	public void updateTexture(){
		if(m_disposed)
			return;

		if(m_mesh == null){
			return;
		}
		// Before Awake finishes, only a pending flag is set. After that, one onNextFrame is queued
		// and m_updating blocks further queuing until it runs, so three alpha changes in one frame
		// give one draw.
		if(isRenderAvailable()){
			if (!m_initialized) {
				/*标记为待刷新*/ 
				m_waitForUpdating = true;
			}
			else if (!m_updating) {
				TrueUIControllerCenter.instance.addNextFrameExecute(onNextFrame);
				
				/*标志为正在刷新*/
				m_updating = true;
			}
		}
		else{
			clearTexture();
		}
	}

	/**下一帧才会执行的逻辑*/
	protected void onNextFrame(){
		/**平复界面刷新的状态*/
		m_updating = false;
		
		/**尝试绘制*/
		drawTexture();
	}

	/**当前就刷新*/
	public void updateTextureAtOnce(){

		// Runs the same checks as updateTexture but draws at once, ignoring m_initialized and
		// m_updating.
		if(m_disposed)
			return;

		if(m_mesh == null){
			return;
		}
		if(isRenderAvailable()){
			/**尝试绘制*/
			drawTexture();
		}
		else{
			clearTexture();
		}
	}

	public void updateMaterialAtOnce(){
		if(m_disposed)
			return;
		
		if(m_mesh == null){
			return;
		}
		// Geometry is left as it is, and when rendering is not available nothing happens, unlike
		// updateTextureAtOnce, which clears.
		if(isRenderAvailable()){
			m_meshRenderer.material = getMainMaterial();
			m_meshRenderer.enabled = true;
		}
	}

	/**
	 * 根据条件绘制界面
	**/
	protected void drawTexture(){

		if(m_disposed)
			return;

		if(m_mesh == null){
			return;
		}

		// Lists are emptied first, so drawTextureInner always appends to empty lists.
		clearDatas();

		if(drawTextureInner(m_vertList,m_uvList,m_colList,m_indexList)){

			// The mesh is cleared before new vertices are assigned, so old triangle indices are
			// never checked against a shorter vertex array.
			m_mesh.Clear();

			copyArr(ref m_vertArr,ref m_vertList);
			copyArr(ref m_uvArr,ref m_uvList);
			copyArr(ref m_indexArr,ref m_indexList);
			copyArr(ref m_colArr,ref m_colList);
			
			m_mesh.vertices = m_vertArr;
			m_mesh.uv = m_uvArr;
			m_mesh.triangles = m_indexArr;
			m_mesh.colors = m_colArr;
			
			// The material is reapplied because clearTexture sets it to null after an empty draw.
			m_meshRenderer.material = getMainMaterial();
			m_meshRenderer.enabled = true;

			/*重置bound等, 防止遮挡*/
			m_mesh.RecalculateBounds();
		}
		else{
			/*需要进行清空*/
			clearTexture();
		}
	}

	/**为了缓存------------------*/
    protected void copyArr<T>(ref T[] arr, ref List<T> list)
    {
		// Copies in place when the lengths match and allocates otherwise: 4 cached vertices and 4
		// new ones are copied in place, while 6 new ones replace the array.
		if (arr == null) {
			arr = list.ToArray();
		}
		else if(arr.Length != list.Count){
			arr = list.ToArray();
		}
		else{
			list.CopyTo(arr);
		}
    }

	/// <summary>
	/// Acts on m_vertList, which drawTexture copies into the mesh only after drawTextureInner
	/// returns, so calls made inside drawTextureInner change the drawn geometry.
	/// </summary>
	protected void applyOffset(float offsetX,float offsetY){

		for (int cnt = m_vertList.Count,i = 0; i < cnt; i++) {
			m_vertList[i] = m_vertList[i] + new Vector3(offsetX,offsetY,0);
		}
	}
	
	/**
	 * 获取主要纹理
	**/
	public virtual Texture getMainTexture(){
		return null;
	}
	
	/**
	 * 获取alpha纹理
	**/
	public virtual Texture getAlphaTexture(){
		return null;
	}

	/*纹理类型*/
	public virtual UIAtlas.TextureType getTextureType(){
		return UIAtlas.TextureType.RGBA;
	}

	/**
	 * 获取主材质
	 */
	public Material getMainMaterial(){
		// Returns null until updateMainMaterial has stored material data.
		if(m_materialData != null){
			return m_materialData.material;
		}
		
		return null;
	}

	/**
	 *获取原始材质（非拷贝）
	**/
	public virtual Material getOriginalMaterial(){
		return null;
	}
	/**
	 * 尝试更新主材质的内容
	 */
	public void updateMainMaterial(){

		/**获取材质的数据*/
		var materialData = MeshUIMaterialCenter.instance.requestMaterialData(
			getMainTexture(),getAlphaTexture(),getTextureType(),getShaderName()
			,true,this);

		// Data is recycled only when the center returns different data; equal data keeps the
		// current reference.
		if(m_materialData != null && !m_materialData.Equals(materialData)){
			/*回收现有的材质数据*/
			MeshUIMaterialCenter.instance.recycleMaterialData(m_materialData,this);
		}

		m_materialData = materialData;

	}

	/**真实的绘制逻辑---------------------*/

	protected virtual bool drawTextureInner(List<Vector3> verts, List<Vector2> uvs, List<Color> cols,List<int> indices){
		// Subclasses append vertices, uvs, colors and triangle indices, then return true to draw;
		// false makes drawTexture clear the display.
		return false;
	}

	/**实现接口----------------------------------*/

	public bool keepLookAtCamera{
		get{
			return m_keepLookAtCamera;
		}
		set{
			if(m_keepLookAtCamera == value){
				return ;
			}

			m_keepLookAtCamera = value;

			initKeepLook();
		}
	}

	public int sortingOrder{
		get{
			return m_sortingOrder;
		}
		set{
			m_sortingOrder = value;

			/*尝试对于渲染层级进行调整*/
			
			if (m_meshRenderer != null) {
				// Before Awake the renderer may be null; Awake then applies the stored order.
				m_meshRenderer.sortingOrder = m_sortingOrder;
			}
		}
	}

	public bool shaderZWrite{
		get{
			return m_shaderZWrite;
		}
		set{
			if(m_shaderZWrite == value){
				return ;
			}
			
			m_shaderZWrite = value;
		}
	}

	/**
	 * 设置基础透明度
	**/
	public float basicAlpha{
		get{
			return m_basicAlpha;
		}
		set{
			if(m_basicAlpha == value){
				return;
			}
			m_basicAlpha = value;

			// alpha receives the product, so basic 0.5 with local 0.8 gives 0.4 and a redraw
			// through the alpha setter; subclasses get the same value through onLocalAlphaChange.
			alpha = globalAlpha;
			
			onLocalAlphaChange(globalAlpha);
		}
	}

	/**
	 * 局部透明度
	**/
	public float localAlpha{
		get{
			return m_localAlpha;
		}
		set{
			if(m_localAlpha == value){
				return;
			}
			m_localAlpha = value;

			// Same path as basicAlpha: the product goes to alpha first, then to
			// onLocalAlphaChange.
			alpha = globalAlpha;
			onLocalAlphaChange(globalAlpha);
		}
	}

	/**全局透明度*/
	public float globalAlpha{
		get{
			return m_basicAlpha * m_localAlpha;
		}
	}

	public void dispose(bool destroy){
		// The destroy argument is not used; destroyTexture runs in every case.
		destroyTexture();
	}
	/*--------------------------------------------------------------
		实现接口最关键一部分 设置内嵌组件的属性
	--------------------------------------------------------------*/

	public virtual UIWidget.Pivot pivot{
		get{
			return m_pivot;
		}
		set{
			if(m_pivot == value){
				return;
			}
			m_pivot = value;
			
			onPivotChange(m_pivot);
		}
	}

	public Color color{
		get{
			return m_color;
		}
		set{
			// Only an equal color is skipped; a change goes to onColorChange, and no redraw is
			// requested here.
			if(m_color.Equals(value)){
				return;
			}
			m_color = value;
			
			onColorChange(m_color);
		}
	}

	public float alpha{
		get{
			return m_alpha;
		}
		set{
			// Exact float comparison; any different value schedules a redraw through
			// tryUpdateTexture, which does nothing after disposal.
			if(m_alpha == value){
				return;
			}
			m_alpha = value;
			
			tryUpdateTexture();
		}
	}

	protected virtual void onLocalAlphaChange(float value){}
	protected virtual void onPivotChange(UIWidget.Pivot value){}
	protected virtual void onColorChange(Color value){}
	protected virtual void onAlphaChange(float value){}
}
