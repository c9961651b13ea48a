/*
 * Holds the quiz screen's widgets and redraws them on request from DaTiMediator, which calls init
 * once after finding the component, reset each time the window is prepared, and the state, detail,
 * countdown and result methods after progress and countdown messages. setState picks a tween queue
 * for the phase, setDetails fills the question and answer text, and setMyRightCount paints one
 * cell per question from a list of -1, 0 and 1 values. The cells are read in list order, so cell i
 * always stands for question i + 1. Every method reads the public widget fields, so they must be
 * assigned before init and cannot be used after onDispose.
 */
namespace CyviDor
{
    using com.bridano.v2.copy;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// View for the quiz: question and answer text, countdowns, and one result cell per question.
    /// </summary>
    public class DaTiView : UIWrapper
    {
        /// <summary>
        /// Shared by two countdowns: updateActivityStartCD and the end phase of updateCD both
        /// overwrite its label text, while the mediator decides whether it is shown.
        /// </summary>
        public TextFieldWrapper m_infoTxt;
        public CountDownWrapper countDown;
        public TextFieldWrapper m_questionTxt;
        public TextFieldWrapper m_answerTxt;
        public TextFieldWrapper m_answerCountDonw;
        public TextFieldWrapper m_nextTxt;
        public UIWrapper m_myResultCon;
        /// <summary>
        /// Each cell uses m_label for its number, m_bgSP for the background and m_SP for the result
        /// icon.
        /// </summary>
        public List<TextFieldWrapper> m_resultList;

        /// <summary>
        /// Each wrapper is disposed and its field set to null, so any later call to reset, setState
        /// or the other methods would fail on a null field.
        /// </summary>
        protected override void onDispose(bool destroy)
        {
            base.onDispose(destroy);
            UIWrapperHelper.instance.dispose(this.m_questionTxt, false, destroy, true);
            this.m_questionTxt = null;
            UIWrapperHelper.instance.dispose(this.m_answerTxt, false, destroy, true);
            this.m_answerTxt = null;
            UIWrapperHelper.instance.dispose(this.m_answerCountDonw, false, destroy, true);
            this.m_answerCountDonw = null;
            UIWrapperHelper.instance.dispose(this.m_nextTxt, false, destroy, true);
            this.m_nextTxt = null;
            UIWrapperHelper.instance.dispose(this.m_myResultCon, false, destroy, true);
            this.m_myResultCon = null;
            UIWrapperHelper.instance.dispose<TextFieldWrapper>(this.m_resultList, false, destroy, true);
            this.m_resultList = null;
            UIWrapperHelper.instance.dispose(this.m_infoTxt, false, destroy, true);
            this.m_infoTxt = null;
            UIWrapperHelper.instance.dispose(this.countDown, false, destroy, true);
            this.countDown = null;
        }

        public void init()
        {
            // Starting from the reset state means the first window shows only numbered grey cells
            // and no texts.
            this.reset();
        }

        public void reset()
        {
            // Hiding m_myResultCon here matters because setDetails plays the panel tween only
            // while the panel is hidden, so after a reset the panel animates in again on the next
            // message.
            this.m_infoTxt.hide();
            this.m_questionTxt.hide();
            this.m_answerTxt.hide();
            this.m_nextTxt.hide();
            this.m_myResultCon.hide();
            // Cells are numbered from 1 and shown grey with their number until a result is known.
            int cellNumber = 1;
            // For example the third cell ends up with label "3", a grey "cell_1" background and
            // its icon hidden.
            using (List<TextFieldWrapper>.Enumerator enumerator = this.m_resultList.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    TextFieldWrapper resultCell = enumerator.Current;
                    resultCell.m_SP.hide();
                    UIUtility.grayColorUISprite(resultCell.m_bgSP);
                    resultCell.m_label.show();
                    resultCell.m_label.text = cellNumber.ToString();
                    resultCell.m_bgSP.spriteName = "cell_1";
                    cellNumber++;
                }
            }
        }

        /// <summary>
        /// Writes a fixed start text into the info label and hands the remaining count to the
        /// countdown widget; the mediator calls it only while the activity is in the prepared
        /// state.
        /// </summary>
        public void updateActivityStartCD(int cd)
        {
            this.m_infoTxt.m_label.text = LanguageConfig.instance.getCommonString(0x74f, new object[0]);
            this.countDown.setCountDownMC(cd);
        }

        /// <summary>
        /// A Start status, or any value not named here, changes no text at all.
        /// </summary>
        public void updateCD(int cd, kAnswerCopyProgressStatus status)
        {
            // During the answer phase the countdown text is left as it is; in the end phase the
            // countdown uses the info text instead of the answer countdown.
            if (status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatusQuestion)
            {
                this.m_answerCountDonw.m_label.text = cd.ToString();
            }
            else if (status != kAnswerCopyProgressStatus.kAnswerCopyProgressStatus_Answer)
            {
                if (status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatusEnd)
                {
                    this.m_infoTxt.m_label.text = LanguageConfig.instance.getCommonString(0x755, new object[0]);
                    this.countDown.setCountDownMC(cd);
                }
            }
        }

        /// <summary>
        /// Both texts are hidden first, so what shows next depends only on the tween queue that
        /// plays.
        /// </summary>
        public void setState(kAnswerCopyProgressStatus status)
        {
            this.m_questionTxt.hide();
            this.m_answerTxt.hide();
            // Tween queues 2, 3 and 4 belong to the question, answer and end phases; any other
            // status only hides the texts.
            if (status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatusQuestion)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("DaTiPF", 2, null, false, null, null, true, false);
            }
            else if (status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatus_Answer)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("DaTiPF", 3, null, false, null, null, true, false);
            }
            else if (status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatusEnd)
            {
                UITweenerWrapperManager.instance.playTweenerQueue("DaTiPF", 4, null, false, null, null, true, false);
            }
        }

        /// <summary>
        /// The catalog, question and result strings are copied from every message whatever its
        /// status; the mediator calls this after each progress message.
        /// </summary>
        public void setDetails(MessageAnswerCopyProgressNoti msg)
        {
            this.m_questionTxt.m_label.text = msg.catalog;
            this.m_questionTxt.m_content.text = msg.question;
            this.m_answerTxt.m_label.text = msg.result;
            // Any positive answer gets the first icon; 0 or a negative answer gets the second.
            if (msg.answer > 0)
            {
                this.m_answerTxt.m_SP.spriteName = StringUtils.combine("ooooo", new object[0]);
            }
            else
            {
                this.m_answerTxt.m_SP.spriteName = StringUtils.combine("xxxxx", new object[0]);
            }
            switch (msg.status)
            {
                case kAnswerCopyProgressStatus.kAnswerCopyProgressStatusQuestion:
                case kAnswerCopyProgressStatus.kAnswerCopyProgressStatus_Answer:
                case kAnswerCopyProgressStatus.kAnswerCopyProgressStatusEnd:
                {
                    // This check repeats the case labels, so a Start or unknown status skips the
                    // panel tween and reaches no return inside the switch.
                    if (((msg.status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatusQuestion) || (msg.status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatus_Answer)) || (msg.status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatusEnd))
                    {
                        // The results panel tween plays only while the panel is hidden, so it does
                        // not restart on every message.
                        if (!this.m_myResultCon.visible)
                        {
                            UITweenerWrapperManager.instance.playTweenerQueue("DaTiPF", 8, null, false, null, true, false, false);
                        }
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// For example rightList [1, 0, -1] with progress 2 in the question phase gives cell 1 the
        /// right icon, cell 2 the wrong icon with the "cell_2" highlight, and cell 3 grey with its
        /// number. Cells past the end of rightList are not touched and keep their earlier look.
        /// </summary>
        public void setMyRightCount(List<int> rightList, int curProgress, kAnswerCopyProgressStatus status)
        {
            // Progress 0 gives -1 here, and the highlight below is then skipped.
            int curIndex = curProgress - 1;
            // Entries past the number of cells are ignored. An entry that is not -1, 0 or 1 keeps
            // its earlier look, apart from the background sprite.
            for (int i = 0; i < rightList.Count; i++)
            {
                if (i >= this.m_resultList.Count)
                {
                    break;
                }
                TextFieldWrapper wrapper = this.m_resultList[i];
                // Resetting every listed cell to "cell_1" clears the highlight left on the
                // previous question before the current one is marked below.
                wrapper.m_bgSP.spriteName = "cell_1";
                int answerResult = rightList[i];
                if (answerResult == -1)
                {
                    wrapper.m_label.show();
                    // An unanswered entry looks the same as a freshly reset cell: grey background,
                    // number shown, no icon.
                    UIUtility.grayColorUISprite(wrapper.m_bgSP);
                    wrapper.m_SP.hide();
                }
                else if (answerResult == 1)
                {
                    wrapper.m_label.hide();
                    UIUtility.recoverColorUISprite(wrapper.m_bgSP);
                    wrapper.m_SP.show();
                    wrapper.m_SP.spriteName = StringUtils.combine("s_ggggg", new object[0]);
                }
                else if (answerResult == 0)
                {
                    wrapper.m_label.hide();
                    UIUtility.recoverColorUISprite(wrapper.m_bgSP);
                    wrapper.m_SP.show();
                    wrapper.m_SP.spriteName = StringUtils.combine("s_xxxxx", new object[0]);
                }
            }
            // The cell for the current question (progress - 1) is highlighted only in the question
            // and answer phases.
            if (((curIndex >= 0) && (curIndex < this.m_resultList.Count)) && ((status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatusQuestion) || (status == kAnswerCopyProgressStatus.kAnswerCopyProgressStatus_Answer)))
            {
                TextFieldWrapper curCell = this.m_resultList[curIndex];
                // The colour is restored because the current cell may have just been greyed as a
                // -1 entry, for example a question not yet answered.
                UIUtility.recoverColorUISprite(curCell.m_bgSP);
                curCell.m_bgSP.spriteName = "cell_2";
            }
        }
    }
}
