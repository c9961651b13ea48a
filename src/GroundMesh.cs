/*
 * Deforms a ground mesh under a host each frame: every vertex has its own spring simulation,
 * loaded by a weight that falls off with horizontal distance from the host. Start builds the
 * simulations. Stable-ground objects flatten vertices near them, so setStableGrounds must be
 * called before Start. UpdateGround does nothing until hostPosition has been set.
 */
using UnityEngine;
using CyviDor;
using System.Collections.Generic;
public class GroundMesh : MonoBehaviour {
		  public float _Width = 0.2f;
		  public float hostWeight = 18f;
		  public float groundWeight = 3f;
		  public float m_k = 1000;
		  public float m_r = 20;
		  public float m_g = 9.8f;
		  public float m_h = 0.2f;
		  public float m_v = 0.2f;
    protected Vector3 m_hostPosition;
	private bool m_bPositionInit = false;
    public Vector3 hostPosition
    {
        set
        {
            // Converts world to local space by offset and per-axis scale only; rotation is
            // ignored.
            setpp = value - transform.position;
            setpp.Set(setpp.x / transform.localScale.x, setpp.y / transform.localScale.y, setpp.z / transform.localScale.z);
            m_hostPosition = setpp;
            m_bPositionInit = true;
        }
    }
	private Vector3 setpp;
	private Vector3[] vertices;
	protected List<MeshVertice> m_lVertices;
	protected Vector3[] myVertices;
	private Mesh mesh;
	private int vertCount;
	protected List<GameObject> m_stableGrounds;
	void Start () 
	{
		m_bPositionInit = false;
		m_lVertices = new List<MeshVertice>(); 
		mesh = GetComponent<MeshFilter>().mesh;
		vertices = mesh.vertices;
		vertCount = vertices.Length;
		myVertices = new Vector3[vertCount];
		for (int i=0;i<vertCount;++i)
		{
			MeshVertice vert = new MeshVertice(vertices[i],groundWeight,m_k,m_r,m_g,m_h);
			m_lVertices.Add(vert);
			myVertices[i] = vertices[i];
		}
		initStableGround();
	}
	public float m_stableBorder = 1f;
	private float depth;
	private float dis;

	private float m;
	private float dtime;
	private float timeGap = 0.003f;
	public void UpdateGround(ref float playerDis,ref float centery)
	{
		if (!m_bPositionInit)
		{
			return;
		}
		for (int i=0;i<vertCount;++i)
		{
			// Vertices high above the host are skipped and their simulation does not advance.
			if ( myVertices[i].y > m_hostPosition.y+1.5f/transform.localScale.y)
			{
				continue;
			}
			dis = Mathf.Abs(vertices[i].x-m_hostPosition.x)/_Width;
			// The load falls off with distance: dis 0 gives 18, dis 1 gives 9, and past 5 it is 0.
			m = hostWeight/(dis*dis+1);
                if (dis > 5)
                {
                    m = 0;   
                }
                dtime = Time.deltaTime;
                


                // The frame is split into fixed steps: a delta of 0.016 gives five 0.003 steps
                // plus a remaining 0.001.
                while (dtime > timeGap)
                {
                    m_lVertices[i].updateVertice(m, timeGap);
                    dtime -= timeGap;
                }
				myVertices[i].y = m_lVertices[i].updateVertice(m,dtime);
				// The nearest vertex's sag reaches the caller, and the caller's starting playerDis
				// acts as a limit.
				if (dis < playerDis)
				{
					playerDis = dis;
					centery = m_lVertices[i].getOffsetY()*transform.localScale.y;
				}
		}
		mesh.vertices = myVertices;
		mesh.RecalculateBounds();
	}

	public void setStableGrounds(List<GameObject> stableGrounds)
	{
		m_stableGrounds = stableGrounds;
	}
	private void initStableGround()
	{
		if (null == m_stableGrounds)
		{
			return;
		}
		int imax = m_stableGrounds.Count;
		Vector3 center;
		Vector3 center2;
		float width;
		float tmp = 1;
		float disb = 1;
		float stableRate = 1;
		for (int j=0;j<vertCount;++j)
		{
			stableRate = 1;
			for (int i=0;i<imax;++i)
			{
				center = m_stableGrounds[i].transform.position;
				width = m_stableGrounds[i].transform.localScale.x*0.5f/transform.localScale.x;
				center2 = (center - transform.position)/transform.localScale.x;
				disb = Mathf.Abs(vertices[j].x-center2.x) ;
				dis = (disb-width);
				
				// The rate is 0 inside a stable ground and rises as a square out to
				// m_stableBorder. With border 1, a vertex 0.5 outside gets 0.25, and the lowest
				// rate across grounds is kept.
				if (dis > 0)
				{
					tmp = dis/m_stableBorder;
					if (tmp > 1)
					{
						tmp = 1;
					}
					tmp *= tmp;
				}
				else
				{
					tmp = 0;
				}
				if (stableRate > tmp)
				{
					stableRate  = tmp;
				}
			}
			m_lVertices[j].stableRate = stableRate;
		}
		depth = hostWeight/m_k*m_g;
		
	}
	
}
