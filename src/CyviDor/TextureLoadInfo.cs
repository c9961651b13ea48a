/*
 * Holds the state of one texture request: paths, checksum, status flags, the loaded Texture and
 * the callbacks waiting for it. Callers register callbacks with addCallback, and callAll passes
 * the current texture to each in registration order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;

namespace CyviDor
{
	public class TextureLoadInfo
	{
		 public string filePath = string.Empty;
		 public string fileLocalPath = string.Empty;
		 public string md5      = string.Empty;
		 public int  type       = 0;
		 public bool waiting    = false;
		 public bool update     = false;
		 public bool loading    = false;
		 public Texture texture;
		 public List<UIStatic.UIDelegate<Texture>> callbacks = null;

		 public void addCallback(UIStatic.UIDelegate<Texture> cal)
		 {
		 	if(callbacks == null)
		 		callbacks = new List<UIStatic.UIDelegate<Texture>>();
		 	
		 	// Delegates with the same target and method compare equal, so registering the same
		 	// callback twice still calls it once.
		 	if(!callbacks.Contains(cal))
		 		callbacks.Add(cal);
		 }
		 
		 public bool hasCallbak()
		 {
		 	return callbacks != null && callbacks.Count > 0;
		 }

		 public void callAll()
		 {
		 	// The list is not cleared here, so a later callAll invokes the same callbacks again.
		 	if( callbacks == null)
		 		return;
		 	
		 	// The count is read once, so callbacks added during the loop are not called in this
		 	// pass.
		 	int count = callbacks.Count;
		 	for( int i = 0; i < count; i++ )
		 		callbacks[i]( texture );
		 }
	}

}
