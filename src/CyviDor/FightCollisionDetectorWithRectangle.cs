/*
 * Decides whether an attack box from one fighter reaches another fighter's be-hit box. It first
 * checks that the target's y lies inside a depth band around the attacker, then builds both boxes
 * in world space, mirrored for fighters facing left, and tests them for overlap or containment.
 * m_attackOffsetPoint4 is a single instance that every isCollide call reloads and reuses.
 */
using UnityEngine;

namespace CyviDor
{
	public class FightCollisionDetectorWithRectangle:IFightCollisionDetector
	{
		private Point4 m_attackOffsetPoint4 = new Point4();
		
		public FightCollisionDetectorWithRectangle()
		{
			
		}

		
		public virtual bool isCollide(IFightPlayer sourceAttacker, IFightPlayer destAttacker, Rectangle2 attackRectangle, int collideZ = 0)
		{			
			if (sourceAttacker == null || destAttacker == null || attackRectangle == null) {
				return false;
			}

			// A target without a be-hit scope can never be hit.
			if(destAttacker.getBehitScope() == null){
				return false;
			}
			
			m_attackOffsetPoint4.setObject(sourceAttacker.getPlayerData().getRoleConfig().getAttackRect());
				
			int tempY = destAttacker.getPlayerData().getRoleConfig().getBehitY();
			// collideZ becomes the larger of the argument and the target's configured be-hit y.
			// When non-zero it raises the offset's top and bottom to at least that value, widening
			// the depth band.
			collideZ = tempY > collideZ ? tempY : collideZ;
			//受击高度比自己攻击碰撞盒的子框+配置受击高度
			if (collideZ != 0) {
				if (collideZ > m_attackOffsetPoint4.top || collideZ > m_attackOffsetPoint4.bottom) {
					if (collideZ > m_attackOffsetPoint4.top) {
						m_attackOffsetPoint4.top = collideZ;
					}
					if (collideZ > m_attackOffsetPoint4.bottom) {
						m_attackOffsetPoint4.bottom = collideZ;
					}
				}
			}

			// The target must lie strictly inside the band: with attacker y 100, top 20 and bottom
			// 30, a target y of 80 or 130 fails, while 81 to 129 passes.
			double maxY = sourceAttacker.getPosition().y - m_attackOffsetPoint4.top;
			double minY = sourceAttacker.getPosition().y + m_attackOffsetPoint4.bottom;
			
			if (destAttacker.getPosition().y <= maxY || destAttacker.getPosition().y >= minY)
				return false;
				
			Rectangle2 sRect = new Rectangle2(0, 0, 0, 0);
			
			sRect.setX(sourceAttacker.getPosition().x + attackRectangle.getX());
			// Subtracting z moves the box up for fighters above the ground.
			sRect.setY(sourceAttacker.getPosition().y + attackRectangle.getY() - sourceAttacker.getPosition().z);

			//只是攻击框需要修正
			sRect.setWidth(attackRectangle.getWidth());
			sRect.setHeight(attackRectangle.getHeight());
			
			//反向阵营
			if(!sourceAttacker.isFaceRight()){
				//去掉加号 应该是减
				sRect.setX(sourceAttacker.getPosition().x - (attackRectangle.getWidth() + attackRectangle.getX()));
				sRect.setLeft(sRect.getLeft() - m_attackOffsetPoint4.right);
				sRect.setRight(sRect.getRight() + m_attackOffsetPoint4.left);
			}else{
				sRect.setLeft(sRect.getLeft() - m_attackOffsetPoint4.left);
				sRect.setRight(sRect.getRight() + m_attackOffsetPoint4.right);
			}

			Rectangle2 dRect = new Rectangle2(0, 0, 0, 0);
			Point4 destScope = destAttacker.getBehitScope();
			// Facing right, the be-hit box spans x+left to x+right; facing left it is mirrored
			// around x. With x 500, left -10 and right 30 it spans 490 to 530 facing right and 470
			// to 510 facing left.
			dRect.setX(destAttacker.getPosition().x + destScope.left);
			dRect.setY(destAttacker.getPosition().y + destScope.top - destAttacker.getPosition().z);
			dRect.setWidth(destAttacker.getBehitScope().right - destScope.left);
			dRect.setHeight(destAttacker.getBehitScope().bottom - destScope.top);
			if (!destAttacker.isFaceRight()) {
				dRect.setX(destAttacker.getPosition().x - (dRect.getWidth() + destScope.left));
			}
			
			sRect.setLeft(sRect.getX());
			sRect.setRight(sRect.getX() + sRect.getWidth());
			sRect.setTop(sRect.getY());
			sRect.setBottom(sRect.getY() + sRect.getHeight());
			
			dRect.setLeft(dRect.getX());
			dRect.setRight(dRect.getX() + dRect.getWidth());
			dRect.setTop(dRect.getY());
			dRect.setBottom(dRect.getY() + dRect.getHeight());
						
			if (sRect.intersects(dRect) || sRect.containsRect(dRect)) {
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Tests a box already in world space against the target's be-hit box. Unlike isCollide it
		/// has no null or depth-band checks, and it builds y as position y minus scope bottom plus
		/// z.
		/// </summary>
		public virtual bool isCollideRect(Rectangle2 sourceRect, IFightPlayer destAttacker)
		{
			Rectangle2 dRect = new Rectangle2(0, 0, 0, 0);
			Point4 behitScope = destAttacker.getBehitScope();
			dRect.setX(destAttacker.getPosition().x + behitScope.left);
			dRect.setY(destAttacker.getPosition().y - behitScope.bottom + destAttacker.getPosition().z);
			
			dRect.setWidth(destAttacker.getBehitScope().right - behitScope.left);
			dRect.setHeight(destAttacker.getBehitScope().bottom - behitScope.top);
			
			if (!destAttacker.isFaceRight()) {
				dRect.setX(destAttacker.getPosition().x - (dRect.getWidth() + behitScope.left));
			}
			
			if (sourceRect.intersects(dRect) || sourceRect.containsRect(dRect)) {
				return true;
			}
			
			return false;
		}
	}
}
