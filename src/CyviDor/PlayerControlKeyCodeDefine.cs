/*
 * Defines the player control key codes as int constants, where every nonzero code is a distinct
 * single bit, and provides static helpers over them. A static list holding every code in
 * declaration order is built lazily. getAllKeys and getOpUserKeysWithout both call initAllKeys
 * first, so the list exists before they read it. isAttackKeyCode classifies one code at a time.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor{
	public class PlayerControlKeyCodeDefine {
		
		/// <summary>
		/// UNDEFINED is zero and sets no bit, yet it is still added to the full key list.
		/// </summary>
		public const int UNDEFINED			= 0;
		public const int UP					= 1;
		public const int DOWN				= 2;
		public const int LEFT				= 4;
		public const int RIGHT				= 8;
		
		public const int JUMP				= 16;
		public const int ATTACK				= 32;
		public const int SKILL_01			= 64;
		public const int SKILL_02			= 128;
		public const int SKILL_03			= 256;
		public const int SKILL_04			= 512;
		public const int SKILL_05			= 1024;
		public const int SKILL_06			= 2048;
		public const int SKILL_07			= 4096;
		public const int SKILL_08			= 8192;
		public const int DO_ACTION			= 65536;
		public const int KILL_01			= 131072;
		public const int KILL_02			= 262144;
		public const int UNIQUE_SKILL		= 524288;
		public const int BIG_SKILL_01		= 1048576;
		public const int BIG_SKILL_02		= 2097152;
		public const int BIG_SKILL_03		= 4194304;
		public const int CALL_SERVANT		= 8388608;
		public const int TEST_BE_ATTACK		= 16777216;
		public const int TEST_BE_ATTACK_FLY	= 33554432;
		public const int TEST_BE_ATTACK_FALL= 67108864;
		public const int MOVE				= 134217728;
		public const int MAGIC_SKILL		= 268435456;
		public const int DODGE				= 536870912;
		
		#region private param
		
		/// <summary>
		/// Built once on first use and then shared. getAllKeys returns this same instance, so a
		/// caller that changes it changes what every later caller sees.
		/// </summary>
		private static List<int> m_allKeys = null;
		
		#endregion
		
		#region public function
		
		/// <summary>
		/// Compares by exact equality, so a mask holding two bits, such as ATTACK | JUMP, returns
		/// false. JUMP, DO_ACTION and MAGIC_SKILL count as attack codes here, while MOVE, DODGE,
		/// KILL_01, KILL_02 and CALL_SERVANT do not.
		/// </summary>
		public static bool isAttackKeyCode( int keycode )
		{
			if( keycode == ATTACK )
			{
				return true;
			}
			if( keycode == SKILL_01 )
			{
				return true;
			}
			if( keycode == SKILL_02 )
			{
				return true;
			}
			if( keycode == SKILL_03 )
			{
				return true;
			}
			if( keycode == SKILL_04 )
			{
				return true;
			}
			if( keycode == SKILL_05 )
			{
				return true;
			}
			if( keycode == SKILL_06 )
			{
				return true;
			}
			if( keycode == SKILL_07 )
			{
				return true;
			}
			if( keycode == SKILL_08 )
			{
				return true;
			}
			if( keycode == UNIQUE_SKILL )
			{
				return true;
			}
			if( keycode == BIG_SKILL_01 )
			{
				return true;
			}
			if( keycode == BIG_SKILL_02 )
			{
				return true;
			}
			if( keycode == BIG_SKILL_03 )
			{
				return true;
			}
			if( keycode == JUMP )
			{
				return true;
			}
			if( keycode == DO_ACTION )
			{
				return true;
			}
			if( keycode == MAGIC_SKILL )
			{
				return true;
			}
			return false;
		}
		
		#endregion
		
		protected static void initAllKeys()
		{
			// The null check keeps the list from being filled twice and makes later calls return
			// at once.
			if( m_allKeys != null )
				return;
			m_allKeys = new List<int>();
			m_allKeys.Add( UNDEFINED		);
			m_allKeys.Add( UP				);
			m_allKeys.Add( DOWN				);
			m_allKeys.Add( LEFT				);
			m_allKeys.Add( RIGHT			);
			m_allKeys.Add( JUMP				);
			m_allKeys.Add( ATTACK			);
			m_allKeys.Add( SKILL_01			);
			m_allKeys.Add( SKILL_02			);
			m_allKeys.Add( SKILL_03			);
			m_allKeys.Add( SKILL_04			);
			m_allKeys.Add( SKILL_05			);
			m_allKeys.Add( SKILL_06			);
			m_allKeys.Add( SKILL_07			);
			m_allKeys.Add( SKILL_08			);
			m_allKeys.Add( DO_ACTION		);
			m_allKeys.Add( KILL_01			);
			m_allKeys.Add( KILL_02			);
			m_allKeys.Add( UNIQUE_SKILL		);
			m_allKeys.Add( BIG_SKILL_01		);
			m_allKeys.Add( BIG_SKILL_02		);
			m_allKeys.Add( BIG_SKILL_03		);
			m_allKeys.Add( CALL_SERVANT		);
			m_allKeys.Add( TEST_BE_ATTACK		);
			m_allKeys.Add( TEST_BE_ATTACK_FLY	);
			m_allKeys.Add( TEST_BE_ATTACK_FALL	);
			m_allKeys.Add( MOVE					);
			m_allKeys.Add( MAGIC_SKILL			);
			m_allKeys.Add( DODGE				);
		}
		
		public static List<int> getAllKeys()
		{
			initAllKeys();
			return m_allKeys;
		}
		
		/// <summary>
		/// Returns a new list of all keys in declaration order, minus any found in forbiddenKeys.
		/// For example, forbidding UNDEFINED and DODGE leaves 27 of the 29 codes. A null
		/// forbiddenKeys throws at IndexOf, and duplicates in it have no extra effect.
		/// </summary>
		public static List<int> getOpUserKeysWithout( List<int> forbiddenKeys )
		{
			initAllKeys();
			List<int> l = new List<int>();
			int count = m_allKeys.Count;
			for( int i = 0 ; i < count ; ++i )
			{
				if( forbiddenKeys.IndexOf( m_allKeys[i] ) != -1 )
					continue;
				l.Add( m_allKeys[i] );
			}
			return l;
		}
		
	}
}
