/*
 * Drives one campus entrance door in the scene. setNPCState takes a game template id and a boxed
 * int entrance type. It resolves the door's display name and logo sprite from the template and
 * language configs, and it plays a door effect once after a win at this entrance. setLogoEnable
 * swaps the logo object against a set of alternate objects. getCurGameId and getCurGameName expose
 * what the last setNPCState call stored.
 */
using System.Collections.Generic;
using CyviDor;
using UnityEngine;
using com.bridano.v2.character;

namespace CyviDor
{
public class CampusNPCObject : SceneNPCObject
{
    public MeshUIWrapper m_logoMesh;
    public GameObject m_logoGo;
    public MeshUIBatchWrapper m_logoBatch;
    public ParticleSystem huanmenEffect;

    private int m_curGameId = -1;
    private string m_curGameName = string.Empty;

    public List<GameObject> m_disableGo = new List<GameObject>();

    protected override void onAwakeInner()
    {
        // The flag is set before the base initialisation runs, so the base already sees the door
        // as movable.
        movable = true;
        base.onAwakeInner();
    }

    public override void setNPCState(int state, object param)
    {
        // state is stored as given, even when the entrance type is not the normal one.
        m_curGameId = state;
        // param must be a boxed int, because unboxing anything else throws InvalidCastException.
        int type = (int)param;

        // The effect is hidden first, so it stays visible only when the win check below re-enables
        // it.
        huanmenEffect.gameObject.SetActive(false);
        if (type == CampusEntranceConfigData.TYPE_NORMAL)
        {
            CampusGameTempleteConfigData config = ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.CampusGameTempleteConfig, state) as CampusGameTempleteConfigData;
            if (config != null)
            {
                int gameType = config.getGameType();
                CampusLangConfigData configLang = (CampusLangConfigData) ConfigDataManagerCenter.getInstance().getData((int)ConfigDataManagerCenter.ConfigType.CampusLangConfig, gameType);
                m_curGameName = configLang.getValue();

                bool isPlayGameAndWin = AppCC.instance.campusApplicationcontroller().getIsPlayGameAndWin();
                int lastPlayedEntanceId = AppCC.instance.campusApplicationcontroller().getLastPlayedEntanceId();
                // The win flag is cleared as soon as a door whose NPC param matches the last
                // played entrance shows the effect, so it plays once per win.
                if (isPlayGameAndWin && getNPCParam() == lastPlayedEntanceId)
                {
                    AppCC.instance.campusApplicationcontroller().setIsPlayGameAndWin(false);
                    huanmenEffect.gameObject.SetActive(true);
                }
                
                if (m_logoMesh != null)
                    m_logoMesh.spriteName = string.Format("door_logo_{0}", config.getGameType());
            }
        }
        else
        {
            //显示随机
            m_curGameName = "随机";
            // Non-normal entrances always use logo index 0, giving "door_logo_0".
            if (m_logoMesh != null)
                m_logoMesh.spriteName = string.Format("door_logo_{0}", 0);
        }
    }

    /// <summary>
    /// enable shows the logo and hides every object in m_disableGo, and false does the reverse. The
    /// batch texture is refreshed afterwards so the batched mesh picks up the change.
    /// </summary>
    public void setLogoEnable(bool enable)
    {
        m_logoGo.SetActive(enable);
        
        for (int i = 0, max = m_disableGo.Count; i < max; ++i)
            m_disableGo[i].SetActive(!enable);

        if (m_logoBatch != null)
        {
            m_logoBatch.updateTexture();
        }
    }

    public int getCurGameId()
    {
        return m_curGameId;
    }

    public string getCurGameName()
    {
        return m_curGameName;
    }

    protected override bool checkNeedUpdate()
    {
        // The override always answers false to the base class's update check.
        return false;
    }
}
}
