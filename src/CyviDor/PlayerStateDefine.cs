/*
 * Lists player state values as uint constants, where every nonzero value is a distinct single bit.
 * Bits 20 to 23 are left unassigned.
 */
namespace CyviDor {
	
	public class PlayerStateDefine {
		public const uint NONE            = 0;
        public const uint IDLE            = 0x00000001;
        public const uint WALK            = 0x00000002;
        public const uint RUN             = 0x00000004;
        public const uint JUMP            = 0x00000008;
		
        public const uint COMMON_ATTACK   = 0x00000010;
        public const uint RUN_ATTACK      = 0x00000020;
        public const uint JUMP_ATTACK     = 0x00000040;
    
        public const uint SKILLS          = 0x00000080;
        public const uint BE_ATTACK       = 0x00000100;
    	public const uint BE_ATTACK_FALL 	= 0x00000200;
		public const uint BE_ATTACK_FLY		= 0x00000400;
		public const uint UNIQUE_SKILLS   	= 0x00000800;
	
		public const uint DEADING     		= 0x00001000;
		public const uint DEAD         		= 0x00002000;
	
		public const uint CALL_SERVANT    	= 0x00004000;		
						
		public const uint DA_ZUO		    = 0x00008000;
    
		public const uint COMMON_ATTACK_IN_SKY	= 0x00010000;
		public const uint SKILLS_IN_SKY			= 0x00020000;
    
		public const uint BE_ATTACK_BOUNCE	= 0x00040000;
		public const uint STAND_UP			= 0x00080000;
	
		public const uint GRAVITY_DUMMY		= 0x01000000;
		public const uint MISSILE			= 0x02000000;
		public const uint DO_BEHAVIOUR		= 0x04000000;
		public const uint KILL_END_SKILL	= 0x08000000;
		public const uint VELOCITY_MOVE		= 0x10000000;
		public const uint BOAT_MOVE			= 0x20000000;
	
		public const uint BE_ATTACK_INSKY	= 0x40000000;
		/// <summary>
		/// DODGE takes the top bit, 0x80000000, which is beyond int range, so a const of this value
		/// needs the uint type used throughout.
		/// </summary>
		public const uint DODGE				= 0x80000000;
	}
}
