/*
 * Builds one map record from an XML element: its name and type, a top-left and bottom-right
 * corner, a UI view size, three integer ID lists and an optional border, all exposed through plain
 * getters. The constructor derives the scene width and height from the two corners only after both
 * are parsed. Every field is set once, in the constructor, and is not changed afterwards by the
 * code here.
 */
using System.Security;
using System.Collections.Generic;
using UnityEngine;

namespace CyviDor
{
public class MapConfigData : BaseXmlConfigData
{
	public static int TYPE_CITY = 1;
	public static int TYPE_SEA = 2;
	
	protected string m_name;
	protected Vector2 m_topLeft = new Vector2() ;
	protected Vector2 m_bottonRight = new Vector2();
	protected float width;
	protected float height;
	protected List<int> m_npcList;
	protected List<int> m_chuanSongNpcList;
	protected List<int> m_boxList;
	protected int m_mapType;
	
	protected Vector2 m_widthHeightUI;
	
	protected bool m_hasBorder;

    protected Vector4 m_border = Vector4.zero;
	
	public MapConfigData( SecurityElement xmlObj )
		: base( xmlObj )
	{
		m_name = xmlObj.Attribute( "name" );
		
		// int.Parse throws if the type attribute is absent or not a whole number, so the whole
		// record fails to build.
		m_mapType = int.Parse( xmlObj.Attribute( "type" ) );
		
		List<float> temp = new List<float>();
		
		//左上位置
		ConfigDataUtility.parseMultiValueFloat( xmlObj.Attribute( "topleft" ), ref temp );
		
		// The parsed list must hold at least two numbers; fewer makes the index read throw, and
		// any extra numbers are ignored.
		m_topLeft.x = temp[ 0 ];
		m_topLeft.y = temp[ 1 ];
		
		//不规则地图AOI的UI视图大小
		temp = new List<float>();
		ConfigDataUtility.parseMultiValueFloat( xmlObj.Attribute( "width_height" ), ref temp );
		
		m_widthHeightUI.x = temp[ 0 ];
		m_widthHeightUI.y = temp[ 1 ];
		
		m_npcList = new List<int>();
		string strtemp = xmlObj.Attribute( "map_npcs" );		
		// An empty attribute skips the parser, so the list stays empty rather than null and
		// callers can iterate it without a check.
		if( !strtemp.Equals( string.Empty ) )
		{
			ConfigDataUtility.parseMultiValueInt( strtemp, ref m_npcList );
		}
		
		m_boxList = new List<int>();
		strtemp = xmlObj.Attribute( "map_npcs_box" );		
		if( !strtemp.Equals( string.Empty ) )
		{
			ConfigDataUtility.parseMultiValueInt( strtemp, ref m_boxList );
		}
		
		m_chuanSongNpcList = new List<int>();
		strtemp = xmlObj.Attribute( "chuan_song_npcs" );
		if( !strtemp.Equals( string.Empty ) )
		{
			ConfigDataUtility.parseMultiValueInt( strtemp, ref m_chuanSongNpcList );
		}
		
		//右下位置
		temp = new List<float>();
		ConfigDataUtility.parseMultiValueFloat( xmlObj.Attribute( "bottomright" ), ref temp );
				
		m_bottonRight.x = temp[ 0 ];
		m_bottonRight.y = temp[ 1 ];
			
		// Worked example: topleft "0,100" and bottomright "200,0" give width 200 and height 100; a
		// bottom-right y above the top-left y would make height negative.
		width = ( m_bottonRight.x - m_topLeft.x );
		height = ( m_topLeft.y - m_bottonRight.y );
		
		// hasBorder() reports whatever parseVector4 returns, while m_border starts at Vector4.zero
		// before the call.
		m_hasBorder = ConfigDataUtility.parseVector4( ConfigDataUtility.getXmlAttribute( xmlObj, "border" ), ref m_border );
	}
	
	public string getName()
	{
		return m_name;
	}
	
	public float getUIWidht()
	{
		return m_widthHeightUI.x;
	}
	
	public float getUIHeight()
	{
		return m_widthHeightUI.y;
	}
	
	public int getmapType()
	{
		return m_mapType;	
	}
	
	/// <summary>
	/// The same list object is returned each time, so a caller that edits it changes what every
	/// later caller sees.
	/// </summary>
	public List<int> getNPCList()
	{
		return m_npcList;
	}
	
	public List<int> getBoxList()
	{
		return m_boxList;
	}
	
	public List<int> getChuanSongNPCList()
	{
		return m_chuanSongNpcList;
	}
	
	public float getSceneWidth()
	{
		return width;	
	}
	
	public float getSceneHeight()
	{
		return height;	
	}
	
	public Vector2 getTopLeft()
	{
		return m_topLeft;	
	}
	
	public Vector2 getBottmRight()
	{
		return m_bottonRight;	
	}

	public bool hasBorder()
	{
		return m_hasBorder;
	}
	
	public Vector4 getBorder()
	{
		return m_border;
	}
}
}
