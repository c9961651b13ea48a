/*
 * One traceable picture for a single magic, whose id is parsed from the object name after
 * "MagicImage". Each line wrapper in m_lineWrapperList pairs by index with a back renderer in
 * m_backWrapperList. Starting a stroke locks the other lines and clears their unfinished strokes;
 * cancelling unlocks every line; completing a line hides its paired back renderer. Once every line
 * reports complete, the guide is notified and PLAY_DRAW_MAGIC_FINISH_ANI is posted with the magic
 * id, which MagicDrawMediator turns into the finish animation.
 */
namespace CyviDor
{
    using PureMVC.Interfaces;
    using System;
    using System.Collections.Generic;

    public class MagicDrawImageWrapper : global::UIParamWrapper, IMagicImageGroupEventListener
    {
        /// <summary>
        /// Parsed in onInitWrapper, so "MagicImage12" gives 12. Any other name suffix makes
        /// int.Parse throw.
        /// </summary>
        protected int m_magicID;
        /// <summary>
        /// Index i in this list and in m_backWrapperList must describe the same line, because
        /// completing line i hides back renderer i.
        /// </summary>
        public List<global::UIDrawingLineWrapper> m_lineWrapperList = new List<global::UIDrawingLineWrapper>();
        public List<global::UIDrawingLineRendererWrapper> m_backWrapperList = new List<global::UIDrawingLineRendererWrapper>();

        public MagicDrawImageWrapper()
        {
        }

        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            global::UIWrapperHelper.instance.dispose<global::UIDrawingLineWrapper>(this.m_lineWrapperList, false, destroy, true);
            this.m_lineWrapperList = null;
            global::UIWrapperHelper.instance.dispose<global::UIDrawingLineRendererWrapper>(this.m_backWrapperList, false, destroy, true);
            this.m_backWrapperList = null;
        }

        protected override void onInitWrapper()
        {
            base.onInitWrapper();
            if (this.m_lineWrapperList.Count > 0)
            {
                int count = this.m_lineWrapperList.Count;
                for (int i = 0; i < count; i++)
                {
                    // The callbacks are wired once here, so only the lines in the list at init
                    // time report drawing events.
                    this.m_lineWrapperList[i].setDrawingStartCallback(new global::UIStatic.UIDelegate<global::UIDrawingLineWrapper>(this.onDrawingStartCallback));
                    this.m_lineWrapperList[i].setDrawingCancelCallback(new global::UIStatic.UIDelegate<global::UIDrawingLineWrapper>(this.onDrawingCancelCallback));
                    this.m_lineWrapperList[i].setDrawingCompleteCallback(new global::UIStatic.UIDelegate<global::UIDrawingLineWrapper>(this.onDrawingCompleteCallback));
                }
            }
            string idStr = base.name.Substring("MagicImage".Length);
            this.m_magicID = int.Parse(idStr);
        }

        /// <summary>
        /// Starting any stroke also reports the MAGIC_DRAW_COMPLETE guide step.
        /// </summary>
        protected void onDrawingStartCallback(global::UIDrawingLineWrapper lineWrapper)
        {
            this.updateDrawingLock(lineWrapper);
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("MAGIC_DRAW_COMPLETE");
        }

        protected void onDrawingCancelCallback(global::UIDrawingLineWrapper lineWrapper)
        {
            this.updateDrawingLock(null);
        }

        /// <summary>
        /// Unlocks every line and hides the back renderer paired with the line just completed. It
        /// calls judgeIsAllFinish only if every line is complete, so an empty list never finishes.
        /// </summary>
        protected void onDrawingCompleteCallback(global::UIDrawingLineWrapper lineWrapper)
        {
            if (this.m_lineWrapperList.Count > 0)
            {
                bool isAllFinish = true;
                int count = this.m_lineWrapperList.Count;
                for (int i = 0; i < count; i++)
                {
                    this.m_lineWrapperList[i].setLockDrawing(false);
                    if (!this.m_lineWrapperList[i].isComplete())
                    {
                        isAllFinish = false;
                    }
                    else if (this.m_lineWrapperList[i].Equals(lineWrapper))
                    {
                        this.m_backWrapperList[i].hide();
                    }
                }
                if (isAllFinish)
                {
                    this.judgeIsAllFinish();
                }
            }
        }

        /// <summary>
        /// With a line given, every other line is locked and its unfinished stroke is wiped, while
        /// finished strokes stay, so only one line is traced at a time. With null, every line is
        /// unlocked.
        /// </summary>
        protected void updateDrawingLock(global::UIDrawingLineWrapper lineWrapper)
        {
            int count = this.m_lineWrapperList.Count;
            for (int i = 0; i < count; i++)
            {
                if ((lineWrapper != null) && !this.m_lineWrapperList[i].Equals(lineWrapper))
                {
                    this.m_lineWrapperList[i].setLockDrawing(true);
                    if (!this.m_lineWrapperList[i].isComplete())
                    {
                        this.m_lineWrapperList[i].clearDrawing();
                    }
                }
                else
                {
                    this.m_lineWrapperList[i].setLockDrawing(false);
                }
            }
        }

        public int getMagicID()
        {
            return this.m_magicID;
        }

        /// <summary>
        /// Shows and redraws every back renderer. showImage calls this when it displays the
        /// picture.
        /// </summary>
        public void updateDetails()
        {
            if (this.m_backWrapperList.Count > 0)
            {
                int count = this.m_backWrapperList.Count;
                for (int i = 0; i < count; i++)
                {
                    this.m_backWrapperList[i].show();
                    this.m_backWrapperList[i].updateDrawing();
                }
            }
        }

        public bool isOtherLineHasLight(int curGroupID)
        {
            return false;
        }

        /// <summary>
        /// Unlocks, un-completes and clears every line and hides every back renderer, so the
        /// picture can be traced again from scratch.
        /// </summary>
        public void reset()
        {
            if (this.m_lineWrapperList.Count > 0)
            {
                int count = this.m_lineWrapperList.Count;
                for (int i = 0; i < count; i++)
                {
                    this.m_lineWrapperList[i].setLockDrawing(false);
                    this.m_lineWrapperList[i].setIsComplete(false);
                    this.m_lineWrapperList[i].clearDrawing();
                }
            }
            if (this.m_backWrapperList.Count > 0)
            {
                int backCount = this.m_backWrapperList.Count;
                for (int j = 0; j < backCount; j++)
                {
                    this.m_backWrapperList[j].hide();
                }
            }
        }

        public void onFinishDraw(MagicImageGroupWrapper wrapper)
        {
        }

        /// <summary>
        /// Sends the guide step and the finish-animation notification carrying this picture's magic
        /// id.
        /// </summary>
        private void judgeIsAllFinish()
        {
            ApplicationControllerCenter.getInstance().guideApplicationcontroller().notifyGuideComplete("MAGIC_DRAW_COMPLETE");
            ApplicationFacade.getInstance().SendNotification("PLAY_DRAW_MAGIC_FINISH_ANI", this.m_magicID);
        }
    }
}
