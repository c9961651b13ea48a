/*
 * Previews what feeding the selected pets yields and submits the feed. Each add or remove of a pet
 * UID calls updateAward, which sums each pet's drop list by item id and converts the pets' total
 * exp into a count of one item named by a const config. It then hooks the results into m_HeadList
 * in dictionary order, dropping entries past the list's length. Submit sends EAT_PET_DO with the
 * UID list and disables itself, and onEatNoti clears the list and plays a tween queue.
 * onInitWrapper must run before any other call, since it creates both collections.
 */
using System.Collections.Generic;
using com.bridano.v2.item;

namespace CyviDor
{
    public class NPetEatWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        public static int MAX_COUNT = 10;
        public List<ButtonHookWrapper> m_HeadList;
        public UIImageButtonWrapper m_btnSubmit;

        protected List<string> m_eatIDList;//吃的宠物的UID
        protected Dictionary<int, int> m_awardDic; //获得的材料

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);

            UIWrapperHelper.instance.dispose(m_HeadList, false, destroy, true);
            m_HeadList = null;

            UIWrapperHelper.instance.dispose(m_btnSubmit, false, destroy, true);
            m_btnSubmit = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            m_btnSubmit.addListener(this);
            m_eatIDList = new List<string>();
            m_awardDic = new Dictionary<int, int>();
        }

        /// <summary>
        /// Clears the selection and heads and disables submit, but leaves m_awardDic as it was
        /// until the next updateAward.
        /// </summary>
        public void reset()
        {
            m_eatIDList.Clear();
            foreach (var wrapper in m_HeadList)
            {
                wrapper.reset();
            }
            m_btnSubmit.isEnabled = false;
        }

        private void resetList()
        {
            foreach (var wrapper in m_HeadList)
            {
                wrapper.reset();
                wrapper.m_labelTxt.setParam(string.Empty);
            }
        }

        public void onEatNoti()
        {
            m_eatIDList.Clear();
            UITweenerWrapperManager.instance.playTweenerQueueDX("NPetPF", 16, false);
        }

        public void updateAward()
        {
            resetList();
            m_awardDic.Clear();
            // Submit is enabled exactly when at least one UID is selected, whether or not each one
            // still resolves to a pet.
            if (m_eatIDList.Count > 0)
            {
                m_btnSubmit.isEnabled = true;
            }
            else
            {
                m_btnSubmit.isEnabled = false;
            }

            int exp = 0;
            foreach (var uid in m_eatIDList)
            {
                var petItem = AppCC.instance.itemController.getItem(uid);
                if (petItem == null)
                {
                    continue;
                }

                NPetConfigData petConfig = ConfigDataManagerCenter.getInstance().getData(194, petItem.base_id) as NPetConfigData;
                exp += petItem.pet_exp;
                
                // 模拟计算多个宠物吃时候出现的物品个数
                NPetRankConfigData npetRankConfigData = ConfigDataManagerCenter.getNpetConfigBy(petConfig.getRankID(), petItem.pet_rank);
                List<KeyValueVO> itemList = ConsumeUtility.getDropList(npetRankConfigData.getDropID());


                foreach (var vo in itemList)
                {
                    // Zero-count drops are skipped so they take no head slot.
                    if (vo.m_value == 0)
                    {
                        continue;
                    }

                    int tmpValue = 0;
                    // Counts for the same item id add up across pets: one pet dropping 2 of an
                    // item and another dropping 3 gives 5.
                    if (m_awardDic.ContainsKey(vo.m_key))
                    {
                        tmpValue = m_awardDic[vo.m_key];
                    }
                    m_awardDic[vo.m_key] = tmpValue + vo.m_value;
                }
            }

            int id = ConfigDataManagerCenter.getConstConfig(65).getFirstIntValue();
            NPetConfigData nPetItemConfig = ConfigDataManagerCenter.getInstance().getData(194, id) as NPetConfigData;


            // getAddExp must be non-zero. Example: total exp 2500 with 1000 per unit gives 2, and
            // integer division drops the remaining 500. The count adds to any drop count already
            // held for that id.
            int convertCount = nPetItemConfig.getAddExp();
            int count = exp / convertCount;

            if (count > 0)
            {
                int value = 0;
                if (m_awardDic.ContainsKey(id))
                {
                    value = m_awardDic[id];
                }
                m_awardDic[id] = value + count;
            }


            int index = 0;
            // Head order follows the Dictionary's key enumeration, and awards beyond the number of
            // heads are not shown.
            foreach (var iter in m_awardDic.Keys)
            {
                int itemCount = m_awardDic[iter];
                if (index >= m_HeadList.Count)
                {
                    break;
                }
                var head = m_HeadList[index];
                UIUtility.hookLazyObject(iter, itemCount, head, false);
                index++;
            }

        }

        /// <summary>
        /// Returns the field itself, so callers see later additions and clears.
        /// </summary>
        public List<string> getShitList()
        {
            return m_eatIDList;
        }


        /// <summary>
        /// Nothing checks for duplicates here, so adding the same UID twice counts that pet's drops
        /// and exp twice.
        /// </summary>
        public void addEatShit(ClientItem info)
        {
            m_eatIDList.Add(info.item_id);

            updateAward();
        }

        /// <summary>
        /// Only the first occurrence is removed, and the award preview is recomputed only when the
        /// UID was present.
        /// </summary>
        public void removeShit(string uid)
        {
            if (m_eatIDList.Contains(uid))
            {
                m_eatIDList.Remove(uid);

                updateAward();
            }
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(m_btnSubmit))
            {
                ApplicationFacade.getInstance().SendNotification("EAT_PET_DO", m_eatIDList);
                // The button stays disabled until updateAward runs again with a non-empty list.
                m_btnSubmit.isEnabled = false;
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {

        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {

        }
    }
}
