/*
 * Contract for a controller that creates, destroys and toggles AI for fight players and city
 * players, globally, by unique id or for the host. It adds these to the base controller's
 * initialize and reset cycle.
 */
using UnityEngine;

namespace CyviDor{
	/// <summary>
	/// AI系统控制类接口
	/// </summary>
	public interface IAIApplicationController : IApplicationController {
		IAIBase createAI(IFightPlayer fightPlayer);
		IAIBase createCityAI(IPlayer player, bool follow = false);
		void destroyAI(IFightPlayer fightPlayer);
		void destroyCityAI(IPlayer player);
		void switchAI();
		void switchAI(bool onOff);
		void switchAI(int uid, bool onOff);
		void switchHostAI(bool onOff, bool pk = false, bool clear = false);
		void switchCityAI(IPlayer player, bool onOff);
		bool aiAvailable(int uniqueId);
		void clearAI();
	}
}
