/*
 * Caches one Material per texture and shader pair and tracks which callers hold each one.
 * requestMaterialData looks up an entry or, when createIfNone is set, builds it. Each entry goes
 * into both the nested texture-to-shader dictionary and the flat list, and the caller is recorded
 * in the entry's users. recycleMaterialData only removes the caller. Memory is released later,
 * when clearMaterials walks the list and destroys every entry that has no user left. The shared
 * instance is created lazily on first access.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshUIMaterialCenter
{
    private static MeshUIMaterialCenter m_instance;
	/// <summary>
	/// Ids are assigned with a prefix increment, so the first material gets id 1 and is named
	/// MeshDMat_1.
	/// </summary>
	private int m_materialIdCounter = 0;
    private Dictionary<Texture, Dictionary<string, MeshUIMaterialData>> m_materialMap = new Dictionary<Texture, Dictionary<string, MeshUIMaterialData>>();
	private List<MeshUIMaterialData> m_materialList = new List<MeshUIMaterialData>();

    // Constructor

    public MeshUIMaterialCenter()
    {
    }

    // Public Interface

    public static MeshUIMaterialCenter instance
    {
        get
        {
            // The constructor is public, so further instances can exist beside this shared one,
            // each with its own cache.
            if (m_instance == null)
            {
                m_instance = new MeshUIMaterialCenter();
            }

            return m_instance;
        }
    }

    public MeshUIMaterialData requestMaterialData(Texture texture, Texture alphaTexture, UIAtlas.TextureType textureType, string shader, bool createIfNone, object user)
    {
        if (texture == null)
        {
            return null;
        }

		MeshUIMaterialData matData = null;
		// On the lookup-only path a missing pair returns null, and no user is recorded.
		if (!createIfNone)
		{
			if (!m_materialMap.ContainsKey(texture))
			{
				return null;
			}
			if (!m_materialMap[texture].ContainsKey(shader))
			{
				return null;
			}
			matData = m_materialMap[texture][shader];
		}
		else
		{
			if (!m_materialMap.ContainsKey(texture))
			{
				m_materialMap.Add(texture, new Dictionary<string, MeshUIMaterialData>());
			}
			// The key is only texture and shader. The alpha texture and texture type come from the
			// first request, and later requests with other values get that existing material
			// unchanged.
			if (!m_materialMap[texture].ContainsKey(shader))
			{
				matData = new MeshUIMaterialData();
				matData.id = ++m_materialIdCounter;
				matData.texture = texture;
                matData.alphaTexture = alphaTexture;
                matData.textureType = textureType;
				matData.shader = shader;
				// Material
				matData.material = new Material(Shader.Find(shader));
                matData.material.name = string.Format(@"MeshDMat_{0}", matData.id);
				// 3000 is Unity's Transparent render queue.
				matData.material.renderQueue = 3000;
				// DontSave means Unity will not unload this material by itself, so clearMaterials
				// must destroy it explicitly.
				matData.material.hideFlags = HideFlags.DontSave | HideFlags.NotEditable;
				matData.material.mainTexture = texture;
                // The HasProperty checks let shaders without these properties share the same
                // creation path.
                if (matData.material.HasProperty("_AlphaTex"))
                {
                    matData.material.SetTexture("_AlphaTex", alphaTexture);
                }
                if (matData.material.HasProperty("_TexType"))
                {
                    matData.material.SetInt("_TexType", (int)textureType);
                }

				m_materialMap[texture].Add(shader, matData);
				m_materialList.Add(matData);
			}
			else
			{
				matData = m_materialMap[texture][shader];
			}
		}

		if (matData != null)
		{
			// Found and newly created entries both count the caller, so every successful request
			// needs a matching recycleMaterialData call.
			matData.users.addUser(user);
		}

        return matData;
    }

	public void recycleMaterialData(MeshUIMaterialData matData, object user)
	{
		if (matData == null)
		{
			return;
		}
		// Removing the last user does not destroy anything. The entry stays cached and can be
		// handed out again until clearMaterials runs.
		matData.users.removeUser(user);
	}

    public void clearMaterials()
    {
		if (m_materialList.Count > 0)
		{
			MeshUIMaterialData matData = null;
			int lastIndex = m_materialList.Count;
			// The loop walks backward so that RemoveAt does not shift entries that have not been
			// visited yet.
			for (int i = lastIndex - 1; i >= 0; --i)
			{
				matData = m_materialList[i];
				if (matData.users.hasUser())
                {
					continue;
                }

				m_materialList.RemoveAt(i);
				if (m_materialMap.ContainsKey(matData.texture) && m_materialMap[matData.texture].ContainsKey(matData.shader))
				{
					m_materialMap[matData.texture].Remove(matData.shader);
					// An inner dictionary left empty is dropped so that the texture no longer
					// stays referenced as a key.
					if (m_materialMap[matData.texture].Count <= 0)
					{
						m_materialMap.Remove(matData.texture);
					}
				}

				UIWrapperHelper.instance.destroy(matData.material, true, true);
				// The fields are nulled so that anyone still holding this data object sees no
				// material or texture.
				matData.material = null;
				matData.texture = null;
				matData.shader = null;
				matData.users.clearUsers();
			}
		}
    }
}

public class MeshUIMaterialData
{
	public int id;
    public string shader = string.Empty;
    public Texture texture;
    public Texture alphaTexture;
    public UIAtlas.TextureType textureType;
    public Material material;
	/// <summary>
	/// An entry survives clearMaterials while this holds any user.
	/// </summary>
	public UserManager<object> users = new UserManager<object>();
}
