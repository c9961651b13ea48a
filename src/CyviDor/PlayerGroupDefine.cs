/*
 * Maps player groups and subgroups to small integer indices, and maps an unordered pair of those
 * indices to a single number. The four-argument getGroupConnectionIndex runs getGroupIndex on each
 * side and passes both results to the index overload, so a -1 from either side yields -1. The team
 * helpers split subgroup values 0 to 2 and 3 to 5 into two teams.
 */
namespace CyviDor{
	
	public class PlayerGroupDefine {
		
		public const int NEUTRAL = 0;
		public const int FRIEND  = 1;
		public const int ENEMY   = 2;
		public const int BOTH    = 3;
		
		public const int SUB_TYPE_NONE      = -1;
		
		public const int SUB_TYPE_ENEMY_01 = 0;
		public const int SUB_TYPE_ENEMY_02 = 1;
		public const int SUB_TYPE_ENEMY_03 = 2;
		
		public const int SUB_TYPE_ENEMY_11 = 3;
		public const int SUB_TYPE_ENEMY_12 = 4;
		public const int SUB_TYPE_ENEMY_13 = 5;
		
		/// <summary>
		/// Friend subgroup values repeat the enemy ones, so helpers that test enemy constants give
		/// the same answers for friend subgroups.
		/// </summary>
		public const int SUB_TYPE_FRIEND_01 = 0;
		public const int SUB_TYPE_FRIEND_02 = 1;
		public const int SUB_TYPE_FRIEND_03 = 2;
		
		public const int SUB_TYPE_FRIEND_11 = 3;
		public const int SUB_TYPE_FRIEND_12 = 4;
		public const int SUB_TYPE_FRIEND_13 = 5;
		
		/// <summary>
		/// Single player uses indices 0 to 8, and multiplayer adds 9 to 15.
		/// </summary>
		public const int TOTAL_GROUP_COUNT  = 9;
		public const int TOTAL_MULTI_GROUP_COUNT  = 16;
		
		public const int TEAM_ENEMY_NONE = -1;
		public const int TEAM_ENEMY_1 = 0;
		public const int TEAM_ENEMY_2 = 1;
		
		public const int TEAM_FRIEND_NONE = -1;
		public const int TEAM_FRIEND_1 = 0;
		public const int TEAM_FRIEND_2 = 1;
		
		public static int getGroupTotalCount( bool multiPlayer )
		{
			return multiPlayer?TOTAL_MULTI_GROUP_COUNT:TOTAL_GROUP_COUNT;
		}
		
		/// <summary>
		/// In single player, neutral maps to 0, friend to 1 whatever its subgroup, and both to 2,
		/// while enemy subgroups 0 to 5 become 3 to 8. Multiplayer also maps friend subgroups 0 to
		/// 5 to 10 to 15, and maps an enemy with any other subgroup, such as SUB_TYPE_NONE, to 9.
		/// Anything else returns -1, including that enemy case in single player.
		/// </summary>
		protected static int getGroupIndex( int group , int subGroup , bool multiPlayer )
		{
			if( group == NEUTRAL )
			{
				return 0;
			}
			else if( group == FRIEND )
			{
				if( multiPlayer )
				{
					if( subGroup == SUB_TYPE_FRIEND_01)
				        return 10;
			        if( subGroup == SUB_TYPE_FRIEND_02)
				        return 11;
			        if( subGroup == SUB_TYPE_FRIEND_03)
				        return 12;
				
			        if( subGroup == SUB_TYPE_FRIEND_11)
				        return 13;
			        if( subGroup == SUB_TYPE_FRIEND_12)
				        return 14;
			        if( subGroup == SUB_TYPE_FRIEND_13)
				        return 15;
				}
				return 1;
			}
			else if( group == BOTH )
			{
				return 2;
			}
			else if( group == ENEMY )
			{	
				if( subGroup == SUB_TYPE_ENEMY_01)
					return 3;
				if( subGroup == SUB_TYPE_ENEMY_02)
					return 4;
				if( subGroup == SUB_TYPE_ENEMY_03)
					return 5;
				
				if( subGroup == SUB_TYPE_ENEMY_11)
					return 6;
				if( subGroup == SUB_TYPE_ENEMY_12)
					return 7;
				if( subGroup == SUB_TYPE_ENEMY_13)
					return 8;
				
				if( multiPlayer )
				{
					return 9;
				}
			}
			return -1;
		}
		
		public static int getGroupConnectionIndex( int groupA , int subGroupA , int groupB , int subGroupB , bool multiPlayer )
		{
			return getGroupConnectionIndex( getGroupIndex(groupA,subGroupA,multiPlayer) , getGroupIndex(groupB,subGroupB,multiPlayer), multiPlayer );	
		}
		
		public static int getGroupConnectionIndex( int indexA , int indexB , bool multiPlayer )
		{
			if( indexA < 0 || indexB < 0 )
				return -1;
			
			// Sorting the pair makes the result the same whichever argument order is used.
			int runA = indexA < indexB?indexA:indexB; 
			int runB = indexA > indexB?indexA:indexB; 
			
			int startLine = 0;
			// Each earlier row i adds the total count minus 1 minus i. For example, in single
			// player FRIEND (1) with ENEMY_01 (3) gives startLine = 9 - 1 - 0 = 8, and the result
			// is 8 + (3 - 1) = 10.
			for( int i = 0 ; i < runA ; ++i )
			{
				startLine += getGroupTotalCount(multiPlayer) - 1 - i;
			}
			
			return startLine + ( runB - runA );	
		}
		
		
		/// <summary>
		/// Equal values match first, so two SUB_TYPE_NONE values count as the same team. Otherwise
		/// values 0 to 2 form one team and 3 to 5 the other.
		/// </summary>
		public static bool isInSameEnemyTeam( int subA , int subB )
		{
			if( subA == subB )
			{
				return true;
			}
			if( subA == SUB_TYPE_ENEMY_01 || subA == SUB_TYPE_ENEMY_02 || subA == SUB_TYPE_ENEMY_03 )
			{
				if( subB == SUB_TYPE_ENEMY_01 || subB == SUB_TYPE_ENEMY_02 || subB == SUB_TYPE_ENEMY_03 )
				{
					return true;
				}
			}
			if( subA == SUB_TYPE_ENEMY_11 || subA == SUB_TYPE_ENEMY_12 || subA == SUB_TYPE_ENEMY_13 )
			{
				if( subB == SUB_TYPE_ENEMY_11 || subB == SUB_TYPE_ENEMY_12 || subB == SUB_TYPE_ENEMY_13 )
				{
					return true;
				}
			}
			return false;
		}
		
		public static int getEnemyTeam( int sub )
		{
			if( sub == SUB_TYPE_ENEMY_01 || sub == SUB_TYPE_ENEMY_02 || sub == SUB_TYPE_ENEMY_03 )
			{
				return TEAM_ENEMY_1;
			}
			if( sub == SUB_TYPE_ENEMY_11 || sub == SUB_TYPE_ENEMY_12 || sub == SUB_TYPE_ENEMY_13 )
			{
				return TEAM_ENEMY_2;
			}
			return TEAM_ENEMY_NONE;
		}
		
		/// <summary>
		/// Returns the opposing team as a one-element array. It returns null for a subgroup outside
		/// 0 to 5, which callers must check before indexing.
		/// </summary>
		public static int[] getEnemyTeamElse( int sub )
		{
			if( sub == SUB_TYPE_ENEMY_01 || sub == SUB_TYPE_ENEMY_02 || sub == SUB_TYPE_ENEMY_03 )
			{
				return new int[]{ TEAM_ENEMY_2 };
			}
			if( sub == SUB_TYPE_ENEMY_11 || sub == SUB_TYPE_ENEMY_12 || sub == SUB_TYPE_ENEMY_13 )
			{
				return new int[]{ TEAM_ENEMY_1 };
			}
			return null;
		}
		
		/// <summary>
		/// Uses the same 0 to 2 and 3 to 5 split as getEnemyTeam but returns the friend team
		/// constants, or TEAM_FRIEND_NONE otherwise.
		/// </summary>
		public static int getFriendTeam( int sub )
		{
			if( sub == SUB_TYPE_ENEMY_01 || sub == SUB_TYPE_ENEMY_02 || sub == SUB_TYPE_ENEMY_03 )
			{
				return TEAM_FRIEND_1;
			}
			if( sub == SUB_TYPE_ENEMY_11 || sub == SUB_TYPE_ENEMY_12 || sub == SUB_TYPE_ENEMY_13 )
			{
				return TEAM_FRIEND_2;
			}
			return TEAM_FRIEND_NONE;
		}
		
	}
}
