/*
 * A bare UI container that holds a list of pet item wrappers and, when it is disposed, disposes
 * them with an extra true flag.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	public class NPetItemContainerTemplete : UIWrapper
	{
		//------------------------------
		//Inspect参数          begin
		//------------------------------
		public List<NewPetItemWrapper> m_bagList;
		
		//------------------------------
		//Inspect参数          end
		//------------------------------
		protected override void onInitWrapper()
		{
		}
		
		protected override void onDispose(bool destroy)
		{
			base.onDispose(destroy);
			UIWrapperHelper.instance.dispose(m_bagList, false, destroy, true);
		}
	}
}
