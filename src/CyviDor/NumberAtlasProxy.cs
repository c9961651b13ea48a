/*
 * Caches atlas sprite lookups for names made of a prefix followed by one character, in a map keyed
 * first by prefix and then by character. Assigning a different atlas clears the cache. With no
 * atlas, GetSprite returns null.
 */
using UnityEngine;


using System.Collections.Generic;



namespace CyviDor
{
	public class NumberAtlasProxy 
	{
		protected UIAtlas m_uiAtlas;
		
		//dicSpriteData:key是前缀prefix，value是dicSprite
		public Dictionary<string, Dictionary<char, UISpriteData> > m_dicSpriteData;
		
		//dicSprite，保存："前缀prefix + text+"的sprite对象
		private Dictionary<char, UISpriteData> innerDicSprite;
		
		public NumberAtlasProxy()
		{
			m_dicSpriteData = new Dictionary<string, Dictionary<char, UISpriteData>>();
		}
		
		public UIAtlas uiAltas
		{
			get{
				return m_uiAtlas; 
			}
			set{
				if(m_uiAtlas != value)
				{
					m_uiAtlas = value;
					m_dicSpriteData.Clear();
				}
			}
		}
		
		
		
		public UISpriteData GetSprite(string prefix, char text)
		{
			if(null == m_uiAtlas)
			{
				return null;
			}
			//查询，有没有："前缀prefix + text"开头的名字，没有的再GetSprite
			//没有的情况下，往缓存列表里add，然后return这个sprite
			UISpriteData spriteData =null;
			// On a miss the sprite is looked up by the joined name, so prefix "num_" and '7' gives
			// "num_7". Whatever the atlas returns, null included, is stored, so later calls for
			// that pair skip the atlas.
			if(m_dicSpriteData.TryGetValue(prefix, out innerDicSprite))
			{
				//如果存在了prefix，那么把charText对应的sprite缓存取出来，没有的话再创建，同时存储
				if(false == innerDicSprite.TryGetValue(text, out spriteData))
				{
					spriteData = m_uiAtlas.GetSprite( string.Format("{0}{1}", prefix, text) );
					innerDicSprite.Add(text, spriteData);
				}
				
			}else
			{
				innerDicSprite = new Dictionary<char, UISpriteData>();
				spriteData = m_uiAtlas.GetSprite( string.Format("{0}{1}", prefix, text) );
				innerDicSprite.Add(text, spriteData);
				m_dicSpriteData.Add(prefix, innerDicSprite);
			}
			
			return spriteData;
		}
		
		public void dispose()
		{
			m_uiAtlas = null;
			m_dicSpriteData.Clear();
		}
	}
}
