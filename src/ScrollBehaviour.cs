/*
 * Each frame, moves a named texture's offset on one material of the renderer by uvAnimationRate
 * per second. The offset keeps moving while the renderer is disabled.
 */
using UnityEngine;

public class ScrollBehaviour : MonoBehaviour 
{
	private Vector2		uvOffset	=	Vector2.zero;
	public Vector2		uvAnimationRate	=	new Vector2(1.0f,0.0f);
	public string		textureName	=	"_MainTex";
	public int			materialIndex;
	
	
	// Update is called once per frame
	void LateUpdate ()
	{
		uvOffset	+=	uvAnimationRate*Time.deltaTime;
		if ( renderer.enabled )
		{
			renderer.materials[materialIndex].SetTextureOffset(textureName,uvOffset);
		}
	}
}
