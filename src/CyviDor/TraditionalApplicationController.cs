/*
 * Keeps a login uid, nick and token, plus a goods list, in memory. setLoginInfo stores all three
 * strings at once, the getters return them as set and null before that, and the empty initialize
 * and reset leave every field untouched.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor
{
	/// <summary>
	/// 传统控制器，只做简单数据存储
	/// </summary>
	internal class TraditionalApplicationController : IApplicationController, ITraditionalApplicationController
	{
		private string m_sUid;
		private string m_sNick;
		private string m_sToken;
		private List<FTSkuDetails> m_lGoodsList;
		
		public TraditionalApplicationController()
		{
			
		}
		
		public bool doInitialize()
		{
			
			return true;
		}
		public void doResetController()
		{
			
		}	
		
		public void setLoginInfo(string uid, string userName, string token)
		{
			m_sUid = uid;
			m_sNick = userName;
			m_sToken = token;
		}
		
		public string getUid()
		{
			return m_sUid ;
		}
		
		public string getToken()
		{
			return m_sToken ;
		}
		
		public string getName()
		{
			return m_sNick;
		}
		
		public void setFtGoods(List<FTSkuDetails> lGoods)
		{
			m_lGoodsList = lGoods;
		}
		
		public List<FTSkuDetails> getGoodsList()
		{
			return m_lGoodsList;
		}
	}
}
