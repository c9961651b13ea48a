/*
 * One journey-record entry, holding either a mail or a task config, with type set to MAIL (1) or
 * TASK (2) to tell which.
 */
using UnityEngine;
namespace CyviDor
{
	/// <summary>
	/// 云游历程用到的数据类型;
	/// </summary>
	public class AchieveVO {
		public static int MAIL = 1;
		public static int TASK = 2;
		
		//2:任务 1 :mail;
		public int type;
		public com.bridano.v2.mail.ClientMailInfo mail;
		public AchieveTypeConfigData achieveTypeConfig;
	}
}
