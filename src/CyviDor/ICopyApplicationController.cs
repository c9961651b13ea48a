using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.copy;
using com.bridano.v2.expedition;

namespace CyviDor
{
	/// <summary>
	/// Declares copy-progress state for an application controller. Progress is recorded at four
	/// nested levels (copy, copy bag, island and sea), and each level takes the currently open ids.
	/// Stars, opened boxes, rescue counts per copy type and state ints are queried from that data.
	/// Set and has pairs track fetches per level. Secret, elite, expedition, daily, boss-atlas,
	/// PK-invite and battle-count stores each keep their message or value objects.
	/// </summary>
	public interface ICopyApplicationController : IApplicationController
	{
		/// <summary>
		/// Each addFinish call also takes the list of currently open ids at its level. The copy-bag
		/// form adds draw, detail and open-box lists.
		/// </summary>
		void addFinishCopyProgress(int copybagid, List<ClientCopyDetail> list, List<int> curOpenID);
		void addFinishCopyBagProgress(int islandBagID, List<int> list, List<int> curOpenID, List<int> drawlist, List<ClientCopyDetail> listDetails, List<int> openBoxList);
		void addFinishIsLandProgress(int seaid, List<int> list, List<int> curOpenID);
		void addFinishSeaProgress(List<int> list, List<int> curOpenID);
		int getStarAwardState(int islandbagid, int star);
		int getIslandTotleStar(int islandbagid);
		void addCopyOpenBox(int islandid, int openBoxID);
		bool isCopyBoxOpen(int copyid, int boxID);
		bool isCopyMagicBoxOpen(int islandId, int boxID);
		int getCopyBoxOpenCount(int copyid);
		ClientCopyDetail getCopyDetailsInfo(int copyid);
		void resetCopyDoneCount();
		int getCopyStar(int copyid);
		bool isCopyStarGet(int passCondition, int copyid);
		KeyValueVO getCopyBagStar(int copyBagID);
		/// <summary>
		/// Revive and extend counts are stored per int copyType. canRevive and canExtendTime query
		/// by that same key.
		/// </summary>
		void addCopyRescueInfo(int revivi_count, int extendCount, int copyType);
		int getCopyReviveCount(int copyType);
		int getCopyExtendCount(int copyType);
		bool canRevive(int copyType);
		bool canExtendTime(int copyType);
		int getCopyState(int copyid);
		int getCopyBagState(int copyBagID);
		int getIslandState(int isLandID);
		int getSeaState(int seaid);
		int getMaxCanFightCopyBag(bool isElite);
		/// <summary>
		/// Fetch flags come in set and has pairs per level. The sea level takes no id.
		/// </summary>
		void setFetchCopy(int copyBag);
		bool hasFetchCopyInfo(int copyBag);
		void setFetchCopyBag(int isLandID);
		bool hasFetchCopyBagInfo(int isLandID);
		void setFetchIsland(int seaID);
		bool hasFetchIslandInfo(int seaID);
		void setFetchSea();
		bool hasFetchSeaInfo();
		void updateSecretCopyInfo(MessageSecretCopyNoti msg);
		MessageSecretCopyNoti getSecretCopyInfo();
		void addSecretOldCopy(int copyid);
		int getSecretOldCopy();
		void updateEilteInfo(MessageOtherIslandInfoNoti msg);
		bool hasFightYetEliteCopy();
		int getTotleEliteStar(int copyid);
		KeyValueVO getEliteCopyBagStar(int copyBagID);
		int getEliteDoneCout(int copyid);
		int getEliteTotleCout(int copyid);
		int getEliteCopyState(int copyid);
		int getEliteCopyBagState(int copyBagID);
		bool isEliteCopyStarGet(int passCondition, int copyid);
		/// <summary>
		/// Stores a list of real copy ids under the client_enter_copy id. getEliteEnterCopyList
		/// reads it back under the same id.
		/// </summary>
		void saveEliteEnterCopyList(int client_enter_copy, List<int> realCopyList);
		List<int> getEliteEnterCopyList(int client_enter_copy);
		void updateExpeditionInfo(MessageSendExpeditionInfoNoti msg);
		MessageSendExpeditionInfoNoti getExpeditionInfo();
		int getExpeditionSpotState(int spotID);
		bool isExpeditionSuccessRightNow();
		void resetExpeditionSuccessRightNow();
		void addDayCopyInfo(DailyCopyInfo dayInfo);
		DailyCopyInfo getDayCopyInfo(int copyID);
		void saveOldDayCopyInfo(int copyID);
		bool isNewScore(int copyID);
		CopyBossConfigData getBossConfigByRoleId(int roleId);
		/// <summary>
		/// Each atlas lookup returns the atlas id as an int and writes the sprite name through ref.
		/// C# requires the caller's string to be assigned before the call.
		/// </summary>
		int getWantedBossAtlasID(int bossId, ref string spriteName);
		int getCopyBossAtlasID(int roleId, ref string spriteName);
		int getCopyBossAtlasIDByBossId(int bossId, ref string spriteName);
		/// <summary>
		/// PK invites are stored as messages and removed or looked up by charid.
		/// </summary>
		void addPKNoti(MessageInvitePKNoti msg);
		void removePKNoti(int charid);
		MessageInvitePKNoti getPkInviteInfo(int charid);
		List<MessageInvitePKNoti> getPkInviteList();
		void clearBattleCount();
		void addBattleCount(AttrKeyValue kv);
		int getBattleCount(int battleid);
	}
}
