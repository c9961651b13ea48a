/*
 * Builds the state transition table for a player character. The override of initStateDictInner
 * passes pairs of PlayerStateDefine values, one pair per call, to the inherited
 * addConvertibleRelationship. The constructor only stores the flag that decides whether one extra
 * pair is added at the end. The pairs are grouped into blocks by the state passed second: air
 * attacks, skills, hit reactions, DEADING, DODGE, DO_BEHAVIOUR and DA_ZUO, plus one block that
 * pairs NONE with most other states. No other state is kept here, so the flag must be stored
 * before initStateDictInner runs for it to make any difference.
 */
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
		// The value is stored only for initStateDictInner to read. Nothing in this class rebuilds
		// the table, so changing the field after that method has run leaves the table as it was.
		m_noProtected = noProtected;
	}
	
	/// <summary>
	/// Each call registers one ordered pair of states. A pair is added only if it appears here, so
	/// a state left out of a pair never gets that transition.
	/// </summary>
	protected override void initStateDictInner()
	{
   		// COMMON_ATTACK_IN_SKY and SKILLS_IN_SKY are each paired with the other (see the block
   		// below), so they can swap in both directions.
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.COMMON_ATTACK_IN_SKY);
			// This block gives COMMON_ATTACK_IN_SKY five partners passed first: JUMP,
			// COMMON_ATTACK, SKILLS, SKILLS_IN_SKY and DODGE. IDLE, WALK and RUN are not among
			// them, so JUMP is the only movement state paired with it here.
			addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK, PlayerStateDefine.COMMON_ATTACK_IN_SKY);
			addConvertibleRelationship(PlayerStateDefine.SKILLS, PlayerStateDefine.COMMON_ATTACK_IN_SKY);
			addConvertibleRelationship(PlayerStateDefine.SKILLS_IN_SKY, PlayerStateDefine.COMMON_ATTACK_IN_SKY);
			// The state ids are uint constants, and DODGE is 2147483648 (2^31), which does not fit
			// in an int, so addConvertibleRelationship must keep its uint parameters.
			addConvertibleRelationship(PlayerStateDefine.DODGE, PlayerStateDefine.COMMON_ATTACK_IN_SKY);
		
   		// This block repeats the one above with SKILLS_IN_SKY as the second state. It uses the
   		// same JUMP, COMMON_ATTACK, SKILLS and DODGE, with COMMON_ATTACK_IN_SKY taking the place
   		// of SKILLS_IN_SKY.
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.SKILLS_IN_SKY);
			addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK, PlayerStateDefine.SKILLS_IN_SKY);
			addConvertibleRelationship(PlayerStateDefine.SKILLS, PlayerStateDefine.SKILLS_IN_SKY);
			addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK_IN_SKY, PlayerStateDefine.SKILLS_IN_SKY);
			addConvertibleRelationship(PlayerStateDefine.DODGE, PlayerStateDefine.SKILLS_IN_SKY);
		
   		// The pairs RUN to RUN_ATTACK and JUMP to JUMP_ATTACK are the only ones that lead into
   		// RUN_ATTACK and JUMP_ATTACK from the low bits.
   		addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.RUN_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.JUMP_ATTACK);
   		
   		// COMMON_ATTACK takes only IDLE and WALK as first states here. RUN and JUMP are paired
   		// with RUN_ATTACK and JUMP_ATTACK instead, and NONE is paired with COMMON_ATTACK further
   		// down.
   		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.COMMON_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.COMMON_ATTACK);
   		
   		// SKILLS adds RUN and JUMP to the IDLE and WALK set that COMMON_ATTACK uses.
   		// KILL_END_SKILL below takes the same four states.
   		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.SKILLS);
   		addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.SKILLS);
   		addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.SKILLS);
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.SKILLS);
   		
   		// KILL_END_SKILL is left out of the NONE block and has no pair with DEADING or DODGE. As a
   		// first state it appears only once, with DO_BEHAVIOUR.
   		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.KILL_END_SKILL);
   		addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.KILL_END_SKILL);
   		addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.KILL_END_SKILL);
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.KILL_END_SKILL);
   		
   		
   		// UNIQUE_SKILLS takes three of the four states used for SKILLS and leaves out JUMP, so no
   		// call anywhere joins JUMP and UNIQUE_SKILLS.
   		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.UNIQUE_SKILLS);
   		addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.UNIQUE_SKILLS);
   		addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.UNIQUE_SKILLS);
   		
   		// BE_ATTACK is the second state for the movement states, the run and jump attacks, and the
   		// other hit states. SKILLS and UNIQUE_SKILLS are never paired with it. COMMON_ATTACK gets
   		// its pair with BE_ATTACK in a later block.
   		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.BE_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.BE_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.BE_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.BE_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.JUMP_ATTACK, PlayerStateDefine.BE_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.RUN_ATTACK, PlayerStateDefine.BE_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK_IN_SKY, PlayerStateDefine.BE_ATTACK);
   		// BE_ATTACK is passed first with BE_ATTACK_INSKY and with BE_ATTACK_FLY in the blocks
   		// below, so both of these are paired with BE_ATTACK in both orders. BE_ATTACK_FALL gets
   		// the reverse pair only when m_noProtected is set.
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_INSKY, PlayerStateDefine.BE_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FLY, PlayerStateDefine.BE_ATTACK);
	
		// BE_ATTACK_BOUNCE is paired both ways with BE_ATTACK, BE_ATTACK_FLY and BE_ATTACK_INSKY,
		// and leads into BE_ATTACK_FALL, across the blocks that follow.
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_BOUNCE, PlayerStateDefine.BE_ATTACK);

   		// The BE_ATTACK_INSKY, BE_ATTACK_FLY and BE_ATTACK_BOUNCE blocks each list the same ten
   		// first states: IDLE, WALK, RUN, JUMP, JUMP_ATTACK, RUN_ATTACK, COMMON_ATTACK_IN_SKY and
   		// the other three hit states. BE_ATTACK_FALL is never passed first with any of these
   		// three.
   		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.BE_ATTACK_INSKY);
   		addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.BE_ATTACK_INSKY);
   		addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.BE_ATTACK_INSKY);
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.BE_ATTACK_INSKY);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK, PlayerStateDefine.BE_ATTACK_INSKY);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_BOUNCE, PlayerStateDefine.BE_ATTACK_INSKY);
		addConvertibleRelationship(PlayerStateDefine.JUMP_ATTACK, PlayerStateDefine.BE_ATTACK_INSKY);
		addConvertibleRelationship(PlayerStateDefine.RUN_ATTACK, PlayerStateDefine.BE_ATTACK_INSKY);
		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK_IN_SKY, PlayerStateDefine.BE_ATTACK_INSKY);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FLY, PlayerStateDefine.BE_ATTACK_INSKY);
	
   		// This block uses the same ten first states as the BE_ATTACK_INSKY block, with
   		// BE_ATTACK_INSKY in the place held there by BE_ATTACK_FLY.
   		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.BE_ATTACK_FLY);
   		addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.BE_ATTACK_FLY);
   		addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.BE_ATTACK_FLY);
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.BE_ATTACK_FLY);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK, PlayerStateDefine.BE_ATTACK_FLY);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_BOUNCE, PlayerStateDefine.BE_ATTACK_FLY);
		addConvertibleRelationship(PlayerStateDefine.JUMP_ATTACK, PlayerStateDefine.BE_ATTACK_FLY);
		addConvertibleRelationship(PlayerStateDefine.RUN_ATTACK, PlayerStateDefine.BE_ATTACK_FLY);
		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK_IN_SKY, PlayerStateDefine.BE_ATTACK_FLY);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_INSKY, PlayerStateDefine.BE_ATTACK_FLY);
		
   		// BE_ATTACK_BOUNCE follows the same pattern. For all three of these hit states,
   		// COMMON_ATTACK is added as an eleventh first state in the COMMON_ATTACK block further
   		// down.
   		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.BE_ATTACK_BOUNCE);
   		addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.BE_ATTACK_BOUNCE);
   		addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.BE_ATTACK_BOUNCE);
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.BE_ATTACK_BOUNCE);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK, PlayerStateDefine.BE_ATTACK_BOUNCE);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FLY, PlayerStateDefine.BE_ATTACK_BOUNCE);
		addConvertibleRelationship(PlayerStateDefine.JUMP_ATTACK, PlayerStateDefine.BE_ATTACK_BOUNCE);
		addConvertibleRelationship(PlayerStateDefine.RUN_ATTACK, PlayerStateDefine.BE_ATTACK_BOUNCE);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_INSKY, PlayerStateDefine.BE_ATTACK_BOUNCE);
		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK_IN_SKY, PlayerStateDefine.BE_ATTACK_BOUNCE);
		
   		// BE_ATTACK_FALL is the widest hit block: it takes all four other hit states plus the
   		// seven listed non-hit states, and COMMON_ATTACK later. Far fewer pairs have
   		// BE_ATTACK_FALL passed first.
   		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.BE_ATTACK_FALL);
   		addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.BE_ATTACK_FALL);
   		addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.BE_ATTACK_FALL);
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.BE_ATTACK_FALL);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK, PlayerStateDefine.BE_ATTACK_FALL);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FLY, PlayerStateDefine.BE_ATTACK_FALL);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_INSKY, PlayerStateDefine.BE_ATTACK_FALL);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_BOUNCE, PlayerStateDefine.BE_ATTACK_FALL);
		addConvertibleRelationship(PlayerStateDefine.JUMP_ATTACK, PlayerStateDefine.BE_ATTACK_FALL);
		addConvertibleRelationship(PlayerStateDefine.RUN_ATTACK, PlayerStateDefine.BE_ATTACK_FALL);
		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK_IN_SKY, PlayerStateDefine.BE_ATTACK_FALL);
   		
   		// This block and the next pair almost every state into DEADING and DODGE, so both can be
   		// entered from nearly anywhere.
   		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.DEADING);
   		// DEADING is never paired as second state with DA_ZUO, BOAT_MOVE, STAND_UP,
   		// KILL_END_SKILL, SKILLS_IN_SKY, DODGE or DEAD. DEAD is reached only through DEADING or
   		// NONE.
   		addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.RUN_ATTACK, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.JUMP_ATTACK, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.SKILLS, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.UNIQUE_SKILLS, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FALL, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FLY, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_INSKY, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.CALL_SERVANT, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK_IN_SKY, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_BOUNCE, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.DO_BEHAVIOUR, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_INSKY, PlayerStateDefine.DEADING);
   		
   		// This list matches the DEADING list entry for entry, so a state added to only one of the
   		// two lists gains only one of the two pairs. DODGE itself is passed first only with
   		// COMMON_ATTACK_IN_SKY and SKILLS_IN_SKY, and never with DEADING.
   		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.RUN_ATTACK, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.JUMP_ATTACK, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.SKILLS, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.UNIQUE_SKILLS, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FALL, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FLY, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_INSKY, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.CALL_SERVANT, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK_IN_SKY, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_BOUNCE, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.DO_BEHAVIOUR, PlayerStateDefine.DODGE);
   		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_INSKY, PlayerStateDefine.DODGE);
		

  

   		
   		// NONE (0) is paired with every bit state listed here. Removing a line blocks the move
   		// between NONE and that one state.
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.IDLE);
   		// DODGE, KILL_END_SKILL, SKILLS_IN_SKY and STAND_UP have no pair with NONE in this block,
   		// so removing a line here is not the only way a state can lack that pairing.
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.WALK);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.RUN);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.JUMP);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.COMMON_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.RUN_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.JUMP_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.SKILLS);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.UNIQUE_SKILLS);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.BE_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.BE_ATTACK_FALL);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.BE_ATTACK_FLY);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.BE_ATTACK_INSKY);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.DEADING);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.DEAD);
   		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.CALL_SERVANT);
		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.DA_ZUO);
		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.DO_BEHAVIOUR);
		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.BOAT_MOVE);
		
		// COMMON_ATTACK_IN_SKY and BE_ATTACK_BOUNCE join the NONE block here. SKILLS_IN_SKY, which
		// is paired with COMMON_ATTACK_IN_SKY in both orders in the air-attack blocks, is not
		// added.
		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.COMMON_ATTACK_IN_SKY);
		addConvertibleRelationship(PlayerStateDefine.NONE, PlayerStateDefine.BE_ATTACK_BOUNCE);
		
   		// Apart from NONE, DEADING is the only state paired with DEAD.
   		addConvertibleRelationship(PlayerStateDefine.DEADING, PlayerStateDefine.DEAD);
   		// After these calls COMMON_ATTACK is paired with all five hit states. That is the same set
   		// each of IDLE, WALK, RUN and JUMP gets in the hit blocks above.
   		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK, PlayerStateDefine.BE_ATTACK);
   		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK, PlayerStateDefine.BE_ATTACK_FALL);
   		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK, PlayerStateDefine.BE_ATTACK_FLY);
   		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK, PlayerStateDefine.BE_ATTACK_INSKY);
		
		addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK, PlayerStateDefine.BE_ATTACK_BOUNCE);
		
   	    // CALL_SERVANT is passed second only with IDLE, WALK, RUN, DA_ZUO and NONE. As a first
   	    // state it is paired only with DEADING, DODGE and DO_BEHAVIOUR.
   	    addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.CALL_SERVANT);
   	    addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.CALL_SERVANT);
   	    addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.CALL_SERVANT);

   	    // DO_BEHAVIOUR takes seventeen first states. Compared with the DEADING list it adds
   	    // KILL_END_SKILL and SKILLS_IN_SKY and leaves out BE_ATTACK_INSKY. As a first state,
   	    // DO_BEHAVIOUR is paired only with DEADING and DODGE.
   	    addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.WALK, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.RUN, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.JUMP, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.RUN_ATTACK, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.JUMP_ATTACK, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.SKILLS, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.UNIQUE_SKILLS, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.BE_ATTACK, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FALL, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FLY, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.CALL_SERVANT, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.COMMON_ATTACK_IN_SKY, PlayerStateDefine.DO_BEHAVIOUR);
   	    addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_BOUNCE, PlayerStateDefine.DO_BEHAVIOUR);
		// This is the only call that passes KILL_END_SKILL first. The next line is one of the two
		// calls that pass SKILLS_IN_SKY first; the other pairs it with COMMON_ATTACK_IN_SKY.
		addConvertibleRelationship(PlayerStateDefine.KILL_END_SKILL, PlayerStateDefine.DO_BEHAVIOUR);
 		addConvertibleRelationship(PlayerStateDefine.SKILLS_IN_SKY, PlayerStateDefine.DO_BEHAVIOUR);
		
   	    // DA_ZUO is paired with a wide set of states but not with IDLE or COMMON_ATTACK.
   	    addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.WALK);
   	    addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.RUN);
   	    addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.JUMP);
   	    addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.BE_ATTACK);
   	    addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.BE_ATTACK_FALL);
   	    addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.BE_ATTACK_FLY);
   	    addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.SKILLS);
   	    addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.UNIQUE_SKILLS);
   	    addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.RUN_ATTACK);
   	    addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.JUMP_ATTACK);
   	    addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.CALL_SERVANT);
		addConvertibleRelationship(PlayerStateDefine.DA_ZUO, PlayerStateDefine.BOAT_MOVE);
		
		// BOAT_MOVE is passed second only with IDLE, DA_ZUO and NONE, and is never passed first.
		addConvertibleRelationship(PlayerStateDefine.IDLE, PlayerStateDefine.BOAT_MOVE);
		// STAND_UP follows four of the hit states but not BE_ATTACK itself, and NONE is not paired
		// with it.
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_BOUNCE, PlayerStateDefine.STAND_UP);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FALL, PlayerStateDefine.STAND_UP);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FLY, PlayerStateDefine.STAND_UP);
		addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_INSKY, PlayerStateDefine.STAND_UP);
		// This pair runs the opposite way to the ones just above, STAND_UP to BE_ATTACK, which lets
		// STAND_UP lead on into BE_ATTACK.
		addConvertibleRelationship(PlayerStateDefine.STAND_UP, PlayerStateDefine.BE_ATTACK);
		 
		// When set, BE_ATTACK_FALL may also move to BE_ATTACK. BE_ATTACK already moves to
		// BE_ATTACK_FALL above, so the flag makes that link work both ways.
		if(m_noProtected)
		{
			// This call comes last. With the flag false, the only pairs that pass BE_ATTACK_FALL
			// first are those with DEADING, DODGE, DO_BEHAVIOUR and STAND_UP.
			addConvertibleRelationship(PlayerStateDefine.BE_ATTACK_FALL, PlayerStateDefine.BE_ATTACK);
		}
	}
}
}
