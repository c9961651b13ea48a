/*
 * Carries the data for a fighter being attacked: speeds, a behavior id for each reaction case, an
 * optional destination and an optional attacker position. Writing any of the three properties also
 * raises its matching exist flag, so a set zero can be told apart from an unset one. Both reset
 * and assign then fix those flags explicitly, which is why the order of their steps matters.
 */
using UnityEngine;

namespace CyviDor {
	public class BeAttackParams : BaseParamsObject {
		public float xSpeed = 0;
		public float ySpeed = 0;
		public float zSpeed = 0;
		public float zSpeed2 = 0;
		public float beyondZ = 0;
		public int beAttackBehavior = 0;
		public int beAttackBackBehavior = 0;
		public int beAttackInSkyBehavior = 0;
		public int beAttackInSkyBackBehavior = 0;
		public int beAttackFlyBehavior = 0;
		public int beAttackFlyBackBehavior = 0;
		public int beAttackFallBehavior = 0;
		public int beAttackFallBackBehavior = 0;
		private float m_destPointX = 0;
		private float m_destPointY = 0;
		/// <summary>
		/// Public, so writing this field directly leaves existAttackerPos as it is; only the
		/// attackerPosX property raises the flag.
		/// </summary>
		public float m_attackerPosX = -1;
		public bool existAttackerPos = false;
		public bool used = false;
		public bool existDestPoint = false;
		public bool noAction = false;
		public bool noDeadEffect = false;
		
		
		public BeAttackParams() {
			reset();
		}
		
		public void reset () {
			base.reset();
			xSpeed = 0;
			zSpeed = 0;
			ySpeed = 0;
			beyondZ = 0;
			zSpeed2 = 0;
			// This goes through the property and so sets existAttackerPos to true; the later
			// existAttackerPos = false must stay after it, or a reset object would report an
			// attacker position of -1.
			attackerPosX = -1;
			used = false;
			
			beAttackBehavior = 0;
			beAttackBackBehavior = 0;
			beAttackFlyBehavior = 0;
			beAttackFlyBackBehavior = 0;
			beAttackFallBehavior = 0;
			beAttackFallBackBehavior = 0;
			beAttackInSkyBehavior = 0;
			beAttackInSkyBackBehavior = 0;
			
			existDestPoint = false;
			existAttackerPos = false;
			m_destPointX = 0;
			m_destPointY = 0;
			noAction = false;
			noDeadEffect = false;
		}
		
		public void assign(BeAttackParams obj) {
			xSpeed = obj.xSpeed;
			zSpeed = obj.zSpeed;
			zSpeed2 = obj.zSpeed2;
			ySpeed = obj.ySpeed;
			beyondZ = obj.beyondZ;
			// Reads obj through the getters but writes the backing fields, so existDestPoint is
			// not raised here; it is copied from obj below.
			m_destPointX = obj.destPointX;
			m_destPointY = obj.destPointY;
			
			used = true;
			
			existDestPoint = obj.existDestPoint;
			// The setter raises existAttackerPos, and the next line replaces it with obj's flag,
			// so these two lines must keep this order.
			attackerPosX = obj.attackerPosX;
			existAttackerPos = obj.existAttackerPos;
			beAttackBehavior = obj.beAttackBehavior;
			beAttackBackBehavior = obj.beAttackBackBehavior;
			beAttackFlyBehavior = obj.beAttackFlyBehavior;
			beAttackFlyBackBehavior = obj.beAttackFlyBackBehavior;
			beAttackFallBehavior = obj.beAttackFallBehavior;
			beAttackFallBackBehavior = obj.beAttackFallBackBehavior;
			beAttackInSkyBehavior = obj.beAttackInSkyBehavior;
			beAttackInSkyBackBehavior = obj.beAttackInSkyBackBehavior;
			noAction = obj.noAction;
			noDeadEffect = obj.noDeadEffect;
		}
		
		public float destPointX {
			get {
				return m_destPointX;
			}
			set {
				m_destPointX = value;
				existDestPoint = true;
			}
		}
		
		public float destPointY {
			get {
				return m_destPointY;
			}
			set {
				m_destPointY = value;
				existDestPoint = true;
			}
		}
		
		public float attackerPosX {
			get {
				return m_attackerPosX;
			}
			set {
				m_attackerPosX = value;
				existAttackerPos = true;
			}
		}
	}
}
