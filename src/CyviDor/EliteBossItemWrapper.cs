namespace CyviDor
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// One boss head: portrait, name, summed drop rewards, and a click area placed over the boss
    /// model in the scene.
    /// </summary>
    internal class EliteBossItemWrapper : UIParamWrapper, IUIButtonWrapperEventListener
    {
        [HideInInspector]
        public CopyConfigData m_config;
        protected List<int> dropList;
        public UISpriteWrapper m_bossSP;
        public UIImageButtonWrapper m_btnDel;
        public UIImageButtonWrapper m_btnWipe;
        public UILabelWrapper m_nameTxt;
        public List<ButtonHookWrapper> m_itemAwardList;
        public UIImageButtonWrapper m_sceneBtnDelegate;

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_sceneBtnDelegate, false, destroy, true);
            this.m_sceneBtnDelegate = null;
            UIWrapperHelper.instance.dispose(this.m_nameTxt, false, destroy, true);
            this.m_nameTxt = null;
            UIWrapperHelper.instance.dispose(this.m_bossSP, false, destroy, true);
            this.m_bossSP = null;
            UIWrapperHelper.instance.dispose(this.m_btnWipe, false, destroy, true);
            this.m_btnWipe = null;
            UIWrapperHelper.instance.dispose(this.m_btnDel, false, destroy, true);
            this.m_btnDel = null;
            UIWrapperHelper.instance.dispose(this.m_itemAwardList, false, destroy, true);
            this.m_itemAwardList = null;
            this.dropList = null;
        }

        protected override void onInitWrapper()
        {
            this.m_btnDel.addListener(this);
            this.m_btnWipe.addListener(this);
            this.m_sceneBtnDelegate.addListener(this);
        }

        public void onUIButtonWrapperClick(IUIButtonWrapper wrapper)
        {
            if (wrapper.Equals(this.m_btnDel))
            {
                // All three buttons carry the bag's first copy ID, which is set at the end of
                // setDetails.
                int param = (int) wrapper.getParam();
                ApplicationFacade.instance.SendNotification("REMOVE_ELITE_BOSS", param);
            }
            else if (wrapper.Equals(this.m_btnWipe))
            {
                int key = (int) wrapper.getParam();
                this.onClickFunBtn(key);
            }
            else if (wrapper.Equals(this.m_sceneBtnDelegate))
            {
                int num2 = (int) wrapper.getParam();
                ApplicationFacade.instance.SendNotification("ADD_ELITE_BOSS", num2);
            }
        }

        private void onClickFunBtn(int copyID)
        {
            int num = AppCC.instance.copyApplicationController().getEliteDoneCout(copyID);
            int num2 = AppCC.instance.copyApplicationController().getEliteTotleCout(copyID);
            // The wipe is refused when no attempts remain for this copy.
            int num3 = num2 - num;
            if (num3 <= 0)
            {
                AppCC.instance.promptApplicationController().showSimplePromptMessageBox(LanguageConfig.instance.getCommonString(0xe7, new object[0]), PromptDefine.AudioStyle.None);
            }
            else
            {
                ApplicationFacade.getInstance().SendNotification("WIPE_COPY_DO", copyID);
            }
        }

        public void onUIButtonWrapperDoubleClick(IUIButtonWrapper wrapper)
        {
        }

        public void onUIButtonWrapperPress(IUIButtonWrapper wrapper, bool pressed)
        {
        }

        public void reset()
        {
            this.m_bossSP.spriteName = string.Empty;
            foreach (ButtonHookWrapper wrapper in this.m_itemAwardList)
            {
                wrapper.reset();
            }
            this.m_nameTxt.text = string.Empty;
            this.m_btnWipe.hide();
            this.m_sceneBtnDelegate.hide();
        }

        public bool setDetails(CopyBagConfigData copyBagConfig, Vector3 pos, Vector2 size)
        {
            this.reset();
            // The config is taken from the bag's first copy, so m_config.getID() matches the IDs
            // used by the parent view. This requires copyBagConfig to be non-null.
            CopyConfigData data = ConfigDataManagerCenter.getInstance().getData(9, copyBagConfig.getFirstCopyID()) as CopyConfigData;
            this.m_config = data;
            int eliteCopyBagState = AppCC.instance.copyController.getEliteCopyBagState(copyBagConfig.getId());
            if (eliteCopyBagState == 0)
            {
                this.m_sceneBtnDelegate.hide();
            }
            else if ((eliteCopyBagState == 2) || (eliteCopyBagState == 1))
            {
                this.m_sceneBtnDelegate.show();
                int eliteTotleCout = AppCC.instance.copyApplicationController().getEliteTotleCout(copyBagConfig.getFirstCopyID());
                int eliteDoneCout = AppCC.instance.copyApplicationController().getEliteDoneCout(copyBagConfig.getFirstCopyID());
                if (eliteDoneCout >= eliteTotleCout)
                {
                    this.m_sceneBtnDelegate.hide();
                }
                else if (eliteCopyBagState == 2)
                {
                    this.m_btnWipe.show();
                }
            }
            // The delegate is positioned only when it is visible, that is, when the bag is open
            // and has attempts left.
            if (this.m_sceneBtnDelegate.visible)
            {
                this.updateSceneDelegatePosition(pos, size.x, size.y);
            }
            string resName = string.Empty;
            string str2 = ResourcePath.getCopyBossAtlasPath(ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBossAtlasIDByBossId(data.getBossID(), ref resName));
            UIAtlas resource = ApplicationControllerCenter.getInstance().loadApplicationController().startLoadNow<UIAtlas>(LoadApplicationController.LoadAssetType.Atlas, str2, str2, false, false, false);
            this.m_bossSP.atlas = resource;
            this.m_bossSP.spriteName = resName;
            this.m_nameTxt.text = data.getCopyName();
            if (this.dropList == null)
            {
                this.dropList = new List<int>();
            }
            else
            {
                this.dropList.Clear();
            }
            // Sums the amount of each item across all drop bags. For example, two bags each giving
            // 5 of item 100 show 10.
            Dictionary<int, int> dictionary = new Dictionary<int, int>();
            List<int> dropBag = data.getDropBag();
            foreach (int num3 in dropBag)
            {
                List<KeyValueVO> list = ConsumeUtility.getDropList(num3, -1, -1);
                foreach (KeyValueVO edvo in list)
                {
                    int num7 = 0;
                    if (dictionary.ContainsKey(edvo.m_key))
                    {
                        num7 = dictionary[edvo.m_key];
                    }
                    dictionary[edvo.m_key] = num7 + edvo.m_value;
                }
            }
            int num8 = 0;
            // Fills hook slots in dictionary order. Entries beyond the slot count are not shown.
            foreach (int num9 in dictionary.Keys)
            {
                int num10 = dictionary[num9];
                if (num8 >= this.m_itemAwardList.Count)
                {
                    break;
                }
                ButtonHookWrapper wrapper = this.m_itemAwardList[num8];
                UIUtility.hookLazyObjectWithWords(num9, num10.ToString(), wrapper);
                num8++;
            }
            this.m_btnDel.setParam(copyBagConfig.getFirstCopyID());
            this.m_btnWipe.setParam(copyBagConfig.getFirstCopyID());
            this.m_sceneBtnDelegate.setParam(copyBagConfig.getFirstCopyID());
            return true;
        }

        protected void updateSceneDelegatePosition(Vector3 pos, float width, float height)
        {
            Vector3 zero = Vector3.zero;
            Vector3 vector2 = Vector3.zero;
            // Projects the model's foot and its top (pos + height) into UI space, and uses the
            // on-screen height as the button height.
            UIUtility.worldToUIPosition(pos, ref zero, true, true);
            UIUtility.worldToUIPosition(pos + new Vector3(0f, height, 0f), ref vector2, true, true);
            this.m_sceneBtnDelegate.transform.position = new Vector3(zero.x, zero.y, 0f);
            float num = vector2.y - zero.y;
            float num2 = height;
            // The width is twice the model width, scaled by the same ratio from world to UI that
            // the height uses.
            float f = width * 2f;
            float num4 = (num / num2) * f;
            this.m_sceneBtnDelegate.width = (int) UIWrapperLayout.instance.globalToPixel(num4);
            this.m_sceneBtnDelegate.height = (int) UIWrapperLayout.instance.globalToPixel(num);
        }

        public void updateDetails(bool open, Vector3 pos, Vector2 size)
        {
            if (open)
            {
                this.m_sceneBtnDelegate.show();
                this.updateSceneDelegatePosition(pos, size.x, size.y);
            }
            else
            {
                this.m_sceneBtnDelegate.hide();
            }
        }
    }
}
