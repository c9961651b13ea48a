/*
 * Shows one pet equipment slot: the item's level, its rank, an attribute icon, a quality
 * background, a lock and a hint sprite. Each of the three public fill methods calls reset first,
 * so nothing from the previously shown item survives. The fill methods then look up item, pet,
 * rank and enhance config rows and write labels and sprite names. setOtherDetails takes a
 * ClientItem directly, while setStoneDetails and setDetails fetch one by uid from the item
 * controller. setDetails also checks the player level against the slot's open level to drive the
 * lock.
 */
using UnityEngine;

namespace CyviDor
{
	public class NPetEquipItemWrapper : ButtonHookWrapper
	{
		public UILabelWrapper m_levelLabel;

		public UISpriteWrapper m_attrSp;

		public PlusNumWrapper m_rankWrapper;

		public UISpriteWrapper m_lockSP;

		public UIEffectHookWrapper m_effect;

		public UISpriteWrapper m_rankSP;

		public UILabelWrapper m_rankLabel;

		public UISpriteWrapper m_equipType;

		/// <summary>
		/// Holds the item_id of the item on display; reset sets it to empty.
		/// </summary>
		[HideInInspector]
		public string m_uid;

		/// <summary>
		/// Runs the base disposal first, then disposes each child wrapper and nulls the field, so
		/// the slot keeps no references to released widgets.
		/// </summary>
		protected override void onDispose (bool destroy)
		{
			base.onDispose (destroy);
			UIWrapperHelper.instance.dispose (m_lockSP, false, destroy, true);
			m_lockSP = null;
			UIWrapperHelper.instance.dispose (m_levelLabel, false, destroy, true);
			m_levelLabel = null;
			UIWrapperHelper.instance.dispose (m_rankSP, false, destroy, true);
			m_rankSP = null;
			UIWrapperHelper.instance.dispose (m_rankLabel, false, destroy, true);
			m_rankLabel = null;
			UIWrapperHelper.instance.dispose (m_attrSp, false, destroy, true);
			m_attrSp = null;
			UIWrapperHelper.instance.dispose (m_rankWrapper, false, destroy, true);
			m_rankWrapper = null;
			UIWrapperHelper.instance.dispose (m_effect, false, destroy, true);
			m_effect = null;
			UIWrapperHelper.instance.dispose (m_equipType, false, destroy, true);
			m_equipType = null;
		}

		protected override void onInitWrapper ()
		{
			base.onInitWrapper ();
            if (m_effect != null)
                m_effect.setParam (0);
		}

		private void showEquipType ()
		{
			// Uses UnityEngine.Object's implicit bool, which is false both for a null reference
			// and for a destroyed object.
			if (m_equipType)
			{
				m_equipType.show ();
			}
		}

		private void hideEquipType ()
		{
			if (m_equipType)
			{
				m_equipType.hide ();
			}
		}

		/// <summary>
		/// Returns the slot to its empty look: equip-type icon shown, level text empty, rank and
		/// attribute hidden, plain background, empty param and uid, effect param 0, and the hint
		/// sprite hidden.
		/// </summary>
		public void reset ()
		{
			base.reset ();
            showEquipType();
            m_levelLabel.text = string.Empty;
			m_rankWrapper.hide ();
			m_attrSp.hide ();
			base.setParam (string.Empty);
			m_bgSP.spriteName = "pet_equip_bg";
            if (m_effect != null)
                m_effect.setParam (0);
			m_uid = string.Empty;
			if (m_SP != null)
				m_SP.hide ();
			if (m_rankSP != null)
				m_rankSP.hide ();
		}

		protected override void onWrapperInitialized ()
		{
			base.onWrapperInitialized ();
		}

		/// <summary>
		/// The background follows the key. For example, key 0 gives "pet_equip_bg" and key 1234
		/// gives "pet_equip_bg2", so any real item id selects the second sprite.
		/// </summary>
		public void setHookData (int key, int pet_rank)
		{
			UIUtility.hookPetData (key, string.Empty, this, pet_rank);
			if (key > 0) {
				m_bgSP.spriteName = "pet_equip_bg2";
			} else {
				m_bgSP.spriteName = "pet_equip_bg";
			}
		}

		/// <summary>
		/// Unlike the other fill methods, this stores the whole ClientItem as the param, not its
		/// item_id. A base_id of 0 or less leaves the slot in its reset state, except that param
		/// and uid are already set.
		/// </summary>
		public void setOtherDetails (com.bridano.v2.item.ClientItem info)
		{
			reset ();
			base.setParam (info);
			m_uid = info.item_id;
			if (info.base_id <= 0) {
				return;
			}
			ItemConfigData data = ConfigDataManagerCenter.getItemConfig (info.base_id);
			NPetConfigData petData = ConfigDataManagerCenter.getInstance ().getData (194, info.base_id) as NPetConfigData;
			NPetRankConfigData rankData = ConfigDataManagerCenter.getNpetConfigBy (petData.getRankID (), info.pet_rank);
			if (m_SP != null) {
				m_SP.show ();
				m_SP.spriteName = StringUtils.combine ("bg_npet", data.getQuality ());
			}
			// Derives the level from pet_exp through the enhance table and writes it back into the
			// caller's item. When no row matches, the level falls back to 1.
			NPetEnhanceConfigData levelData = ConfigDataManagerCenter.getConfigByExp (petData.getEnhanceID (), info.pet_exp);
			if (levelData != null) {
				info.pet_lv = levelData.getLevel ();
			} else {
				info.pet_lv = 1;
			}
            m_levelLabel.text = string.Empty;
            // The rank label shows pet_rank minus one, so rank 1 shows "0" and rank 3 shows "2".
            // The plus-number widget shows the level instead.
            int value = info.pet_rank - 1;
            m_rankWrapper.setPlusNum(info.pet_lv);
			m_rankLabel.text = value.ToString ();
			m_rankSP.show ();
			int color = petData.getAttrType ();
			m_attrSp.spriteName = StringUtils.combine ("icon_pkAttr_", color);
			// base_id is positive at this point, so this always picks the "pet_equip_bg2"
			// background.
			setHookData (info.base_id, info.pet_rank);
			m_rankWrapper.show ();
			m_attrSp.show ();
			hideEquipType ();
		}

		/// <summary>
		/// A uid that matches no item leaves the slot reset. Here pet_lv is used as stored, without
		/// recomputing it from experience.
		/// </summary>
		public void setStoneDetails (string uid, int slot)
		{
			reset ();
			com.bridano.v2.item.ClientItem info = AppCC.instance.itemController.getItem (uid);
			if (info == null) {
				return;
			}
			base.setParam (info.item_id);
			m_uid = info.item_id;
			ItemConfigData data = ConfigDataManagerCenter.getItemConfig (info.base_id);
			NPetConfigData petData = ConfigDataManagerCenter.getInstance ().getData (194, info.base_id) as NPetConfigData;
			NPetRankConfigData rankData = ConfigDataManagerCenter.getNpetConfigBy (petData.getRankID (), info.pet_rank);
            m_levelLabel.text = string.Empty;
            int value = info.pet_rank - 1;
            m_rankWrapper.setPlusNum(info.pet_lv);
			m_rankLabel.text = value.ToString ();
			m_rankSP.show ();
			int color = petData.getAttrType ();
			m_attrSp.spriteName = StringUtils.combine ("icon_pkAttr_", color);
			setHookData (info.base_id, info.pet_rank);
			m_rankWrapper.show ();
			m_attrSp.show ();
			hideEquipType ();
			// m_SP acts as a hint marker here. It is shown when the controller check for this uid
			// returns true and hidden otherwise.
			bool hasBetter = AppCC.instance.uiController.canNPetHasBetterStoneOrCanEquipStoneBy (uid);
			if (hasBetter) {
				m_SP.show ();
			} else {
				m_SP.hide ();
			}
		}

		/// <summary>
		/// Lock state is set first. For example, with an open level of 30 and a player level of 25,
		/// the lock is shown and the equip-type icon is hidden. The open level is stored on the
		/// lock sprite in both cases.
		/// </summary>
		public void setDetails (string uid, int slot)
		{
			reset ();
			NPetSlotConfigData slot_config = CDMC.instance.getData (198, slot) as NPetSlotConfigData;
			int lv = AppCC.instance.myPlayerController.getRoleData ().getLevel ();
			if (lv < slot_config.getOpenLv ()) {
				hideEquipType ();
				m_lockSP.show ();
			} else {
				m_lockSP.hide ();
			}
			m_lockSP.setParam (slot_config.getOpenLv ());
			com.bridano.v2.item.ClientItem info = AppCC.instance.itemController.getItem (uid);
			// For an empty slot, the hint sprite is shown only when the controller reports
			// something equippable for this slot index. Otherwise the slot stays reset.
			if (info == null) {
				bool hasAnyBetter = AppCC.instance.uiController.hasCanEquipPeBy (slot);
				if (hasAnyBetter) {
					m_SP.show ();
				}
				return;
			}
			base.setParam (info.item_id);
			m_uid = info.item_id;
			ItemConfigData data = ConfigDataManagerCenter.getItemConfig (info.base_id);
			NPetConfigData petData = ConfigDataManagerCenter.getInstance ().getData (194, info.base_id) as NPetConfigData;
			NPetRankConfigData rankData = ConfigDataManagerCenter.getNpetConfigBy (petData.getRankID (), info.pet_rank);
            m_levelLabel.text = string.Empty;
            int value = info.pet_rank - 1;
            m_rankWrapper.setPlusNum(info.pet_lv);
			m_rankLabel.text = value.ToString ();
			m_rankSP.show ();
			int color = petData.getAttrType ();
			m_attrSp.spriteName = StringUtils.combine ("icon_pkAttr_", color);
			setHookData (info.base_id, info.pet_rank);
			m_rankWrapper.show ();
			m_attrSp.show ();
			hideEquipType ();
			// This branch only ever shows the hint, because reset has already hidden it.
			bool hasBetter = AppCC.instance.uiController.hasBsetQualityNPet (uid);
			if (hasBetter) {
				m_SP.show ();
			}
		}
	}
}
