/*
 * Debug GUI button that equips test weapon parts on the current player. It sets a weapon property
 * level, then calls ChangeAvatar with each positive part id. Finally it updates the skin with a
 * key made from the model ID plus each part id.
 */
using UnityEngine;

public class Scene_02ChangeWeapon : MonoBehaviour 
{
	// 测试能力属性
	public int nProperty		= 1;
	public int nPropertyLevel 	= 1;

	// 武器
	public int	m_nBaojian01	= 0;
	public int	m_nBaojian02	= 0;
	public int	m_nBaojian03	= 0;
	public int	m_nBaojian04	= 0;

	void Start()
	{
		
	}
	
	void Update() 
	{
	}
	
	void OnGUI()
	{
		global::IPlayer ipPlayer = CyviDor.ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer();
		
		if(GUI.Button(new Rect(500, 350, 100, 50), "大宝剑1"))
		{
			// 武器效果
			// 设置能力属性等级
			ipPlayer.setWeaponPropertyLevel(nProperty, nPropertyLevel);
			
			string strSkin = ipPlayer.getRoleData().getRealModelID().ToString();
			
			if(m_nBaojian01 > 0)
			{
				// 切换部位
				ipPlayer.ChangeAvatar (m_nBaojian01);
				
				// Parts join in slot order. For example, model 100 with parts 5 and 7 in slots 1
				// and 3 gives "100_5_7"; zero or negative slots are skipped.
				strSkin = strSkin + "_" + m_nBaojian01.ToString();
			}
			if(m_nBaojian02 > 0)
			{
				// 切换部位
				ipPlayer.ChangeAvatar (m_nBaojian02);
				
				strSkin = strSkin + "_" + m_nBaojian02.ToString();
			}
			if(m_nBaojian03 > 0)
			{
				// 切换部位
				ipPlayer.ChangeAvatar (m_nBaojian03);
				
				strSkin = strSkin + "_" + m_nBaojian03.ToString();
			}
			if(m_nBaojian04 > 0)
			{
				// 切换部位
				ipPlayer.ChangeAvatar (m_nBaojian04);
				
				strSkin = strSkin + "_" + m_nBaojian04.ToString();
			}
			
			// 更新武器SKIN
			ipPlayer.updateSkin(strSkin);
		}
	}
}
