/*
 * One link in a chain of path requests, holding a path id, a notification with its body, and the
 * next link to run after this one.
 */
using UnityEngine;

namespace CyviDor {
	public class PathVO {
		
		public int pathID = 0;
		public int backupPathID = 0;
		public string notification = string.Empty;
		public object body = null;
		public bool transport = false;	//是否额外处理传送
		public bool ignoreInsert = false;	//是否保证执行
		public PathVO nextPathVO = null;	//如果当前状态需要做些什么，做完以后下个做什么
		
		/// <summary>
		/// Copies the request fields but resets backupPathID to 0 and leaves nextPathVO untouched,
		/// so the copy starts with no backup and no follow-on; copyTo works the same way in the
		/// other direction.
		/// </summary>
		public void copyFrom(PathVO vo) {
			pathID = vo.pathID;
			body = vo.body;
			notification = vo.notification;
			transport = vo.transport;
			ignoreInsert = vo.ignoreInsert;
			backupPathID = 0;
		}
		
		public void copyTo(PathVO vo) {
			vo.pathID = pathID;
			vo.body = body;
			vo.notification = notification;
			vo.transport = transport;
			vo.ignoreInsert = ignoreInsert;
			vo.backupPathID = 0;
		}
		
		/// <summary>
		/// Builds a single unlinked request whose notification stays empty.
		/// </summary>
		public static PathVO createVO(int path, object obj = null) {
			PathVO vo = new PathVO ();
			vo.pathID = path;
			vo.body = obj;
			vo.backupPathID = 0;
			return vo;
		}
	}
}
