/*
 * One notice entry. The static noticeList is shared by every instance and starts null.
 */
using System.Collections.Generic;

namespace CyviDor
{
	public class XMLNoticeVO
	{
		public static List<XMLNoticeVO> noticeList;

		public int id;
		public string noticeName;
		public string noticeDesc;
		public string timeDesc;
	}
}
