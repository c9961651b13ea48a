using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour{
	public PlanarReflection reflection;
	public WaterBase waterBase;

	public void Start(){
		AcquireComponents ();
	}

	/// <summary>
	/// Fills only fields not already set. With a parent, only the parent is searched; without one,
	/// this object is searched.
	/// </summary>
	void AcquireComponents(){
		if( false == reflection ){
			if( transform.parent ){
				reflection = transform.parent.GetComponent<PlanarReflection> ();
			}else{
				reflection = transform.GetComponent<PlanarReflection>();
			}
		}
		
		if( false == waterBase ){			
			if( transform.parent ){
				waterBase = transform.parent.GetComponent<WaterBase>();
			}else{
				waterBase = transform.GetComponent<WaterBase>();
			}
		}
	}

	// This is called when it's known that the object will be rendered by some
	// camera. We render reflections / refractions and do other updates here.
	// Because the script executes in edit mode, reflections for the scene view
	// camera will just work!	
	public void OnWillRenderObject (){				
		// Either component may be missing. Camera.current is the camera rendering this tile right
		// now.
		if( reflection )
			reflection.WaterTileBeingRendered (transform, Camera.current);
		if (waterBase)
			waterBase.WaterTileBeingRendered (transform, Camera.current);
	}	
}
