/*
 * Drives the main water color transition of a DynamicSmartWaterData. Each interpolated color is
 * recorded in a separate current-state SmartWaterData and passed to the data's
 * applyMainColorToObject.
 */
using UnityEngine;

public class DynamicSmartWaterDataUpdater : EnvironmentDataUpdater<DynamicSmartWaterData>
{
    private SmartWaterData m_currentData = new SmartWaterData();
    
    public DynamicSmartWaterDataUpdater()
    {

    }

    protected override void onPrepareInner(DynamicSmartWaterData vData)
    {   
        // Slot 0 holds the main water color updater. When either color is uncached, nothing is
        // added and prepare leaves nothing running.
        int nIndex = 0;
        if (vData.isMainWaterColorColorCached())
        {
            addColorUpdater(nIndex, vData.mainWaterColor.getProperty(), vData.mainWaterColor_To.getProperty(), vData.mainWaterColorDuration, vData.mainWaterColorDelay, vData.mainWaterColorMethod, onUpdateMainWaterColor);
        }
    }

    void onUpdateMainWaterColor(Color vValue)
    {
        m_currentData.mainWaterColor.setProperty(vValue);
        getData().applyMainColorToObject(vValue);
    }

    public SmartWaterData getCurrentData()
    {
        return m_currentData;
    }

    public void copyCurrentDataFrom(SerializedSmartWaterData vData)
    {
        m_currentData.copyFrom(vData);
    }
}
