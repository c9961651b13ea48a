/*
 * Stores login uid, user name and token with getters, plus a list of FTSkuDetails goods.
 */
using System.Collections.Generic;

namespace CyviDor
{
	public interface ITraditionalApplicationController : IApplicationController
	{
		void setLoginInfo(string uid, string userName, string token);
		string getUid();
		string getToken();
		string getName();
		
		void setFtGoods(List<FTSkuDetails> lGoods);
		List<FTSkuDetails> getGoodsList();
	}
}
