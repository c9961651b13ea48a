using UnityEngine;

namespace CyviDor{
/// <summary>
/// Adds this character's allowed state pairs to the SimpleActivityStateJudge table. Every state
/// value is a single bit (a power of two), and 0 is also used as a state.
/// </summary>
public class PlayerStateJudge : SimpleActivityStateJudge
{
	/// <summary>
	/// Read only inside initStateDictInner, so it matters only for the pairs built when that method
	/// runs.
	/// </summary>
	public bool m_noProtected=false;
	
	/// <summary>
	/// noProtected defaults to false, which leaves out the one extra pair added at the end of
	/// initStateDictInner.
	/// </summary>
	public PlayerStateJudge(bool noProtected = false)
	{
		m_noProtected = noProtected;
	}
	
	/// <summary>
	/// Each call registers one ordered pair of states. A pair is added only if it appears here, so
	/// a state left out of a pair never gets that transition.
	/// </summary>
	protected override void initStateDictInner()
	{
   		// 65536 and 131072 are each paired with the other (see the block below), so they can swap
   		// in both directions.
   		addConvertibleRelationship(8, 65536);
			addConvertibleRelationship(16, 65536);
			addConvertibleRelationship(128, 65536);
			addConvertibleRelationship(131072, 65536);
			// 2147483648 is 2^31. It does not fit in an int, so the parameter type must accept an
			// unsigned 32-bit or wider value. Changing the parameter to int would stop these calls
			// from compiling.
			addConvertibleRelationship(2147483648, 65536);
		
   		addConvertibleRelationship(8, 131072);
			addConvertibleRelationship(16, 131072);
			addConvertibleRelationship(128, 131072);
			addConvertibleRelationship(65536, 131072);
			addConvertibleRelationship(2147483648, 131072);
		
   		// The pairs 4 to 32 and 8 to 64 are the only ones that lead into 32 and 64 from the low
   		// bits.
   		addConvertibleRelationship(4, 32);
   		addConvertibleRelationship(8, 64);
   		
   		addConvertibleRelationship(1, 16);
   		addConvertibleRelationship(2, 16);
   		
   		addConvertibleRelationship(1, 128);
   		addConvertibleRelationship(2, 128);
   		addConvertibleRelationship(4, 128);
   		addConvertibleRelationship(8, 128);
   		
   		addConvertibleRelationship(1, 134217728);
   		addConvertibleRelationship(2, 134217728);
   		addConvertibleRelationship(4, 134217728);
   		addConvertibleRelationship(8, 134217728);
   		
   		
   		addConvertibleRelationship(1, 2048);
   		addConvertibleRelationship(2, 2048);
   		addConvertibleRelationship(4, 2048);
   		
   		addConvertibleRelationship(1, 256);
   		addConvertibleRelationship(2, 256);
   		addConvertibleRelationship(4, 256);
   		addConvertibleRelationship(8, 256);
   		addConvertibleRelationship(64, 256);
   		addConvertibleRelationship(32, 256);
   		addConvertibleRelationship(65536, 256);
   		addConvertibleRelationship(1073741824, 256);
   		addConvertibleRelationship(1024, 256);
	
		// 262144 is paired both ways with 256, 1024, 1073741824 and 512 across the blocks that
		// follow, so these states can move among each other.
		addConvertibleRelationship(262144, 256);

   		addConvertibleRelationship(1, 1073741824);
   		addConvertibleRelationship(2, 1073741824);
   		addConvertibleRelationship(4, 1073741824);
   		addConvertibleRelationship(8, 1073741824);
   		addConvertibleRelationship(256, 1073741824);
		addConvertibleRelationship(262144, 1073741824);
		addConvertibleRelationship(64, 1073741824);
		addConvertibleRelationship(32, 1073741824);
		addConvertibleRelationship(65536, 1073741824);
		addConvertibleRelationship(1024, 1073741824);
	
   		addConvertibleRelationship(1, 1024);
   		addConvertibleRelationship(2, 1024);
   		addConvertibleRelationship(4, 1024);
   		addConvertibleRelationship(8, 1024);
   		addConvertibleRelationship(256, 1024);
		addConvertibleRelationship(262144, 1024);
		addConvertibleRelationship(64, 1024);
		addConvertibleRelationship(32, 1024);
		addConvertibleRelationship(65536, 1024);
		addConvertibleRelationship(1073741824, 1024);
		
   		addConvertibleRelationship(1, 262144);
   		addConvertibleRelationship(2, 262144);
   		addConvertibleRelationship(4, 262144);
   		addConvertibleRelationship(8, 262144);
   		addConvertibleRelationship(256, 262144);
		addConvertibleRelationship(1024, 262144);
		addConvertibleRelationship(64, 262144);
		addConvertibleRelationship(32, 262144);
		addConvertibleRelationship(1073741824, 262144);
		addConvertibleRelationship(65536, 262144);
		
   		addConvertibleRelationship(1, 512);
   		addConvertibleRelationship(2, 512);
   		addConvertibleRelationship(4, 512);
   		addConvertibleRelationship(8, 512);
   		addConvertibleRelationship(256, 512);
		addConvertibleRelationship(1024, 512);
		addConvertibleRelationship(1073741824, 512);
		addConvertibleRelationship(262144, 512);
		addConvertibleRelationship(64, 512);
		addConvertibleRelationship(32, 512);
		addConvertibleRelationship(65536, 512);
   		
   		// This block and the next pair almost every state into 4096 and 2147483648, so both can be
   		// entered from nearly anywhere.
   		addConvertibleRelationship(1, 4096);
   		addConvertibleRelationship(2, 4096);
   		addConvertibleRelationship(4, 4096);
   		addConvertibleRelationship(8, 4096);
   		addConvertibleRelationship(16, 4096);
   		addConvertibleRelationship(32, 4096);
   		addConvertibleRelationship(64, 4096);
   		addConvertibleRelationship(128, 4096);
   		addConvertibleRelationship(2048, 4096);
   		addConvertibleRelationship(256, 4096);
   		addConvertibleRelationship(512, 4096);
   		addConvertibleRelationship(1024, 4096);
   		addConvertibleRelationship(1073741824, 4096);
   		addConvertibleRelationship(16384, 4096);
   		addConvertibleRelationship(65536, 4096);
   		addConvertibleRelationship(262144, 4096);
   		addConvertibleRelationship(67108864, 4096);
   		addConvertibleRelationship(1073741824, 4096);
   		
   		addConvertibleRelationship(1, 2147483648);
   		addConvertibleRelationship(2, 2147483648);
   		addConvertibleRelationship(4, 2147483648);
   		addConvertibleRelationship(8, 2147483648);
   		addConvertibleRelationship(16, 2147483648);
   		addConvertibleRelationship(32, 2147483648);
   		addConvertibleRelationship(64, 2147483648);
   		addConvertibleRelationship(128, 2147483648);
   		addConvertibleRelationship(2048, 2147483648);
   		addConvertibleRelationship(256, 2147483648);
   		addConvertibleRelationship(512, 2147483648);
   		addConvertibleRelationship(1024, 2147483648);
   		addConvertibleRelationship(1073741824, 2147483648);
   		addConvertibleRelationship(16384, 2147483648);
   		addConvertibleRelationship(65536, 2147483648);
   		addConvertibleRelationship(262144, 2147483648);
   		addConvertibleRelationship(67108864, 2147483648);
   		addConvertibleRelationship(1073741824, 2147483648);
		

  

   		
   		// 0 is paired with every bit state listed here. Removing a line blocks the move between 0
   		// and that one state.
   		addConvertibleRelationship(0, 1);
   		addConvertibleRelationship(0, 2);
   		addConvertibleRelationship(0, 4);
   		addConvertibleRelationship(0, 8);
   		addConvertibleRelationship(0, 16);
   		addConvertibleRelationship(0, 32);
   		addConvertibleRelationship(0, 64);
   		addConvertibleRelationship(0, 128);
   		addConvertibleRelationship(0, 2048);
   		addConvertibleRelationship(0, 256);
   		addConvertibleRelationship(0, 512);
   		addConvertibleRelationship(0, 1024);
   		addConvertibleRelationship(0, 1073741824);
   		addConvertibleRelationship(0, 4096);
   		addConvertibleRelationship(0, 8192);
   		addConvertibleRelationship(0, 16384);
		addConvertibleRelationship(0, 32768);
		addConvertibleRelationship(0, 67108864);
		addConvertibleRelationship(0, 536870912);
		
		addConvertibleRelationship(0, 65536);
		addConvertibleRelationship(0, 262144);
		
   		// 4096 is the only state paired with 8192.
   		addConvertibleRelationship(4096, 8192);
   		addConvertibleRelationship(16, 256);
   		addConvertibleRelationship(16, 512);
   		addConvertibleRelationship(16, 1024);
   		addConvertibleRelationship(16, 1073741824);
		
		addConvertibleRelationship(16, 262144);
		
   	    addConvertibleRelationship(1, 16384);
   	    addConvertibleRelationship(2, 16384);
   	    addConvertibleRelationship(4, 16384);

   	    addConvertibleRelationship(1, 67108864);
   	    addConvertibleRelationship(2, 67108864);
   	    addConvertibleRelationship(4, 67108864);
   	    addConvertibleRelationship(8, 67108864);
   	    addConvertibleRelationship(16, 67108864);
   	    addConvertibleRelationship(32, 67108864);
   	    addConvertibleRelationship(64, 67108864);
   	    addConvertibleRelationship(128, 67108864);
   	    addConvertibleRelationship(2048, 67108864);
   	    addConvertibleRelationship(256, 67108864);
   	    addConvertibleRelationship(512, 67108864);
   	    addConvertibleRelationship(1024, 67108864);
   	    addConvertibleRelationship(16384, 67108864);
   	    addConvertibleRelationship(65536, 67108864);
   	    addConvertibleRelationship(262144, 67108864);
		addConvertibleRelationship(134217728, 67108864);
 		addConvertibleRelationship(131072, 67108864);
		
   	    // 32768 is paired with a wide set of states but not with 1 or 16.
   	    addConvertibleRelationship(32768, 2);
   	    addConvertibleRelationship(32768, 4);
   	    addConvertibleRelationship(32768, 8);
   	    addConvertibleRelationship(32768, 256);
   	    addConvertibleRelationship(32768, 512);
   	    addConvertibleRelationship(32768, 1024);
   	    addConvertibleRelationship(32768, 128);
   	    addConvertibleRelationship(32768, 2048);
   	    addConvertibleRelationship(32768, 32);
   	    addConvertibleRelationship(32768, 64);
   	    addConvertibleRelationship(32768, 16384);
		addConvertibleRelationship(32768, 536870912);
		
		addConvertibleRelationship(1, 536870912);
		addConvertibleRelationship(262144, 524288);
		addConvertibleRelationship(512, 524288);
		addConvertibleRelationship(1024, 524288);
		addConvertibleRelationship(1073741824, 524288);
		// This pair runs the opposite way to the ones just above, 524288 to 256, which lets 524288
		// lead on into 256.
		addConvertibleRelationship(524288, 256);
		 
		// When set, 512 may also move to 256. 256 already moves to 512 above, so the flag makes
		// that link work both ways.
		if(m_noProtected)
		{
			addConvertibleRelationship(512, 256);
		}
	}
}
}
