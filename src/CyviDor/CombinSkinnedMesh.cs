/*
 * Merges the skinned mesh renderers under a character object into one skinned mesh with a single
 * material, packing differing textures into one atlas and remapping the UVs to match. Results are
 * cached by key in one lazily created shared instance, so combinMesh returns the stored CombinInfo
 * when the key is already known. Otherwise it gathers the child renderers, disables them, builds
 * the merged renderer on the root object and stores the result. gcSkinMeshes later drops unused
 * cached entries, while a second map keeps avatar objects alive across scene loads until Release
 * destroys them.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor{
	public class CombinSkinnedMesh{
		protected static CombinSkinnedMesh  m_instance;	
		protected Dictionary< string, CombinInfo> m_dicActionSkinMesh;
		private Dictionary<string , GameObject> m_dicAvatarObj;
		/// <summary>
		/// These counts are scratch values overwritten during each combinMesh call, not totals kept
		/// between calls.
		/// </summary>
		private int nMeshCount;
		private int nRenderCount;
		private int nTextureCount;
		private float fCurTime;
		protected CombinSkinnedMesh(){
			m_dicActionSkinMesh = new Dictionary<string,CombinInfo>();
			m_dicAvatarObj = new Dictionary<string, GameObject>();
		}
		static public CombinSkinnedMesh instance {
			get
			{
				if(m_instance==null)
					m_instance = new CombinSkinnedMesh();
				return m_instance;
			}
		}
		public CombinInfo getSkinnedMesh(string skey)
		{
			if(m_dicActionSkinMesh.ContainsKey(skey))return m_dicActionSkinMesh[skey];
			return null;
		}
		public GameObject getAvatarObject(string sFile)
		{
			GameObject go;
			if(m_dicAvatarObj.TryGetValue(sFile,out go))
			{
				return go;
			}
			return null;
		}
		public void addAvatarObject(string sFile,GameObject obj)
		{
			// An existing entry for the same file is replaced; the object is moved out of view and
			// kept across scene loads.
			m_dicAvatarObj[sFile] = obj;
			obj.transform.position = GameCommonInfo.faraway;
			GameObject.DontDestroyOnLoad(obj);
		}
		public CombinInfo combinMesh(GameObject go,string skey,List<SkinnedMeshRenderer> lNoskinParts)
		{
            // A cached key returns the earlier result without touching go, which is also why the
            // later Add calls cannot meet a duplicate key.
            if (m_dicActionSkinMesh.ContainsKey(skey))
            {
                return m_dicActionSkinMesh[skey];
            }
            SkinnedMeshRenderer[] renders = go.GetComponentsInChildren<SkinnedMeshRenderer>();
            nRenderCount = renders.Length;
            if (nRenderCount == 0)//根节点上没有mesh，可能是动态脱装备导致数据采样不一致
            {
                SkinnedMeshRenderer tmpRender;
                List<SkinnedMeshRenderer> lTmpRenders = new List<SkinnedMeshRenderer>();
                foreach (Transform tChild in go.transform)//迭代器只遍历一级子节点
                {
                    tmpRender = tChild.GetComponent<SkinnedMeshRenderer>();
                    if (null != tmpRender)
                    {
                        lTmpRenders.Add(tmpRender);
                    }
                }

                renders = lTmpRenders.ToArray();
                nRenderCount = renders.Length;
            }
            List<SkinnedMeshRenderer> lRenders = new List<SkinnedMeshRenderer>();
            List<CombineInstance> lCombines = new List<CombineInstance>();
            List<Transform> lBones = new List<Transform>();
            List<Texture2D> lTextures = new List<Texture2D>();
            Material mat = null;
            CombinInfo mCombinInfo = new CombinInfo();
            SkinnedMeshRenderer mainRender = null;
            SkinnedMeshRenderer render;
            SkinQuality smQuality = SkinQuality.Auto;
            for (int n = 0; n < nRenderCount; n++)
            {
                render = renders[n];
                // Parts listed in lNoskinParts are left untouched, a renderer on go itself is kept
                // aside as mainRender instead of being merged, and children without a mesh are
                // switched off.
                if (null == lNoskinParts || !lNoskinParts.Contains(render))
                {
                    if (render.gameObject != go)
                    {
                        if (null != render.sharedMesh)
                        {
                            lRenders.Add(render);
                        }
                        else
                        {
                            render.enabled = false;
                        }
                    }
                    else
                    {
                        mainRender = render;
                    }
                }

            }
            nRenderCount = lRenders.Count;

            // With fewer than two mergeable parts nothing is combined: the lone child stays
            // enabled, the root renderer is disabled and quality is capped at Bone2, with the
            // root's quality winning if both exist. The entry is cached with no mesh, so
            // gcSkinMeshes never removes it.
            if (nRenderCount < 2)
            {
                if (nRenderCount > 0)
                {
                    lRenders[0].enabled = true;
                    if (lRenders[0].quality > SkinQuality.Bone2)
                    {
                        lRenders[0].quality = SkinQuality.Bone2;
                    }
                    mCombinInfo.quality = lRenders[0].quality;
                }
                if (null != mainRender)
                {
                    mainRender.enabled = false;
                    if (mainRender.quality > SkinQuality.Bone2)
                    {
                        mainRender.quality = SkinQuality.Bone2;
                    }
     
                    mCombinInfo.quality = mainRender.quality;
                }
                mCombinInfo.mainRender = null;
                m_dicActionSkinMesh.Add(skey, mCombinInfo);
                return mCombinInfo;
            }
            #region 计算所有mesh的子网格个数
            nMeshCount = 0;
            for (int n = 0; n < nRenderCount; n++)
            {
                render = lRenders[n];
                if (null == render)
                {
                    continue;
                }
                if (null == render.sharedMesh)
                {
                    continue;
                }
                nMeshCount += render.sharedMesh.subMeshCount;
            }
            // nVertices is filled per render index below, and nTexIndex records where each
            // render's first texture sits in lTextures.
            int[] nVertices = new int[nMeshCount];
            int[] nTexIndex = new int[nRenderCount];
            #endregion

            Material[] materials;
            Material material;
            int nLen;
            for (int n = 0; n < nRenderCount; n++) 
			{
                render = lRenders[n];
                if (render.quality > smQuality)
                {
                    smQuality = render.quality;
                }
                // Bones and combine instances are appended in render order, so the parts of the
                // merged mesh follow the order of lRenders.
                lBones.AddRange(render.bones);
                materials = render.materials;
                nLen = materials.Length;
                nTexIndex[n] = -1;
                for (int i = 0; i < nLen; i++) 
				{
					material = materials[i];
					if(material.mainTexture != null)
					{

						// Example: if render 0 has two textured materials and render 1 has one,
						// nTexIndex becomes {0, 2} and lTextures holds three entries.
						if(nTexIndex[n] < 0) nTexIndex[n] = lTextures.Count;
						lTextures.Add(material.mainTexture as Texture2D);
						if(null == mat)
						{
							// The first material found with a texture is copied to become the
							// merged material.
							mat = Object.Instantiate(material) as Material;
						}
					}
				}
                if (render.sharedMesh)
				{
					CombineInstance combine = new CombineInstance();
                    combine.mesh = render.sharedMesh;
                    nVertices[n] = combine.mesh.vertexCount;
					lCombines.Add(combine);
				}
				render.enabled = false;
			}
			if(smQuality>SkinQuality.Bone2)
			{
				smQuality = SkinQuality.Bone2;
			}
			// An existing renderer on the root is reused; otherwise one is added to hold the
			// merged mesh.
			SkinnedMeshRenderer skinnedMeshRenderer =  go.GetComponent<SkinnedMeshRenderer>();
			if(skinnedMeshRenderer == null)
			{
				skinnedMeshRenderer = go.AddComponent<SkinnedMeshRenderer>();
			}
            skinnedMeshRenderer.quality = smQuality;
            skinnedMeshRenderer.sharedMesh = new Mesh();
			// Passing true merges everything into a single submesh so one material covers it, and
			// false leaves vertex positions untransformed.
			skinnedMeshRenderer.sharedMesh.CombineMeshes(lCombines.ToArray(), true, false);
            Vector2[] uv = skinnedMeshRenderer.sharedMesh.uv;
            Vector2[] uvs = new Vector2[uv.Length];
            int nIndexPart = 0;
            int nVerteIndex = 0;
            int nVerteCount = uvs.Length;
			nTextureCount = lTextures.Count;
			// With no textures at this point, an empty entry stands in so the merge completes
			// with the fallback material.
			if(nTextureCount <1)
			{
				lTextures.Add(null);
				nTextureCount = 1;
			}
			// Textures are compared by reference, and when every part uses the same one no atlas
			// is built.
			bool bOneTexture = true;
			for(int n = 1;n<nTextureCount;n++)
			{
				if(lTextures[n] != lTextures[0])
				{
					bOneTexture = false;
					break;
				}
			}
			Texture2D mainTexture;
			if(bOneTexture)
			{
				mainTexture = lTextures[0];
				for (int t = 0; t < nVerteCount; t++) 
				{
					// A Lerp from 0 to 1 returns its input, so the UVs are copied unchanged.
					uvs[t].x = Mathf.Lerp(0f,1f, uv[t].x);
					uvs[t].y = Mathf.Lerp(0f,1f, uv[t].y);
					if(t >= nVertices[nIndexPart]+nVerteIndex)
					{
						nVerteIndex += nVertices[nIndexPart];
						nIndexPart++;
					}
				}
			}
			else
			{
				mainTexture = new Texture2D(512,512);
				// PackTextures returns one normalized rect per texture in lTextures order, so
				// nTexIndex values index rcs directly; Apply with true then drops the readable
				// copy after compression.
				Rect[] rcs = mainTexture.PackTextures(lTextures.ToArray(),0);
				mainTexture.Compress(true);
				mainTexture.Apply(false,true);
                int nRectCount = rcs.Length;
				for (int t = 0; t < nVerteCount; t++)
                {
                    // Vertices of a part without a texture keep the zero UV from the new array.
                    if (nIndexPart >= nRenderCount)
                    {
                        break;
                    }
					// nVerteIndex is the first vertex of the current part; with vertex counts 100
					// and 50, t reaching 100 moves to part 1 starting at 100.
					if(t >= nVertices[nIndexPart]+nVerteIndex)
					{
                        nVerteIndex += nVertices[nIndexPart];
                        nIndexPart++;
                        if(nIndexPart >= nRenderCount)break;
					}
                    int nRect = nTexIndex[nIndexPart];
                    if (nRect < 0 || nRect >= nRectCount)
                    {
                        continue;
                    }
					// The part's UV is squeezed into its atlas rect, so UV (0.5, 0.5) in a rect
					// spanning x 0.5 to 1 and y 0 to 0.5 becomes (0.75, 0.25).
					uvs[t].x = Mathf.Lerp(rcs[nRect].xMin,rcs[nRect].xMax, uv[t].x);
                    uvs[t].y = Mathf.Lerp(rcs[nRect].yMin,rcs[nRect].yMax, uv[t].y);
				}
			}
			if(null == mat)
			{
                mat = new Material(Shader.Find(GameCommonInfo.NO_AMBIENT_SHADER_NAME));
			}
            mCombinInfo.quality = smQuality;
            mCombinInfo.mesh = skinnedMeshRenderer.sharedMesh;
			mCombinInfo.mat = mat;
			mCombinInfo.lCombines = lCombines.ToArray();
			mCombinInfo.lBones = lBones.ToArray();
			mat.mainTexture = mainTexture;
			skinnedMeshRenderer.sharedMesh.uv = uvs;
			skinnedMeshRenderer.sharedMaterial =  mat;
			skinnedMeshRenderer.bones = mCombinInfo.lBones;
			skinnedMeshRenderer.rootBone = go.transform;
			go.renderer.enabled= true;
			mCombinInfo.mainRender = skinnedMeshRenderer;
            // The merged result is cached under skey so later calls with the same key return it
            // directly.
            m_dicActionSkinMesh.Add(skey, mCombinInfo);
			return mCombinInfo;
		}
		public void Release()
		{
			// Cached merge results are forgotten without being destroyed, while the stored avatar
			// objects are destroyed.
			m_dicActionSkinMesh.Clear();
			foreach(GameObject go in m_dicAvatarObj.Values)
			{
				GameObject.Destroy(go);
			}
			m_dicAvatarObj.Clear();
		}
		public void gcSkinMeshes()
		{
			if(null == m_dicActionSkinMesh)return;
			fCurTime = Time.time;
			List<string> toRemove = new List<string>();
			foreach(KeyValuePair<string ,CombinInfo> kvp in m_dicActionSkinMesh)
			{
				// An entry is dropped only when it has a mesh, no users, and its timestamp is more
				// than 12 seconds older than Time.time; removal happens after the loop because the
				// dictionary cannot change while it is being enumerated.
				if(null != kvp.Value.mesh && kvp.Value.userCount == 0 && fCurTime - kvp.Value.m_fTime >12)
				{
					toRemove.Add(kvp.Key);
				}
			}
            foreach (string key in toRemove)
            {
                m_dicActionSkinMesh.Remove(key);
            }
		}
	}
}
