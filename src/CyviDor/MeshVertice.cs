/*
 * Simulates one vertex's vertical sag as a damped spring pushed down by a load, stepping it with
 * explicit Euler integration. The caller passes the load mass and step length on each call, and
 * the stable rate scales how much of the spring displacement reaches the returned height.
 */
using UnityEngine;
namespace CyviDor
{
	public class MeshVertice 
	{
		protected float m_m0;
		protected float m_k;
		protected float m_r;
		protected float m_v;
		protected float m_s;
		protected float m_h;
		protected float m_g;
		protected float m_x0;
		protected float m_y0;
		protected float m_z0;
		protected float m_fStable;
		protected Vector3 m_vertice;
		public MeshVertice (Vector3 vertice,float m,float k,float r,float g,float h)
		{
			m_m0 = m;
			m_k  = k;
			m_r  = r;
			m_g  = g;
			m_h  = h;
			m_s  = 0;
			m_vertice = vertice;
			m_y0 = m_vertice.y;
			m_x0 = m_vertice.x;
			m_z0 = m_vertice.z;
			m_fStable = 1;
		}
		public float stableRate
		{
			get
			{
				return m_fStable;
			}
			set
			{
				m_fStable = value;
			}
		}
		public float updateVertice(float m1,float dtime)
		{
			return updateDamp(m1,dtime);
		}
		private float a;
		private float v;
		private float f;
		private float y;
		private float r;
		private float om1;
		private float updateDamp(float m1,float dtime)
		{
			// Damping grows with total mass: with m0 3 and load 18, r becomes seven times m_r.
			r = m_r*(m_m0+m1)/m_m0;
			f = -m_s*m_k-m1*m_g-r*m_v;
			a = f/(m_m0+m1);
			// Position moves with the old velocity before velocity changes. Example: from rest
			// with m0 3, load 18 and g 9.8, f is -176.4 and a is -8.4, so s stays 0 and v becomes
			// -8.4*dtime.
			m_s = m_s+m_v*dtime;

			m_v = m_v+a*dtime;

			y = m_y0+m_s*m_h*m_fStable;
			return y;
		}

		public float getOffsetY()
		{
		    return m_s*m_h*m_fStable;
		}

		private float updateJelly(float m1,float dtime,float v)
		{
			if (m1>om1)
			{
				m_v  -= v;
			}
			 
			om1 = m1;
			r = m_r*(m_m0+m1)/m_m0;
			f = -m_s*m_k-m1*m_g-r*m_v;
			a = f/(m_m0+m1);
			m_s = m_s+m_v*dtime+0.5f*a*dtime*dtime;

			m_v = m_v+a*dtime;
			
			y = m_y0+m_s*m_h;
			return y;
		}

		public void reset()
		{
			m_s = 0;
			m_v = 0;
		}
	}
}
