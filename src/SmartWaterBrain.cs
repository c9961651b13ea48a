/*
 * Drives a water surface by picking a surface material, an underwater material and a mesh by index
 * from Resources paths, then pushing inspector values into the chosen material's shader properties
 * every frame. Start resolves the camera and light, then InitShaders runs PrivateInit, which
 * chooses materials by the static statusunderwater flag and materialindependant, using lazily
 * filled getter caches. LateUpdate clamps watertype, advances texture frames and scroll offsets,
 * reruns PrivateInit, writes shared and per-type properties, then assigns material and mesh to the
 * renderer and MeshFilter. Static fields publish the camera, main color and caustics frame to
 * other code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// ExecuteInEditMode makes LateUpdate run in the editor as well, which is why the end of LateUpdate
/// treats play mode and edit mode differently when assigning the material and mesh.
/// </summary>
[Serializable]
[ExecuteInEditMode]
public class SmartWaterBrain : MonoBehaviour
{
	/// <summary>
	/// Index into pathmaterial and pathsu, and the case chosen in LateUpdate's switch. LateUpdate
	/// clamps it each frame to 0..14 (maxnbrshaders - 1): 20 becomes 14, -3 becomes 0. In Start,
	/// autosetup on Android forces it to 0.
	/// </summary>
	public int watertype = 1;

	/// <summary>
	/// Static, so one value is shared by every instance; it is read here, not written. When true,
	/// PrivateInit selects the underwater material and LateUpdate sends a small underwater subset
	/// instead of the per-type switch.
	/// </summary>
	[NonSerialized]
	public static bool statusunderwater;

	public GameObject mainTerrain;

	/// <summary>
	/// Bound to the material's _DepthMap every frame, both in the shared block and in the
	/// underwater branch.
	/// </summary>
	public Texture2D currentdepthmap;

	public int colorspace;

	public int antialias;

	/// <summary>
	/// Taken from whichever material PrivateInit picked and copied into currentshadernonstatic each
	/// LateUpdate.
	/// </summary>
	private Shader currentshader;

	private Shader currentshadernonstatic;

	private Material currentmaterial;

	private Mesh currentmesh;

	private Material currentundermaterial;

	/// <summary>
	/// The three stored arrays are lazy caches, created with one slot more than their path array
	/// the first time a getter accepts an index, and filled one entry per requested index.
	/// </summary>
	private Material[] storedmaterialwater;

	private Mesh[] storedmeshes;

	private Material[] storedmaterialunder;

	/// <summary>
	/// Serialized so it persists with the scene. In materialindependant mode it is the surface
	/// material in use; the first LateUpdate (calledfirsttime 0) overwrites it with
	/// currentmaterial.
	/// </summary>
	[SerializeField]
	private Material excurrentmaterial;

	/// <summary>
	/// Read only in Start: on Android it sets watertype to 0.
	/// </summary>
	public bool autosetup;

	public int depthmapmaxy;

	public float shininess;

	public float depthadjust;

	public float flow;

	public float groundprecision;

	/// <summary>
	/// Truncated to int and used as the mesh index; 2.7 selects pathmeshes[2], the 32x32 plane.
	/// </summary>
	public float complex;

	public float distance;

	public float mix1;

	public float mix2;

	public float mix3;

	public float mix4;

	public bool fixedypos;

	public int foamonoff;

	public int wavesonoff;

	public float wavesamplitude;

	public float wavesintensity;

	public float wavesfrequency;

	public float wavesstepness;

	public float wavesspeed;

	public int debugonoff;

	/// <summary>
	/// When true, the MeshFilter is left alone, the underwater getter returns null, and materials
	/// are loaded straight from the path arrays or kept from excurrentmaterial rather than taken
	/// from the caches.
	/// </summary>
	public bool materialindependant;

	public int depthmapreso = 1024;

	public float adjustborders = 1f;

	public int delayx = 10;

	public int delayxtemp;

	public float gamma = 2.2f;

	public Texture2D SmartWaterImage;

	public Texture2D DepthMap;

	public Texture[] caustics;

	public Texture[] mainwater;

	/// <summary>
	/// Rate of the caustics animation in frames per second; the main texture cross-fade runs at one
	/// twentieth of it and the bend oscillation also scales with it.
	/// </summary>
	public int framesPerSecond = 10;

	public Camera mycam;

	/// <summary>
	/// Refreshed from mycam at the start of each LateUpdate.
	/// </summary>
	[NonSerialized]
	public static Camera mycamstatic;

	public Light mysun;

	public Camera cam;

	public Light sun;

	/// <summary>
	/// Set from the object's local y in Start.
	/// </summary>
	[NonSerialized]
	public static float myposy;

	public float groundpower;

	public float waterthickness = 1f;

	/// <summary>
	/// Per-frame scroll steps; divided by 10000 and accumulated into movexi and moveyi, which feed
	/// _MovX, _MovY and the bend values.
	/// </summary>
	public float movex;

	public float movey;

	public float depthfactor;

	[NonSerialized]
	public static float stepjump = 10f;

	/// <summary>
	/// Accumulated scroll offsets; they keep growing while movex or movey is nonzero.
	/// </summary>
	private float movexi;

	private float moveyi;

	public Texture2D fresnelTexture;

	public Texture2D foamTexture;

	public Texture2D reflectionTexture;

	[NonSerialized]
	public static RenderTexture reflectionTexturePRO;

	public Texture2D bumpTexture;

	public Texture2D maintexTexture;

	public Texture2D maintexTexture1;

	/// <summary>
	/// Rewritten each LateUpdate with the current frame from caustics.
	/// </summary>
	[NonSerialized]
	public static Texture2D causticsTexture;

	public Color causticsColor;

	public Color specularColor;

	public Color mainColor;

	/// <summary>
	/// Copy of mainColor published each LateUpdate.
	/// </summary>
	[NonSerialized]
	public static Color staticmainColor;

	public Color underColor;

	public float transparency;

	public Color sunColor;

	public float refractionpower;

	public float specular;

	public float sunpower;

	public float sunhalo;

	public float sunspread;

	public float causticpower;

	public float reflectionpower = 0.5f;

	public float causticsize = 0.5f;

	public float foamsize = 0.5f;

	public float reflectionsize = 0.5f;

	/// <summary>
	/// A zero value is replaced by 1000 in LateUpdate before it reaches _TextureSize.
	/// </summary>
	public float texturesize = 1f;

	public float disturbance = 1f;

	public float strenght;

	public float foamstrenght;

	public float turbulance;

	public float coastalfade;

	public float borderwave;

	public float depthtransparency;

	public float distancefogadjust = 0.1f;

	private Shader shader;

	private Color savefogcolor;

	private float savefogdensity;

	private float savefogstart;

	private float savefogend;

	private Material saveskybox;

	private bool status = true;

	private float gali = 1f;

	private Vector3 savescale;

	public int index;

	public int index1;

	public float indexf1;

	[NonSerialized]
	public static float posy;

	public int bounce;

	public int sw;

	/// <summary>
	/// Zero until the first LateUpdate, which runs a one-time step and sets it to 1.
	/// </summary>
	public int calledfirsttime;

	private string webtext = "0.0";

	/// <summary>
	/// Upper bound for watertype: LateUpdate keeps it at most maxnbrshaders - 1, that is 14.
	/// </summary>
	private int maxnbrshaders = 15;

	/// <summary>
	/// Every entry is the same path, so each watertype resolves to the same underwater material.
	/// getStoredMaterialUnder accepts indices 0..14, one less than the array length.
	/// </summary>
	private string[] pathsu = new string[16]
	{
		"Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2",
		"Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2", "Materials Private/Under/SmartwaterUnderGL2"
	};

	/// <summary>
	/// Surface material paths indexed by watertype; getStoredMaterialWater accepts indices 0..15 of
	/// these 17 entries.
	/// </summary>
	private string[] pathmaterial = new string[17]
	{
		"Materials Private/Mobile/SmartWaterPlaneMobile01", "Materials Private/Mobile/SmartWaterPlaneMobile02", "Materials Private/Mobile/SmartWaterGL11-1Pass", "Materials Private/Mobile/SmartWaterPlaneMobile03", "Materials Private/Basic/SmartWaterPlaneBasic3g", "Materials Private/Basic/SmartWaterPlaneBasic4g", "Materials Private/Cartoon/SmartWaterCartoon1", "Materials Private/Pro/SmartWaterPlanePro1", "Materials Private/Pro/SmartWaterPlanePro2", "Materials Private/Pro/SmartWaterPlanePro3",
		"Materials Private/Pro/SmartWaterPlanePro4", "Materials Private/Pro/SmartWaterPlanePro5", "Materials Private/Pro/SmartWaterPlanePro6", "Materials Private/Pro/SmartWaterPlanePro7", "Materials Private/Pro/SmartWaterPlanePro8", "Materials Private/Pro/SmartWaterPlanePro8",
		"Materials Private/Pro/SmartWaterPlanePro8"
	};

	/// <summary>
	/// Mesh paths indexed by (int)complex; getStoredMeshes accepts indices 0..7 of these 9 entries.
	/// </summary>
	private string[] pathmeshes = new string[9] { "Meshes/Smartwater_Plane_16x16", "Meshes/Smartwater_Plane_24x24", "Meshes/Smartwater_Plane_32x32", "Meshes/SmartWater_plane_48x48", "Meshes/Smartwater_Plane_64x64", "Meshes/Smartwater_Plane_96x96", "Meshes/Smartwater_Plane_128x128", "Meshes/Smartwater_Plane_128x128", "Meshes/Smartwater_Plane_128x128" };

	public virtual void Awake()
	{
		CheckVersion();
	}

	/// <summary>
	/// Coroutine run once by Unity. It fills in missing camera and light references and records
	/// height and tag, and only after yielding runs InitShaders, so a LateUpdate in between can
	/// still find currentmaterial null.
	/// </summary>
	public virtual IEnumerator Start()
	{
		if ((UnityEngine.Object)mycam == (UnityEngine.Object)null)
		{
			// Falls back to the camera tagged MainCamera when none is assigned.
			mycam = Camera.main;
		}
		if ((UnityEngine.Object)mycam != (UnityEngine.Object)null && (UnityEngine.Object)mysun == (UnityEngine.Object)null)
		{
			// The light is only taken from a Light on the camera; it stays null if the camera has
			// none, and LateUpdate then skips every sun-based property.
			mysun = mycam.light;
		}
		cam = mycam;
		sun = mysun;
		myposy = base.transform.localPosition.y;
		// Unity throws if this tag is not defined in the project's tag list.
		base.gameObject.tag = "SmartWater";
		// The delegate is yielded as a value, which suspends the coroutine until a later frame;
		// CheckVersion already ran in Awake.
		yield return new Action(CheckVersion);
		if (autosetup)
		{
			RuntimePlatform platform = Application.platform;
			if (platform == RuntimePlatform.Android)
			{
				watertype = 0;
			}
		}
		// Runs after the Android override, so the material is chosen for the final watertype.
		InitShaders();
		yield return null;
	}

	public virtual void CheckVersion()
	{
	}

	/// <summary>
	/// Virtual entry point for material selection; here it only delegates to PrivateInit.
	/// </summary>
	public virtual void InitShaders()
	{
		PrivateInit();
	}

	/// <summary>
	/// Returns the cached surface material for index, loading it from Resources on first use.
	/// Indices below 0 or at least pathmaterial.Length - 1 return null before the cache is touched.
	/// A failed load leaves the slot null, so the next call tries Resources.Load again.
	/// </summary>
	public virtual Material getStoredMaterialWater(int index)
	{
		if (index < 0 || index >= Extensions.get_length(pathmaterial) - 1)
		{
			return null;
		}
		// RuntimeServices.EqualityOperator is the Boo runtime's equality check, used here to test
		// the array for null.
		if (RuntimeServices.EqualityOperator(storedmaterialwater, null) || Extensions.get_length(storedmaterialwater) <= 0)
		{
			storedmaterialwater = new Material[Extensions.get_length(pathmaterial) + 1];
		}
		if ((UnityEngine.Object)this.storedmaterialwater[index] == (UnityEngine.Object)null)
		{
			this.storedmaterialwater[index] = (Material)Resources.Load(pathmaterial[index], typeof(Material));
		}
		return this.storedmaterialwater[index];
	}

	/// <summary>
	/// Same lazy cache as getStoredMaterialWater, for meshes: valid indices are 0..7 and an
	/// unloaded slot is retried on every call.
	/// </summary>
	public virtual Mesh getStoredMeshes(int index)
	{
		if (index < 0 || index >= Extensions.get_length(pathmeshes) - 1)
		{
			return null;
		}
		if (RuntimeServices.EqualityOperator(storedmeshes, null) || Extensions.get_length(storedmeshes) <= 0)
		{
			storedmeshes = new Mesh[Extensions.get_length(pathmeshes) + 1];
		}
		if ((UnityEngine.Object)this.storedmeshes[index] == (UnityEngine.Object)null)
		{
			this.storedmeshes[index] = (Mesh)Resources.Load(pathmeshes[index], typeof(Mesh));
		}
		return this.storedmeshes[index];
	}

	/// <summary>
	/// Same pattern for underwater materials, except that materialindependant mode always returns
	/// null, so PrivateInit loads those directly.
	/// </summary>
	public virtual Material getStoredMaterialUnder(int index)
	{
		if (materialindependant)
		{
			return null;
		}
		if (index < 0 || index >= Extensions.get_length(pathsu) - 1)
		{
			return null;
		}
		if (RuntimeServices.EqualityOperator(storedmaterialunder, null) || Extensions.get_length(storedmaterialunder) <= 0)
		{
			storedmaterialunder = new Material[Extensions.get_length(pathsu) + 1];
		}
		if ((UnityEngine.Object)this.storedmaterialunder[index] == (UnityEngine.Object)null)
		{
			this.storedmaterialunder[index] = (Material)Resources.Load(pathsu[index], typeof(Material));
		}
		return this.storedmaterialunder[index];
	}

	/// <summary>
	/// Sets currentmaterial, currentshader and usually currentmesh. Underwater, the underwater
	/// material becomes currentmaterial; on the surface the water material does and the underwater
	/// one is only held in currentundermaterial. Reading .shader on a null material, from an index
	/// the getter rejects or a missing asset, throws NullReferenceException.
	/// </summary>
	public virtual void PrivateInit()
	{
		bool flag = true;
		if (SmartWaterBrain.statusunderwater == flag)
		{
			// In this branch currentundermaterial is loaded when it is unset, because its shader is
			// read straight away.
			if (materialindependant)
			{
				if ((UnityEngine.Object)currentundermaterial == (UnityEngine.Object)null)
				{
					// Loaded directly from pathsu, bypassing the cache, and kept until the field
					// is cleared.
					currentundermaterial = (Material)Resources.Load(pathsu[watertype], typeof(Material));
				}
				currentmaterial = currentundermaterial;
				currentshader = currentmaterial.shader;
			}
			else
			{
				currentmaterial = getStoredMaterialUnder(watertype);
				currentshader = currentmaterial.shader;
				// The mesh is chosen only outside materialindependant mode, matching LateUpdate,
				// which assigns the mesh only then.
				currentmesh = (Mesh)getStoredMeshes((int)complex);
			}
			return;
		}
		if (materialindependant)
		{
			// Loaded once; after that the serialized excurrentmaterial is reused, so a material
			// assigned in the inspector takes precedence over the path table.
			if ((UnityEngine.Object)excurrentmaterial == (UnityEngine.Object)null)
			{
				excurrentmaterial = getStoredMaterialWater(watertype);
			}
			currentmaterial = excurrentmaterial;
			currentshader = currentmaterial.shader;
			return;
		}
		// Default path: all three come from the caches, so calling this every frame costs only
		// array lookups after the first load.
		currentmaterial = getStoredMaterialWater(watertype) as Material;
		currentundermaterial = getStoredMaterialUnder(watertype) as Material;
		currentshader = getStoredMaterialWater(watertype).shader;
		currentmesh = (Mesh)getStoredMeshes((int)complex);
	}

	/// <summary>
	/// Per-frame update, also in the editor. Materials are ensured and watertype clamped before the
	/// PrivateInit call and all property writes, and the material and mesh go to the renderer last,
	/// after every property is set.
	/// </summary>
	public virtual void LateUpdate()
	{
		bool flag = true;
		// Covers frames before Start's coroutine has reached InitShaders, and a material that has
		// been lost.
		if ((UnityEngine.Object)currentmaterial == (UnityEngine.Object)null)
		{
			InitShaders();
			PrivateInit();
		}
		if (watertype >= maxnbrshaders - 1)
		{
			watertype = maxnbrshaders - 1;
		}
		if (watertype < 0)
		{
			watertype = 0;
		}
		mycamstatic = mycam;
		if (texturesize == 0f)
		{
			texturesize = 1000f;
		}
		staticmainColor = mainColor;
		// One-time step: records the first material in excurrentmaterial and, outside
		// materialindependant mode, reads the mesh straight from storedmeshes rather than through
		// the getter, so that array must already exist, as it does once getStoredMeshes has
		// accepted an index.
		if (calledfirsttime == 0)
		{
			excurrentmaterial = currentmaterial;
			calledfirsttime = 1;
			if (!materialindependant)
			{
				currentmesh = (Mesh)storedmeshes[(int)complex];
			}
		}
		currentshadernonstatic = currentshader;
		// Together with the identical pair below, each frame adds movex / 5000 to movexi: movex =
		// 5 gives 0.001 per frame.
		movexi += movex / 10000f;
		moveyi += movey / 10000f;
		// Caustics frame from elapsed time: framesPerSecond 10 at Time.time 2.35 gives 23.5; with
		// 16 frames, 23.5 % 16 = 7.5, truncated to 7. caustics must be non-empty.
		index = (int)(Time.time * (float)framesPerSecond % (float)caustics.Length);
		causticsTexture = caustics[index] as Texture2D;
		// Main texture frame advances at framesPerSecond / 20: at 2.35 s and 10 fps that is 1.175;
		// with 4 textures, 1.175 % 3 leaves index 1. Taking the modulo over Length - 1 keeps
		// index1 + 1 valid below, so mainwater needs at least two entries.
		index1 = (int)(Time.time * (float)framesPerSecond / 20f % (float)(mainwater.Length - 1));
		maintexTexture = mainwater[index1] as Texture2D;
		movexi += movex / 10000f;
		moveyi += movey / 10000f;
		index = (int)(Time.time * (float)framesPerSecond % (float)caustics.Length);
		causticsTexture = caustics[index] as Texture2D;
		index1 = (int)(Time.time * (float)framesPerSecond / 20f % (float)(mainwater.Length - 1));
		maintexTexture = mainwater[index1] as Texture2D;
		// Fractional part of the same counter, 0.175 in that example, sent as _Mix to blend
		// maintexTexture into maintexTexture1, the following frame.
		indexf1 = Time.time * (float)framesPerSecond / 20f % 1f;
		maintexTexture1 = mainwater[index1 + 1] as Texture2D;
		// When set, the static posy accumulates a slow sine each frame and the rotation's z and x
		// components are overwritten with oscillations of amplitude 0.0005, a small rocking
		// motion.
		if (fixedypos)
		{
			posy += Mathf.Sin(Time.time / 4f);
			Quaternion rotation = base.transform.rotation;
			rotation.z = Mathf.Sin(Time.time) * 0.0005f;
			base.transform.rotation = rotation;
			Quaternion rotation2 = base.transform.rotation;
			rotation2.x = Mathf.Cos(Time.time) * 0.0005f;
			base.transform.rotation = rotation2;
		}
		// The getter creates the storedmaterialwater array when it does not exist yet.
		if ((UnityEngine.Object)getStoredMaterialWater(watertype) == (UnityEngine.Object)null)
		{
			InitShaders();
		}
		// Runs every frame after the clamp, so changes to watertype, complex or statusunderwater
		// take effect on the next frame.
		PrivateInit();
		// Type 2 skips this shared block and gets only its own properties in the switch; type 7
		// gets everything except _Mix, _MainTex and _MainTex1, and types 9 and above also receive
		// the reflection texture.
		if (watertype != 2)
		{
			if (watertype != 7)
			{
				currentmaterial.SetFloat("_Mix", indexf1);
				currentmaterial.SetTexture("_MainTex", maintexTexture);
				currentmaterial.SetTexture("_MainTex1", maintexTexture1);
				if (watertype >= 9)
				{
					currentmaterial.SetTexture("_ReflectionTex", reflectionTexture);
				}
			}
			currentmaterial.SetTexture("_Caustics", causticsTexture);
			currentmaterial.SetTexture("_Bump", bumpTexture);
			currentmaterial.SetTexture("_Fresnel", fresnelTexture);
			currentmaterial.SetColor("_WaterColor", mainColor);
			// Sun-based properties are skipped when no light is set, leaving whatever values the
			// material already had.
			if ((UnityEngine.Object)mysun != (UnityEngine.Object)null)
			{
				currentmaterial.SetColor("_CausticsColor", causticsColor * mysun.color);
			}
			if ((UnityEngine.Object)mysun != (UnityEngine.Object)null)
			{
				currentmaterial.SetColor("_SunColor", mysun.color * 5f);
			}
			// Several values are remapped before sending: spread and halo are inverted (1 -
			// sunspread, 2 - sunhalo), reflection size is scaled by 100 and caustic power doubled.
			currentmaterial.SetFloat("_SunSpread", 1f - sunspread);
			currentmaterial.SetFloat("_Transparency", transparency);
			currentmaterial.SetFloat("_Specular", specular);
			currentmaterial.SetFloat("_MovX", movexi);
			currentmaterial.SetFloat("_MovY", moveyi);
			currentmaterial.SetFloat("_SunHalo", 2f - sunhalo);
			currentmaterial.SetFloat("_CausticSize", causticsize);
			currentmaterial.SetFloat("_FoamSize", foamsize);
			currentmaterial.SetFloat("_ReflectionSize", reflectionsize * 100f);
			currentmaterial.SetFloat("_TextureSize", texturesize);
			currentmaterial.SetFloat("_RefractionPower", refractionpower);
			currentmaterial.SetFloat("_ReflectionPower", reflectionpower);
			if ((UnityEngine.Object)mysun != (UnityEngine.Object)null)
			{
				currentmaterial.SetVector("_SunPosition", mysun.transform.position);
			}
			currentmaterial.SetFloat("_SunPower", sunpower);
			currentmaterial.SetFloat("_Shininess", shininess);
			currentmaterial.SetFloat("_CausticPower", causticpower * 2f);
			// Slow oscillation plus scroll offset: with framesPerSecond 10 the angle grows by
			// 0.005 per second, a period of about 1257 seconds.
			currentmaterial.SetFloat("_BendA", Mathf.Cos((float)framesPerSecond * Time.time / 1000f * 0.5f) - 0.5f + movexi);
			currentmaterial.SetFloat("_BendB", Mathf.Sin((float)framesPerSecond * Time.time / 1000f * 0.5f) + 0.5f + moveyi);
			currentmaterial.SetTexture("_Foam", foamTexture);
			currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
			// Inverted around 10, so depthfactor 3 sends 7; coastal fade below is divided by 5 and
			// the under color multiplied by 4.
			currentmaterial.SetFloat("_DepthFactor", 10f - depthfactor);
			currentmaterial.SetFloat("_DistanceFogAdjust", distancefogadjust);
			currentmaterial.SetColor("_UnderColor", underColor * 4f);
			currentmaterial.SetFloat("_Disturbance", disturbance / 10000231f);
			currentmaterial.SetFloat("_Turbulance", turbulance);
			if ((UnityEngine.Object)mycam != (UnityEngine.Object)null)
			{
				currentmaterial.SetVector("_CameraPosition", mycam.transform.position);
			}
			currentmaterial.SetFloat("_CoastalFade", coastalfade / 5f);
			if ((UnityEngine.Object)mysun != (UnityEngine.Object)null)
			{
				currentmaterial.SetFloat("_SunLight", mysun.intensity);
			}
			currentmaterial.SetFloat("_FoamOnOff", foamonoff);
			currentmaterial.SetFloat("_Flow", flow);
			currentmaterial.SetFloat("_Precision", groundprecision);
			currentmaterial.SetTexture("_DepthMap", currentdepthmap);
		}
		// Underwater, the per-type switch is skipped; this resends _SunSpread un-inverted,
		// replacing the 1 - sunspread written above.
		if (SmartWaterBrain.statusunderwater == flag)
		{
			currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
			currentmaterial.SetFloat("_SunSpread", sunspread);
			currentmaterial.SetTexture("_DepthMap", currentdepthmap);
		}
		else
		{
			// Each case runs after the shared block, so a property set again here replaces the
			// shared value for that type; type 1 halves refraction (0.8 becomes 0.4) and cuts
			// reflection to a tenth (0.5 becomes 0.05).
			switch (watertype)
			{
			case 0:
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", sunspread);
				break;
			case 1:
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", sunspread);
				currentmaterial.SetFloat("_RefractionPower", refractionpower * 0.5f);
				currentmaterial.SetFloat("_ReflectionPower", reflectionpower * 0.1f);
				currentmaterial.SetFloat("_CoastalFade", coastalfade);
				currentmaterial.SetFloat("_Turbulance", turbulance * 0.1f);
				break;
			// Type 2 uses a different property set (_Color, _Emission, _SpecColor, _BumpTex) and
			// tiles both textures by 500 - causticsize * 50, so the default 0.5 gives 475 on each
			// axis.
			case 2:
				currentmaterial.SetTexture("_MainTex", maintexTexture);
				currentmaterial.SetTexture("_BumpTex", causticsTexture);
				currentmaterial.SetFloat("_Blend", 1f - causticpower);
				if ((UnityEngine.Object)mysun != (UnityEngine.Object)null)
				{
					currentmaterial.SetColor("_Color", mainColor * mysun.color);
				}
				if ((UnityEngine.Object)mysun != (UnityEngine.Object)null)
				{
					currentmaterial.SetColor("_Emission", causticsColor * mysun.color);
				}
				currentmaterial.SetColor("_SpecColor", specularColor);
				currentmaterial.SetTextureScale("_MainTex", new Vector2(500f - causticsize * 50f, 500f - causticsize * 50f));
				currentmaterial.SetTextureScale("_BumpTex", new Vector2(500f - causticsize * 50f, 500f - causticsize * 50f));
				break;
			case 3:
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", sunspread);
				currentmaterial.SetFloat("_RefractionPower", refractionpower * 0.5f);
				currentmaterial.SetFloat("_ReflectionPower", reflectionpower * 0.1f);
				currentmaterial.SetFloat("_CoastalFade", coastalfade);
				currentmaterial.SetFloat("_Turbulance", turbulance * 0.1f);
				// Mix weights are scaled by 0.2, 0.2, 0.3 and 0.2 here and in every case that
				// sends them.
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				// Scroll offsets are reduced to a fifth, replacing the full values from the shared
				// block.
				currentmaterial.SetFloat("_MovX", movexi * 0.2f);
				currentmaterial.SetFloat("_MovY", moveyi * 0.2f);
				currentmaterial.SetFloat("_WavesOnOff", wavesonoff);
				currentmaterial.SetFloat("_WavesAmplitude", wavesamplitude * 10f);
				currentmaterial.SetFloat("_WavesFrequency", wavesfrequency * 0.05f);
				currentmaterial.SetFloat("_WavesStepness", wavesstepness);
				// Wave speed is multiplied by 5 here but by 0.2 for type 5 and the types from 12
				// up.
				currentmaterial.SetFloat("_WavesSpeed", wavesspeed * 5f);
				currentmaterial.SetFloat("_GerstnerIntensity", wavesintensity);
				break;
			case 4:
				currentmaterial.SetFloat("_SunPower", sunpower);
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", 1f - sunspread);
				currentmaterial.SetFloat("_Gamma", gamma);
				currentmaterial.SetFloat("_GroundPower", groundpower);
				currentmaterial.SetFloat("_Strenght", strenght);
				// A distance of 0 sends positive infinity.
				currentmaterial.SetFloat("_Distance", 1f / distance);
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				break;
			case 5:
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				currentmaterial.SetFloat("_MovX", movexi * 0.2f);
				currentmaterial.SetFloat("_MovY", moveyi * 0.2f);
				currentmaterial.SetFloat("_Gamma", gamma);
				currentmaterial.SetFloat("_WavesOnOff", wavesonoff);
				currentmaterial.SetFloat("_WavesAmplitude", wavesamplitude * 10f);
				currentmaterial.SetFloat("_WavesFrequency", wavesfrequency * 0.05f);
				currentmaterial.SetFloat("_WavesStepness", wavesstepness);
				currentmaterial.SetFloat("_WavesSpeed", wavesspeed * 0.2f);
				currentmaterial.SetFloat("_GerstnerIntensity", wavesintensity);
				currentmaterial.SetFloat("_BorderWave", borderwave);
				currentmaterial.SetFloat("_Distance", 1f / distance);
				break;
			case 6:
				currentmaterial.SetFloat("_SunPower", sunpower);
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", sunspread);
				currentmaterial.SetFloat("_Gamma", gamma);
				break;
			case 7:
				currentmaterial.SetFloat("_SunPower", sunpower);
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", 1f - sunspread);
				currentmaterial.SetFloat("_Gamma", gamma);
				currentmaterial.SetFloat("_GroundPower", groundpower);
				currentmaterial.SetFloat("_Strenght", strenght);
				currentmaterial.SetFloat("_Distance", 1f / distance);
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				break;
			case 8:
				currentmaterial.SetFloat("_SunPower", sunpower);
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", 1f - sunspread);
				currentmaterial.SetFloat("_Gamma", gamma);
				currentmaterial.SetFloat("_GroundPower", groundpower);
				currentmaterial.SetFloat("_Strenght", strenght);
				currentmaterial.SetFloat("_Distance", 1f / distance);
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				break;
			case 9:
				currentmaterial.SetFloat("_SunPower", sunpower);
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", 1f - sunspread);
				currentmaterial.SetFloat("_Gamma", gamma);
				currentmaterial.SetFloat("_GroundPower", groundpower);
				currentmaterial.SetFloat("_Strenght", strenght);
				currentmaterial.SetFloat("_Distance", 1f / distance);
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				break;
			case 10:
				currentmaterial.SetFloat("_SunPower", sunpower);
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", 1f - sunspread);
				currentmaterial.SetFloat("_Gamma", gamma);
				currentmaterial.SetFloat("_GroundPower", groundpower);
				currentmaterial.SetFloat("_Strenght", strenght);
				currentmaterial.SetFloat("_Distance", 1f / distance);
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				break;
			case 11:
				currentmaterial.SetFloat("_SunPower", sunpower);
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", 1f - sunspread);
				currentmaterial.SetFloat("_Gamma", gamma);
				currentmaterial.SetFloat("_GroundPower", groundpower);
				currentmaterial.SetFloat("_Strenght", strenght);
				currentmaterial.SetFloat("_Distance", 1f / distance);
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				break;
			case 12:
				currentmaterial.SetFloat("_SunPower", sunpower);
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", 1f - sunspread);
				currentmaterial.SetFloat("_Gamma", gamma);
				currentmaterial.SetFloat("_GroundPower", groundpower);
				currentmaterial.SetFloat("_Strenght", strenght);
				currentmaterial.SetFloat("_Flow", flow);
				currentmaterial.SetFloat("_Distance", 1f / distance);
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				currentmaterial.SetFloat("_MovX", movexi * 0.2f);
				currentmaterial.SetFloat("_MovY", moveyi * 0.2f);
				currentmaterial.SetFloat("_WavesOnOff", wavesonoff);
				// For the types from 12 up, amplitude is sent unscaled, frequency times 0.01 and
				// steepness times 0.1, unlike types 3 and 5 (amplitude times 10, frequency times
				// 0.05).
				currentmaterial.SetFloat("_WavesAmplitude", wavesamplitude);
				currentmaterial.SetFloat("_WavesFrequency", wavesfrequency * 0.01f);
				currentmaterial.SetFloat("_WavesStepness", wavesstepness * 0.1f);
				currentmaterial.SetFloat("_WavesSpeed", wavesspeed * 0.2f);
				currentmaterial.SetFloat("_GerstnerIntensity", wavesintensity);
				currentmaterial.SetFloat("_BorderWave", borderwave);
				break;
			case 13:
				currentmaterial.SetFloat("_SunPower", sunpower);
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", 1f - sunspread);
				currentmaterial.SetFloat("_Gamma", gamma);
				currentmaterial.SetFloat("_GroundPower", groundpower);
				currentmaterial.SetFloat("_Strenght", strenght);
				currentmaterial.SetFloat("_Flow", flow);
				currentmaterial.SetFloat("_Distance", 1f / distance);
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				currentmaterial.SetFloat("_MovX", movexi * 0.2f);
				currentmaterial.SetFloat("_MovY", moveyi * 0.2f);
				currentmaterial.SetFloat("_WavesOnOff", wavesonoff);
				currentmaterial.SetFloat("_WavesAmplitude", wavesamplitude);
				currentmaterial.SetFloat("_WavesFrequency", wavesfrequency * 0.01f);
				currentmaterial.SetFloat("_WavesStepness", wavesstepness * 0.1f);
				currentmaterial.SetFloat("_WavesSpeed", wavesspeed * 0.2f);
				currentmaterial.SetFloat("_GerstnerIntensity", wavesintensity);
				currentmaterial.SetFloat("_BorderWave", borderwave);
				break;
			case 14:
				currentmaterial.SetFloat("_SunPower", sunpower);
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", 1f - sunspread);
				currentmaterial.SetFloat("_Gamma", gamma);
				currentmaterial.SetFloat("_GroundPower", groundpower);
				currentmaterial.SetFloat("_Strenght", strenght);
				currentmaterial.SetFloat("_Flow", flow);
				currentmaterial.SetFloat("_Distance", 1f / distance);
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				currentmaterial.SetFloat("_MovX", movexi * 0.2f);
				currentmaterial.SetFloat("_MovY", moveyi * 0.2f);
				currentmaterial.SetFloat("_WavesOnOff", wavesonoff);
				currentmaterial.SetFloat("_WavesAmplitude", wavesamplitude);
				currentmaterial.SetFloat("_WavesFrequency", wavesfrequency * 0.01f);
				currentmaterial.SetFloat("_WavesStepness", wavesstepness * 0.1f);
				currentmaterial.SetFloat("_WavesSpeed", wavesspeed * 0.2f);
				currentmaterial.SetFloat("_GerstnerIntensity", wavesintensity);
				currentmaterial.SetFloat("_BorderWave", borderwave);
				break;
			case 15:
				currentmaterial.SetFloat("_SunPower", sunpower);
				currentmaterial.SetFloat("_FoamStrenght", foamstrenght);
				currentmaterial.SetFloat("_SunSpread", 1f - sunspread);
				currentmaterial.SetFloat("_Gamma", gamma);
				currentmaterial.SetFloat("_GroundPower", groundpower);
				currentmaterial.SetFloat("_Strenght", strenght);
				currentmaterial.SetFloat("_Flow", flow);
				currentmaterial.SetFloat("_Distance", 1f / distance);
				currentmaterial.SetFloat("_Mix1", mix1 * 0.2f);
				currentmaterial.SetFloat("_Mix2", mix2 * 0.2f);
				currentmaterial.SetFloat("_Mix3", mix3 * 0.3f);
				currentmaterial.SetFloat("_Mix4", mix4 * 0.2f);
				currentmaterial.SetFloat("_MovX", movexi * 0.2f);
				currentmaterial.SetFloat("_MovY", moveyi * 0.2f);
				currentmaterial.SetFloat("_WavesOnOff", wavesonoff);
				currentmaterial.SetFloat("_WavesAmplitude", wavesamplitude);
				currentmaterial.SetFloat("_WavesFrequency", wavesfrequency * 0.01f);
				currentmaterial.SetFloat("_WavesStepness", wavesstepness * 0.1f);
				currentmaterial.SetFloat("_WavesSpeed", wavesspeed * 0.2f);
				currentmaterial.SetFloat("_GerstnerIntensity", wavesintensity);
				currentmaterial.SetFloat("_BorderWave", borderwave);
				break;
			}
		}
		// In play mode the renderer's material and the filter's mesh are assigned; in the editor
		// the shared versions are used. Outside materialindependant mode the object needs a
		// MeshFilter, since GetComponent's result is cast and used directly.
		if (Application.isPlaying)
		{
			base.renderer.material = currentmaterial;
			if (!materialindependant)
			{
				((MeshFilter)base.transform.GetComponent(typeof(MeshFilter))).mesh = currentmesh;
			}
		}
		else
		{
			base.renderer.sharedMaterial = currentmaterial;
			if (!materialindependant)
			{
				((MeshFilter)base.transform.GetComponent(typeof(MeshFilter))).sharedMesh = currentmesh;
			}
		}
	}

	public virtual void OnDestroy()
	{
	}

	/// <summary>
	/// Returns the DepthMap field as it stands; the arguments do not influence the result in this
	/// body.
	/// </summary>
	public virtual Texture2D GenerateDepthMap(string path, string layer, int sizemap, float move)
	{
		return DepthMap;
	}

	public virtual void OnGUI()
	{
	}

	/// <summary>
	/// The new color reaches _WaterColor and staticmainColor on the next LateUpdate.
	/// </summary>
	public virtual void onSetMainColor_CS(Color vCol)
	{
		mainColor = vCol;
	}

	public virtual void Main()
	{
	}
}
