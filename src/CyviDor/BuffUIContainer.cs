/*
 * Groups buff wrappers; reset hides every child the group currently holds without removing any.
 */
using UnityEngine;
using System.Collections.Generic;


namespace CyviDor{
	
	public class BuffUIContainer : UIWrapperGroup<BuffUIWrapper>
	{
		public BuffUIContainer()
		{

		}
		
		
		
		public void reset()
		{
			List<BuffUIWrapper> children = getChildren();
			int length = children.Count;
			for(int i = 0; i < length; i++)
			{
				children[i].hide();
			}
		}
		
	}
}
