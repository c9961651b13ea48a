using System.Collections.Generic;
using com.bridano.v2.character;
using com.bridano.v2.campus;

namespace CyviDor
{
	/// <summary>
	/// Declares campus state held by an application controller. It consists mostly of get and set
	/// pairs for the grade, game, activity, entrance, copy, city, life, win and pass counts, and
	/// several bool flags. Entrance lists can be read for a given grade or for the current one. The
	/// server notice MessageCampusInfoNoti is stored and returned as a whole.
	/// </summary>
	public interface ICampusApplicationController : IApplicationController
	{
		List<AttrKeyValue> getEntranceList(int gradeId);
		List<AttrKeyValue> getCurEntranceList();
		void setCurGradeId(int gradeId);
		int getCurGradeId();
		MessageCampusInfoNoti getCampusBaseInfo();
		void setCampusBaseInfo(MessageCampusInfoNoti notify);
		/// <summary>
		/// Two separate maxima are declared, one for the player and one for the config.
		/// </summary>
		int getMaxPlayerGradeId();
		int getMaxConfigGradeId();
		int getGameId();
		void setGameId(int gameid);
		void setActivityID(int activityid);
		int getActivityID();
		int getEntranceId();
		void setEntanceId(int entranceid);
		int getCurCopyId();
		void setCurCopyId(int copyId);
		int getLifeCount();
		void setLifeCount(int lifecount);
		void setWinCount(int nCount);
		int getWinCount();
		int getPassCount();
		void setPassCount(int passcount);
		int getCurPassCount();
		void setCurPassCount(int curPassCount);
		int getGameType();
		void setGameType(int gameType);
		bool isRandomGame();
		void setRandomGame(bool isRand);
		void setIsPlayGameAndWin(bool isPlay);
		bool getIsPlayGameAndWin();
		bool getIsGradeLevelUp();
		void setIsGradeLevelUp(bool islevelUp);
		/// <summary>
		/// Both calls take no arguments and return nothing, so they act only on state held by the
		/// implementer.
		/// </summary>
		void resetMaxPlayerGradeId();
		void compareMaxPlayerGradeId();
		void setLastPlayedEntranceId(int entranceId);
		int getLastPlayedEntanceId();
		/// <summary>
		/// The direction is an int, not a bool or an enum.
		/// </summary>
		int getUpOrDownCampus();
		void setUpOrDownCampus(int upOrDown);
		string getNextGradeName();
		string getLastGradeName();
		void setCurCityId(int cityId);
		int getCurCityId();
		void setIsCaptain(bool isCaptain);
		bool isCaptain();
	}
}
