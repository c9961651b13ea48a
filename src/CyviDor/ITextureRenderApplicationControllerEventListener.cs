/*
 * Callback with the finished RenderTexture and a list of GameObjects.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public interface ITextureRenderApplicationControllerEventListener
	{
		void onTextureRenderComplete(RenderTexture texture, List<GameObject> go);
	}
}
