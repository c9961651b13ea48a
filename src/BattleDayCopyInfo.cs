/*
 * Shows an in-battle reward panel with an item icon, the item's full amount, an animated gained
 * amount and progress bar, and a countdown. setItem must run first, because it stores the total
 * that setProgress scales against. Each setProgress call then queues one tween from the previously
 * shown values to the new ones and remembers the pass count for the next call. reset and clearItem
 * wipe the display and counters, and onDispose releases the child widgets.
 */
using CyviDor;
using UnityEngine;
public class BattleDayCopyInfo : UIWrapper
{
    public UIHookWrapper itemHook;
    public Transform trailDestination;
    public UIProgressBarWrapper itemGetProgressBar;
    public UILabelWrapper itemGetLabel;
    public UILabelWrapper itemHasLabel;
    public CountDownWrapper countDown;
    public string audio_trail = string.Empty;
    private int m_itemTotal;
    private int m_itemCurrent;
    private int m_lastPass = 0;


    public void initView()
    {
    }

    public void setTime(int seconds)
    {
        countDown.setCountDownMC(seconds);
    }

    public void playTrailAudio()
    {
        ApplicationControllerCenter.getInstance().audioApplicationController().playUISound(audio_trail, false, false);
    }

    public bool setProgress(int pass, int total)
    {
        // The gained amount is the pass fraction of the item total, rounded down: pass 3 of total
        // 10 with an item total of 25 gives 7.5, shown as 7.
        int newValue = Mathf.FloorToInt(pass / (float)total * m_itemTotal);
        UITweenerWrapperQueueParams tweenerQueueParams = new UITweenerWrapperQueueParams();
        tweenerQueueParams.publicParam = "daycopyAnimaiton";
        tweenerQueueParams.ignoreUILock = true;

        // The old value is kept so the tween counts up from what was shown last; right after
        // setItem it starts from 0.
        int lastValue = m_itemCurrent;
        if (m_itemCurrent != newValue)
        {
            m_itemCurrent = newValue;
        }
        tweenerQueueParams.setTweenerProperty("DAYCOPY_CURRENT_GET", "nums_d", lastValue);
        tweenerQueueParams.setTweenerProperty("DAYCOPY_CURRENT_GET", "nume_d", m_itemCurrent);


        // The bar animates from the previous pass fraction to the new one, and both fractions
        // divide by the current total.
        float lv = m_lastPass / (float)total;
        float process = pass / (float)total;
        tweenerQueueParams.setTweenerProperty("DAYCOPY_PROGRESS", "pps", lv);
        tweenerQueueParams.setTweenerProperty("DAYCOPY_PROGRESS", "ppe", process);

        UITweenerWrapperManager.instance.playTweenerQueueDX(
            "BattlePF", 32, false, tweenerQueueParams);
        // Stored only after the tween is queued, so the next call starts its bar from here.
        m_lastPass = pass;
        return true;
    }

    public void setItem(KeyValueVO vo, int totalProgress)
    {
        // The gained count is reset here but m_lastPass is not, so the bar tween keeps its old
        // start point until reset runs.
        m_itemTotal = vo.m_value;
        m_itemCurrent = 0;
        ItemConfigData itemConfigData = ConfigDataManagerCenter.getInstance().getData(32, vo.m_key) as ItemConfigData;
        // The icon comes from the item config when one exists, otherwise from the number atlas
        // when that key is shown as a number; if neither applies, the hook keeps what it had.
        if (itemConfigData != null)
        {
            itemHook.setHookData(ResourcePath.ITEM_ICON_ATLAS, itemConfigData.getIconID().ToString());
        }
        else if (ConfigDataUtility.isShowNumValue(vo.m_key))
        {
            itemHook.setHookData(ResourcePath.NUM_ICON_ATLAS, vo.m_key.ToString());
        }
        itemHasLabel.setText(m_itemTotal.ToString());
        itemGetLabel.setText(m_itemCurrent.ToString());
        itemGetProgressBar.setMinValue(0);
        itemGetProgressBar.setMaxValue(100);
        itemGetProgressBar.setCurrentPercent(0);
    }

    public void reset()
    {
        countDown.setCountDownMC(0);
        itemHook.clearHookData(true);
        itemGetLabel.clearText();
        itemHasLabel.clearText();
        m_itemTotal = 0;
        m_itemCurrent = 0;
        m_lastPass = 0;
        itemGetProgressBar.setCurrentPercent(0);
    }

    public void clearTime()
    {
        countDown.setCountDownMC(0);
    }

    public void clearItem()
    {
        itemHook.clearHookData(true);
        itemGetLabel.clearText();
        itemHasLabel.clearText();
        itemGetProgressBar.clearValue();
        m_itemTotal = 0;
        m_itemCurrent = 0;
    }

    protected override void onDispose(bool destroy)
    {
        base.onDispose(destroy);
        UIWrapperHelper.instance.dispose(countDown, false, destroy, true);
        countDown = null;
        UIWrapperHelper.instance.dispose(itemHook, false, destroy, true);
        itemHook = null;
        UIWrapperHelper.instance.dispose(itemGetLabel, false, destroy, true);
        itemGetLabel = null;
        UIWrapperHelper.instance.dispose(itemHasLabel, false, destroy, true);
        itemHasLabel = null;
        UIWrapperHelper.instance.dispose(itemGetProgressBar, false, destroy, true);
        itemGetProgressBar = null;
        trailDestination = null;
    }
}
