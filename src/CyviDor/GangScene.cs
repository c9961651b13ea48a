/*
 * Places gang members' vehicle models and name headers at fixed spots in the gang scene.
 * updateMemberAvatars asks the gang controller for three member groups and fills the boat, car and
 * airship spot lists in turn. Each entry's cloth config leads to a model, which is instantiated at
 * the next free spot and given a pooled name header. Headers are tracked so onUnInit can return
 * them to the pool; the instantiated models are not tracked here.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor{
	public class GangScene : MonoBehaviour ,ISceneCustomPartData{
		public List<Transform> boatSpots = new List<Transform>();
		public List<Transform> carSpots = new List<Transform>();
		public List<Transform> airshipSpots = new List<Transform>();

		/// <summary>
		/// Pooled headers handed out by initHeader; onUnInit recycles them and clears the list.
		/// </summary>
		List<RoleHeaderSprite> m_headers = new List<RoleHeaderSprite>();
		public virtual void onInit()
		{
			
		}
		
		public virtual void onPrepared() {
		}
		
		/// <summary>
		/// Returns every tracked header to the pool, then clears the list so a repeated call does
		/// nothing.
		/// </summary>
		public virtual void onUnInit()
		{
			if(m_headers.Count>0){
				int icount=m_headers.Count;
				for(int i =0 ; i < icount ; i++){
					PrefabPoolManager.instance.header.recycle(m_headers[i]);
				}
				m_headers.Clear();
			}
		}

		public void updateMemberAvatars(){
			List<KeyValueVO> vo = ApplicationControllerCenter.getInstance().gangController.getTopAvatarMember(2);
			showGangCarriers(vo, boatSpots);
			vo = ApplicationControllerCenter.getInstance().gangController.getTopAvatarMember(3);
			showGangCarriers(vo, carSpots);
			vo = ApplicationControllerCenter.getInstance().gangController.getTopAvatarMember(4);
			showGangCarriers(vo, airshipSpots);
		}

		/// <summary>
		/// A null or empty list leaves the spots empty.
		/// </summary>
		protected void showGangCarriers(List<KeyValueVO> list,List<Transform> spots){
			if(list == null || list.Count <= 0){
				return;
			}
			RoleClothConfigData config=null;
			BoatModelConfigData bdata = null;
			int spotCount = 0;
			UnityEngine.Object prefab = null;
			GameObject boat = null;
			int icount=list.Count;
			// Walks the entries in order until the spots run out. An entry with missing cloth
			// config, model data or prefab is skipped without using a spot. For example, 5 entries
			// for 3 spots with one missing prefab can still fill all 3 spots.
			for(int i =0; i < icount ; i++){
				if(spotCount >= spots.Count){
					break;
				}
				// The entry's m_value is the cloth config id, and that config's avatar id indexes
				// the model table.
				config=ConfigDataManagerCenter.getInstance().getData(57,list[i].m_value) as RoleClothConfigData;
				if(config == null){
					continue;
				}
				bdata = ConfigDataManagerCenter.getInstance().getData(133, config.getAvatarID()) as BoatModelConfigData;
				if(bdata == null){
					continue;
				}
				prefab = ApplicationControllerCenter.getInstance().playerApplicationController().getModelPrefab(bdata.getModel(),bdata.getModel(),CacheManager.CacheLevel.None);
				if(prefab == null){
					continue;
				}
				boat = Instantiate(prefab) as GameObject;				
				boat.SetActive(true);
				boat.transform.position = spots[spotCount].transform.position;
				initHeader(list[i],boat.GetComponent<RoleSpriteConfig>());
				spotCount ++;
			}
		}
		
		/// <summary>
		/// Does nothing if the model has no RoleSpriteConfig. Otherwise it takes a pooled header,
		/// shows only the name and title, sets the name from m_param and places the header above
		/// the model.
		/// </summary>
		protected void initHeader(KeyValueVO vo,RoleSpriteConfig config)
		{
			if(config == null){
				return ;
			}
			RoleHeaderSprite headerSprite = PrefabPoolManager.instance.header.request();	
			headerSprite.show();
			
			// Every header gets the same name, built from the local uid.
			headerSprite.name = StringUtils.combine(GameCommonInfo.MY_UID,"Header");
			headerSprite.transform.position = Vector3.zero;
			headerSprite.transform.localScale = Vector3.one;
			headerSprite.nameLabel.setLabelTextureUpdateCallback(null);
			headerSprite.showRoleHp(false);
			headerSprite.showRoleLv(false);
			headerSprite.showRoleStateIcon(false);
			headerSprite.showRolePrompt(false);
			headerSprite.showRoleName(true);
			headerSprite.showRoleTitle(true);
			headerSprite.showBattleStatusIcon(false);
			headerSprite.setRoleName(vo.m_param);
			headerSprite.nameLabel.updateTextureAtOnce();
		
			// The header sits above the model position, raised by the model height plus the shared
			// header offset.
			headerSprite.transform.position = config.transform.position + new Vector3(0,config.getHeight() + SPlayerHeaderInfo.m_headerOffsetY,0);
			
			m_headers.Add(headerSprite);
		}
	}
} // end of namespace CyviDor
