/*
 * Draws models into offscreen textures. A root GameObject, placed far along negative x by its id,
 * holds a main camera that renders into a pooled temporary RenderTexture, plus optional additive
 * and shadow cameras with their own textures. Callers build it with a size, call render to draw,
 * call reuse to resize, and call dispose at the end. Models and users are only recorded, each user
 * with an active flag. At most one ground collider and one stage object are active through it at a
 * time.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITextureRenderer : IDispose
{
	/// <summary>
	/// Used in initialize when a width or height is zero or less; reuse does not apply it.
	/// </summary>
	public const int DEFAULT_RENDER_SIZE = 512;
	
	/// <summary>
	/// Format and depth for every texture made by createRenderTexture; anti-aliasing is fixed at 4
	/// samples.
	/// </summary>
	public static RenderTextureFormat RenderFormat = RenderTextureFormat.ARGB32;
	public static int RenderDepth = 24;
	public static int RenderAntiAliasing
	{
		get { return 4; }
	}
	
	
	protected int m_id;
	protected GameObject m_renderer;
	protected Camera m_renderCamera;
	protected RenderTexture m_renderTexture;
	protected BoxCollider m_ground;
	protected GameObject m_stage;
	protected MonoBehaviour m_headerScript;
	
	protected List<object> m_models = new List<object>();
	/// <summary>
	/// m_userStates holds the active flag of the user at the same index; addUser and removeUser
	/// change both lists together.
	/// </summary>
	protected List<object> m_users = new List<object>();
	protected List<bool> m_userStates = new List<bool>();
	
	protected Camera m_additiveRenderCamera;
	protected RenderTexture m_additiveRenderTexture;
	
	protected Camera m_shadowRenderCamera;
	protected RenderTexture m_shadowRenderTexture;
	
	protected bool m_disposed = false;
	
	public UITextureRenderer(int id, int size)
	{
		initialize(id, size, size);
	}
	
	public UITextureRenderer(int id, int vw, int vh)
	{
		initialize(id, vw, vh);
	}
	
	public UITextureRenderer(int id, Vector2 size)
	{
		initialize(id, (int)size.x, (int)size.y);
	}
	
	/// <summary>
	/// Example: (id 3, 0, 256) gives a 512 by 256 main texture.
	/// </summary>
	private void initialize(int id, int vw, int vh)
	{
		if(vw <= 0){
			vw = DEFAULT_RENDER_SIZE;
		}
		
		if(vh <= 0){
			vh = DEFAULT_RENDER_SIZE;
		}
		
		m_id = id;
		m_renderer = createRenderer();
		m_renderCamera = createRenderCamera(m_renderer);
		m_renderTexture = createRenderTexture(vw, vh);
		m_renderCamera.targetTexture = m_renderTexture;
	}
	
	/// <summary>
	/// Does nothing if the size already matches. Otherwise it removes the extra passes first, which
	/// nulls their textures so that destroyTextures releases only the main one. Those passes must
	/// be turned on again.
	/// </summary>
	public void reuse(int vw, int vh)
	{
		if(!isSizeMatch(vw, vh))
		{
			destroyAdditiveRender();
			destroyShadowRender();
			destroyTextures ();
			
			m_renderTexture = createRenderTexture(vw, vh);
			m_renderCamera.targetTexture = m_renderTexture;
		}
	}
	
	/// <summary>
	/// With destroy false, only drops references and sets the guard flag; cameras, GameObjects and
	/// temporary textures are left as they are. With destroy true they are released first. Later
	/// calls are ignored.
	/// </summary>
	public void dispose(bool destroy)
	{
		if(m_disposed)
		{
			return;
		}
		m_disposed = true;
		
		if(destroy)
		{
			// The pass cameras are children of the renderer and go with it.
			destroyTextures();
			UIWrapperHelper.instance.destroy(m_renderer, true, true);
		}
		
		m_renderCamera = null;
		m_renderer = null;
		m_renderTexture = null;
		m_ground = null;
		m_stage = null;
		
		m_additiveRenderCamera = null;
		m_additiveRenderTexture = null;
		m_headerScript = null;
	}
	
	public bool isSizeMatch(int w, int h)
	{
		if(m_renderTexture != null && m_renderTexture.width == w && m_renderTexture.height == h)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Renders the main pass, then each extra pass that exists, into its target texture.
	/// </summary>
	public void render()
	{
		m_renderCamera.Render();
		
		if(m_additiveRenderCamera != null)
		{
			m_additiveRenderCamera.Render();
		}
		
		if(m_shadowRenderCamera != null)
		{
			m_shadowRenderCamera.Render();
		}
	}
	
	public GameObject getRenderer()
	{
		return m_renderer;
	}
	
	public RenderTexture getRenderTexture()
	{
		return m_renderTexture;
	}
	
	public Camera getRenderCamera()
	{
		return m_renderCamera;
	}
	
	public Camera getAdditiveRenderCamera()
	{
		return m_additiveRenderCamera;
	}
	
	public RenderTexture getAdditiveRenderTexture()
	{
		return m_additiveRenderTexture;
	}
	
	public Camera getShadowRenderCamera()
	{
		return m_shadowRenderCamera;
	}
	
	public RenderTexture getShadowRenderTexture()
	{
		return m_shadowRenderTexture;
	}
	
	public bool hasUser()
	{
		return m_users.Count > 0;
	}
	
	/// <summary>
	/// True if any user's flag is set; addUser sets the flag.
	/// </summary>
	public bool hasActiveUser()
	{
		if(m_users.Count > 0){
			for (int i = 0, imax = m_userStates.Count; i < imax; i++)
			{
				if(m_userStates [i]){
					return true;
				}
			}
		}
		return false;
	}
	
	public object getFirstUser()
	{
		if(m_users.Count > 0){
			return m_users [0];
		}
		
		return null;
	}
	
	public List<object> getUsers()
	{
		return m_users;
	}
	
	/// <summary>
	/// Adding a user that is already listed only sets its flag to true again, so no user appears
	/// twice.
	/// </summary>
	public void addUser(object user)
	{
		int index = m_users.IndexOf(user);
		if(index == -1){
			m_users.Add(user);
			m_userStates.Add(true);
		}else{
			m_userStates [index] = true;
		}
		
	}
	
	public void removeUser(object user)
	{
		int index = m_users.IndexOf(user);
		if(index != -1){
			m_users.RemoveAt(index);
			m_userStates.RemoveAt(index);
		}
	}
	
	public bool setUserState(object user, bool state)
	{
		int index = m_users.IndexOf(user);
		if(index != -1){
			m_userStates [index] = state;
			return true;
		}
		return false;
	}
	
	public Vector3 getContainerPosition()
	{
		return m_renderer.transform.position;
	}
	
	public Transform getContainer()
	{
		return m_renderer.transform;
	}
	
	public void addModel(object go)
	{
		if(!m_models.Contains(go))
		{
			m_models.Add(go);
		}
	}
	
	public List<object> getModels()
	{
		return m_models;
	}
	
	public object getModelAt(int index)
	{
		if(index < 0 || index >= m_models.Count)
		{
			return null;
		}
		return m_models [index];
	}
	
	public bool removeModel(object go)
	{
		if(m_models.Contains(go))
		{
			m_models.Remove(go);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Deactivates the previous ground and activates the new one. Passing null turns the current
	/// ground off, and passing the same ground does nothing.
	/// </summary>
	public void activeGround(BoxCollider ground)
	{
		if(m_ground == ground)
		{
			return;
		}
		
		if(m_ground != null)
		{
			m_ground.gameObject.SetActive(false);
		}
		
		m_ground = ground;
		
		if(m_ground != null)
		{
			m_ground.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Acts only when the given collider is the current ground.
	/// </summary>
	public void deactiveGround(BoxCollider ground)
	{
		if(m_ground == ground)
		{
			m_ground = null;
		
			if(ground != null)
			{
				ground.gameObject.SetActive(false);
			}
		}
	}
	
	public void activeStage(GameObject stage)
	{
		if(m_stage == stage)
		{
			return;
		}
		
		if(m_stage != null)
		{
			m_stage.gameObject.SetActive(false);
		}
		
		m_stage = stage;
		
		if(m_stage != null)
		{
			m_stage.SetActive(true);
		}
	}
	
	public void deactiveStage(GameObject stage)
	{
		if(m_stage == stage)
		{
			m_stage = null;
			
			if(stage != null)
			{
				stage.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Makes the main background black and the additive background white. On first use it creates
	/// the additive camera and a texture the size of the main one.
	/// </summary>
	public void activeAdditiveRender(bool activeOrNot)
	{
		if(activeOrNot)
		{
			m_renderCamera.backgroundColor = Color.black;
			
			if(m_additiveRenderCamera == null)
			{
				m_additiveRenderCamera = createRenderCamera(m_renderer);
				m_additiveRenderTexture = createRenderTexture(m_renderTexture.width, m_renderTexture.height);
				m_additiveRenderCamera.targetTexture = m_additiveRenderTexture;
			}
			
			m_additiveRenderCamera.enabled = true;
			m_additiveRenderCamera.backgroundColor = Color.white;
		}
		else
		{
			deactiveAdditiveRender();
		}
	}
	
	/// <summary>
	/// The additive camera is only disabled; it is kept until destroyAdditiveRender.
	/// </summary>
	public void deactiveAdditiveRender()
	{
		m_renderCamera.backgroundColor = Color.clear;
		
		if(m_additiveRenderCamera != null)
		{
			m_additiveRenderCamera.enabled = false;
		}
	}
	
	public void destroyAdditiveRender()
	{
		if(m_additiveRenderCamera != null)
		{
			UIWrapperHelper.instance.destroy(m_additiveRenderCamera, true, true);
			m_additiveRenderCamera = null;
		}
		
		if(m_additiveRenderTexture != null)
		{
			RenderTexture.ReleaseTemporary(m_additiveRenderTexture);
			m_additiveRenderTexture = null;
		}
	}
	
	/// <summary>
	/// The texture is square with shadowRenderSize on each side. The size is used only when the
	/// camera is first made, so a different size later keeps the old texture until
	/// destroyShadowRender.
	/// </summary>
	public void activeShadowRender(bool activeOrNot, int shadowRenderSize)
	{
		if(activeOrNot)
		{
			if(m_shadowRenderCamera == null)
			{
				m_shadowRenderCamera = createRenderCamera(m_renderer);
				m_shadowRenderTexture = createRenderTexture(shadowRenderSize, shadowRenderSize);
				m_shadowRenderCamera.targetTexture = m_shadowRenderTexture;
			}
			
			m_shadowRenderCamera.enabled = true;
			m_shadowRenderCamera.backgroundColor = Color.clear;
		}
		else
		{
			deactiveShadowRender();
		}
	}
	
	public void deactiveShadowRender()
	{
		if(m_shadowRenderCamera != null)
		{
			m_shadowRenderCamera.enabled = false;
		}
	}
	
	public void destroyShadowRender()
	{
		if(m_shadowRenderCamera != null)
		{
			UIWrapperHelper.instance.destroy(m_shadowRenderCamera, true, true);
			m_shadowRenderCamera = null;
		}
		
		if(m_shadowRenderTexture != null)
		{
			RenderTexture.ReleaseTemporary(m_shadowRenderTexture);
			m_shadowRenderTexture = null;
		}
	}
	
	//Clear Texture
	public void clearTexture()
	{
		// Renders every existing pass once, then discards each texture's contents.
		if(m_renderCamera != null)
		{
			m_renderCamera.Render();
		}
		
		if(m_additiveRenderCamera != null)
		{
			m_additiveRenderCamera.Render();
		}
		
		if(m_shadowRenderCamera != null)
		{
			m_shadowRenderCamera.Render();
		}
		
		m_renderTexture.DiscardContents();
		
		if(m_additiveRenderTexture != null)
		{
			m_additiveRenderTexture.DiscardContents();
		}
		
		if(m_shadowRenderTexture != null)
		{
			m_shadowRenderTexture.DiscardContents();
		}
	}
	
	//Clear Models
	public void clearModels(bool destroy = false)
	{
		// With destroy, each model is passed as a UnityEngine.Object, so entries of other types
		// arrive as null. The list is emptied either way.
		for (int i = 0, imax = m_models.Count; i < imax; i++)
		{
			if(destroy)
			{
				UIWrapperHelper.instance.destroy(m_models [i] as Object, true, true);
			}
			m_models [i] = null;
		}
		m_models.Clear();
	}
	
	//Clear users
	public void clearUsers()
	{
		m_users.Clear();
		m_userStates.Clear();
	}
	
	public void showRender()
	{
		m_renderer.SetActive(true);
	}
	
	public void hideRender()
	{
		m_renderer.SetActive(false);
	}
	
	public void setHeaderScript(MonoBehaviour script)
	{
		m_headerScript = script;
	}
	
	public MonoBehaviour getHeaderScript()
	{
		return m_headerScript;
	}
	
	/// <summary>
	/// Returns the textures to the temporary pool but keeps the references; reuse overwrites them
	/// and dispose drops them.
	/// </summary>
	public void destroyTextures()
	{
		RenderTexture.ReleaseTemporary(m_renderTexture);
		
		if(m_additiveRenderTexture != null)
		{
			RenderTexture.ReleaseTemporary(m_additiveRenderTexture);
		}
		
		if(m_shadowRenderTexture != null)
		{
			RenderTexture.ReleaseTemporary(m_shadowRenderTexture);
		}
	}
	
	/// <summary>
	/// Each camera is a perspective child of the renderer with a 9-degree field of view and a far
	/// plane of 50. It sits 10 units behind and 0.7 above the renderer, clears to a solid colour,
	/// and is marked DontDestroyOnLoad.
	/// </summary>
	protected Camera createRenderCamera(GameObject renderer)
	{
		Camera camera = NGUITools.AddChild<Camera>(renderer);
		camera.name = "Camera";
		camera.cullingMask = -1;
		camera.isOrthoGraphic = false;
		camera.clearFlags = CameraClearFlags.SolidColor;
		camera.backgroundColor = Color.clear;
		camera.farClipPlane = 50;
		camera.depth = 2;
		camera.fieldOfView = 9;
		camera.transform.localPosition = new Vector3(0f, 0.7f, -10f);
		Object.DontDestroyOnLoad(camera);
		return camera;
	}
	
	/// <summary>
	/// The texture comes from the temporary pool, so it must go back through
	/// RenderTexture.ReleaseTemporary. Its name is the id followed by RenderTex.
	/// </summary>
	protected RenderTexture createRenderTexture(int width, int height)
	{
		RenderTexture renderTexture = RenderTexture.GetTemporary(width, height, RenderDepth, RenderFormat);
		renderTexture.anisoLevel = 4;
		renderTexture.antiAliasing = RenderAntiAliasing;
		renderTexture.name = string.Format("{0}RenderTex", m_id.ToString());
		return renderTexture;
	}
	
	/// <summary>
	/// Creates a parentless object named after the id. Id 5 places it at x = -3500, so renderers
	/// with different ids sit 100 units apart.
	/// </summary>
	protected GameObject createRenderer()
	{
		GameObject renderer = NGUITools.AddChild(null);
		renderer.name = string.Format ("{0}Renderer", m_id.ToString());
		renderer.transform.position = new Vector3(-3000 + m_id * -100, 0f, 0f);
		renderer.transform.localScale = Vector3.one;
		Object.DontDestroyOnLoad(renderer);
		return renderer;
	}
}
