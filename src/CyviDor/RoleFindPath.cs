/*
 * Moves this object back and forth along the inspector-assigned path points with iTween, and draws
 * that path as editor gizmos.
 */
using UnityEngine;
using System.Collections;

namespace CyviDor
{
	public class RoleFindPath:MonoBehaviour
	{
		public Transform[] paths;
		
		void Start ()
		{
			Hashtable args = new Hashtable();
			args.Add("path",paths);
			args.Add("easeType",iTween.EaseType.easeInSine);
			args.Add("speed",10.0f);
			args.Add("movetopath",true);
			args.Add("delay",0.1f);
			// Ping-pong reverses direction at each end of the path instead of jumping back to the
			// start.
			args.Add("loopType","pingPong");
			args.Add("orienttopath",true);
			
			iTween.MoveTo(this.gameObject,args);
		}
		
		void OnDrawGizmos ()
		{
			iTween.DrawLine(paths,Color.yellow);
			iTween.DrawPath(paths,Color.red);
		}
		
		void Update ()
		{
		}
	}
}
