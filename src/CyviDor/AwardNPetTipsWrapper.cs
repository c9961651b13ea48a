// Project class (written from its callers SpritePromotView/SpritePromptMediator and its sibling NPetTipsWrapper): the pop-up part that shows a pet just won.
using com.bridano.v2.item;

namespace CyviDor
{
    /// <summary>
    /// Shows one awarded pet (KeyValueVO from NPetGambleAwardWrapper: m_param is the pet item uid).
    /// The avatar's param holds the rendered model id, which the mediator uses to release the
    /// render texture.
    /// </summary>
    public class AwardNPetTipsWrapper : UIWrapper
    {
        public UIRenderHookWrapper m_petAvatar;
        public UILabelWrapper m_petNameLabel;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(m_petAvatar, false, destroy, true);
            m_petAvatar = null;
            UIWrapperHelper.instance.dispose(m_petNameLabel, false, destroy, true);
            m_petNameLabel = null;
        }

        public void setDetails(KeyValueVO vo)
        {
            if (vo == null)
            {
                return;
            }
            ClientItem item = AppCC.instance.itemController.getItem(vo.m_param);
            if (item == null)
            {
                return;
            }
            NPetConfigData npc = CDMC.instance.getData(194, item.base_id) as NPetConfigData;
            if (npc != null)
            {
                int modelID = npc.getConfigID((int)item.pet_rank);
                AppCC.instance.textureRenderApplicationController().trySetRenderTextureByModelID(modelID, m_petAvatar);
                m_petAvatar.setParam(modelID);
            }
            ItemConfigData icd = ConfigDataManagerCenter.getItemConfig(item.base_id);
            if (icd != null && m_petNameLabel != null)
            {
                m_petNameLabel.text = icd.getPetHtmlName((int)item.pet_rank);
            }
            show();
        }
    }
}
