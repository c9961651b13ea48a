/*
 * A widget whose material, texture and shader all come from the first entry of a list of material
 * groups; each group's render queue is set to a base value plus the group's index. On pre-init it
 * restores serialized parent and panel links, either from stored references or from a type code
 * mapped to a panel of TrueUIControllerCenter. The setters of material, mainTexture, shader and
 * isVirtual ignore their value.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIVirtualWidget:UIWidget {
	// Cached
	private bool m_cached = false;
	private bool m_selfRender = false;
	//--------------------------------------
	private int m_renderQueue = 0;
	private bool m_renderQueueDirty = false;
	[HideInInspector]public bool cacheInitialized = false;
	[HideInInspector]public UIRect cachedRect = null;
	[HideInInspector]public UIPanel cachedPanel = null;
	[HideInInspector]public int cachedRectType = 0;
	[HideInInspector]public int cachedPanelType = 0;
	
	private List<List<Material>> m_virtualMaterials = new List<List<Material>>();
	
	protected override void doPreInit() {
		base.doPreInit();
		// A stored reference takes precedence, and a type code is used only when the reference is
		// null; codes other than 1 to 5 leave that link unset.
		if (cacheInitialized) {
			if (cachedRect!=null) {
				setCachedParent(cachedRect);
			} else {
				if (cachedRectType==1) {
					setCachedParent(TrueUIControllerCenter.instance.getRootPanel());
				} else if (cachedRectType==2) {
					setCachedParent(TrueUIControllerCenter.instance.getGuidePanel());
				} else if (cachedRectType==3) {
					setCachedParent(TrueUIControllerCenter.instance.getPromptPanel());
				} else if (cachedRectType==4) {
					setCachedParent(TrueUIControllerCenter.instance.getFloatPromptPanel());
				} else if (cachedRectType==5) {
					setCachedParent(TrueUIControllerCenter.instance.getBackgroundPanel());
				}
			}
			if (cachedPanel!=null) {
				setCachedPanel(cachedPanel);
			} else {
				if (cachedPanelType==1) {
					setCachedPanel(TrueUIControllerCenter.instance.getRootPanel());
				} else if (cachedPanelType==2) {
					setCachedPanel(TrueUIControllerCenter.instance.getGuidePanel());
				} else if (cachedPanelType==3) {
					setCachedPanel(TrueUIControllerCenter.instance.getPromptPanel());
				} else if (cachedPanelType==4) {
					setCachedPanel(TrueUIControllerCenter.instance.getFloatPromptPanel());
				} else if (cachedPanelType==5) {
					setCachedPanel(TrueUIControllerCenter.instance.getBackgroundPanel());
				}
			}
			
			setCachedRoot(TrueUIControllerCenter.instance.getRoot());
		}
	}
	
	public bool canRender() {
		// The Renderer check runs once and is cached, so a Renderer added later isn't seen; an
		// object with children always counts as renderable.
		if (transform.childCount<=0) {
			if (!m_cached) {
				m_cached = true;
				m_selfRender = (GetComponent<Renderer>()!=null);
			}
			return m_selfRender;
		}
		return true;
	}
	
	
	public override bool isVirtual {
		get {
			return true;
		} set {

		}
	}
	
	public void addVirtualMaterial(int index,Material mat) {
		// The index is clamped to 0..Count, and Count opens a new group: with 2 groups, index 7
		// becomes 2 and adds a third group.
		if (index<0) {
			index = 0;
		} else if (index>m_virtualMaterials.Count) {
			index = m_virtualMaterials.Count;
		}
		if (index==m_virtualMaterials.Count) {
			m_virtualMaterials.Add(new List<Material>());
		}
		// Only a material new to its group marks the queue dirty, which makes the next
		// updateRenderQueues call reapply even for an unchanged value.
		if (!m_virtualMaterials[index].Contains(mat)) {
			m_virtualMaterials[index].Add(mat);
			m_renderQueueDirty = true;
		}
	}
	
	public void clearVirtualMaterials() {
		m_virtualMaterials.Clear();
	}
	
	public override Material material {
		get {
			if (m_virtualMaterials.Count>0 && m_virtualMaterials[0].Count>0) {
				return m_virtualMaterials[0][0];
			}
			return null;
		} set {
			
		}
	}
	
	public override Texture mainTexture {
		get {
			if (m_virtualMaterials.Count>0 && m_virtualMaterials[0].Count>0 && m_virtualMaterials[0][0]!=null && m_virtualMaterials[0][0].HasProperty("_MainTex")) {
				return m_virtualMaterials[0][0].mainTexture;
			}
			return null;
		} set {
			
		}
	}
	
	public override Shader shader {
		get {
			if (m_virtualMaterials.Count>0 && m_virtualMaterials[0].Count>0 && m_virtualMaterials[0][0]!=null) {
				return m_virtualMaterials[0][0].shader;
			}
			return null;
		} set {
			
		}	
	}
	
	//-------------------------------------------------------
	public int renderQueue {
		get {
			return m_renderQueue;
		}
	}
	
	public void updateRenderQueues(int value) {
		// Skips the work when neither the base value nor the material set has changed.
		if (m_renderQueue == value && !m_renderQueueDirty) return;
		m_renderQueue = value;
		m_renderQueueDirty = false;
		
		if (m_virtualMaterials.Count>0) {
			int total1 = m_virtualMaterials.Count;
			int total2 = 0;
			int i= 0;
			int j = 0;
			for (i=0;i<total1;i++) {
				total2 = m_virtualMaterials[i].Count;
				for (j=0;j<total2;j++) {
					// Group i gets value+i: with value 3000 and three groups the queues are 3000,
					// 3001 and 3002, so later groups draw after earlier ones.
					m_virtualMaterials[i][j].renderQueue = value+i;
					
				}
			}
		}
	}
}
