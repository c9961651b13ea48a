/*
 * Game player that, depending on the battle key sync mode, relays key presses to a relay server,
 * broadcasts them as move notifications with the player's scaled position, or applies them locally
 * through the base player. initStateActivityController installs a key activity controller that
 * reports back to this object. resetKeyState gives a still-held key to the listener set through
 * setSyncKeyPlayerEventReceiver as a key up, and reset clears the synced codes the getters return.
 */
using System.Collections.Generic;
using UnityEngine;
using com.bridano.v2.scene;

namespace CyviDor
{
    public class SSyncKeyGamePlayer : SGamePlayer, ISyncKeyActivityControllerEventListener
    {

        protected SyncKeyActivityController m_syncKeyActivityController;

        protected List<int> m_keyCodeList;
        protected List<int> m_cdKeyCodeList;

        protected ISyncKeyGamePlayerEventListener m_syncKeyPlayerEventListener;

        protected int m_syncDownUserKeyCode;
        protected int m_syncUpUserKeyCode;

        protected int m_downUserKeyCode;
        protected int m_upUserKeyCode;

        public SSyncKeyGamePlayer(SPlayerSprite playerSprite, RoleData playerData)
            : base(playerSprite, playerData)
        {
            // Filled once per instance; the second list adds 2048, 4096 and 8192, which this one
            // lacks, and leaves out 1, 2, 4, 8, 16, 131072 and 262144.
            m_keyCodeList = new List<int>();
            m_keyCodeList.Add(1);
            m_keyCodeList.Add(2);
            m_keyCodeList.Add(4);
            m_keyCodeList.Add(8);

            m_keyCodeList.Add(16);

            m_keyCodeList.Add(32);
            m_keyCodeList.Add(64);
            m_keyCodeList.Add(128);
            m_keyCodeList.Add(256);
            m_keyCodeList.Add(512);
            m_keyCodeList.Add(1024);

            m_keyCodeList.Add(65536);
            m_keyCodeList.Add(1048576);
            
            m_keyCodeList.Add(2097152);
            m_keyCodeList.Add(4194304);

            m_keyCodeList.Add(8388608);
            m_keyCodeList.Add(268435456);
            m_keyCodeList.Add(131072);
            m_keyCodeList.Add(262144);
            m_keyCodeList.Add(536870912);

            m_cdKeyCodeList = new List<int>();
            m_cdKeyCodeList.Add(32);
            m_cdKeyCodeList.Add(64);
            m_cdKeyCodeList.Add(128);
            m_cdKeyCodeList.Add(256);
            m_cdKeyCodeList.Add(512);
            m_cdKeyCodeList.Add(1024);
            m_cdKeyCodeList.Add(2048);
            m_cdKeyCodeList.Add(4096);
            m_cdKeyCodeList.Add(8192);
            m_cdKeyCodeList.Add(536870912);

            m_cdKeyCodeList.Add(65536);
            m_cdKeyCodeList.Add(1048576);

            m_cdKeyCodeList.Add(2097152);
            m_cdKeyCodeList.Add(4194304);
            m_cdKeyCodeList.Add(8388608);
            m_cdKeyCodeList.Add(268435456);

        }

        public void onUserKeyDown(int userKeyCodes, float dir)
        {
            if (isSyncKeyMode())
            {

            }

            if (!isForceSync())
            {

            }
        }

        public void onUserKeyUp(int userKeyCodes)
        {
            if (isSyncKeyMode())
            {

            }

            if (!isForceSync())
            {

            }

        }

        /// <summary>
        /// Server mode sends the key to the relay and skips local handling, and None goes straight
        /// to the base handler. Other modes also send a move notification; isSync is true only in
        /// Host mode on a client that is not the sync host, which sends type 17 and skips local
        /// handling, while every other case sends 5 and still runs the base handler.
        /// </summary>
        public override void processKeyDownEvent(int userKeyCode, float dir)
        {
            if (BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Server)
            {
                ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().syncPlayerInput(RelayServerAppDefine.PlayerInputType.KeyDown, (int)userKeyCode);
                return;
            }

            if (BattleSyncSettings.KeyCodeSyncMode != BattleSyncSettings.SyncMode.None)
            {
                bool isSync = false;
                if (BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Host)
                {
                    if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost())
                    {
                        isSync = true;
                    }
                }

                //锁定技能下不发大技能消息
                if (userKeyCode != 1048576 || !m_dataMediator.getBigSkillMode())
                {
                    // messageMove and curPos are inherited fields reused on each call; the
                    // position is multiplied by posRate and the int cast truncates toward zero.
                    messageMove = new EntityMove();
                    messageMove.entity_id = getPlayerData().getUID();
                    messageMove.move_type = isSync ? 17 : 5;
                    messageMove.keycode = (int)userKeyCode;
                    messageMove.random = m_dataMediator.getRandomIndex();

                    curPos = getPosition();
                    messageMove.dest_x = (int)(curPos.x * posRate);
                    messageMove.dest_y = (int)(curPos.y * posRate);
                    messageMove.dest_z = (int)(curPos.z * posRate);

                    ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", messageMove);
                }

                if (isSync)
                {
                    return;
                }
            }

            base.processKeyDownEvent(userKeyCode, dir);
        }

        /// <summary>
        /// Mirrors processKeyDownEvent with types 18 and 6, but every key up is sent, key 1048576
        /// in big skill mode included.
        /// </summary>
        public override void processKeyUpEvent(int userKeyCode)
        {
            if (BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Server)
            {
                ApplicationControllerCenter.getInstance().relayServerApplicationcontroller().syncPlayerInput(RelayServerAppDefine.PlayerInputType.KeyUp, (int)userKeyCode);
                return;
            }

            if (BattleSyncSettings.KeyCodeSyncMode != BattleSyncSettings.SyncMode.None)
            {
                bool isSync = false;
                if (BattleSyncSettings.KeyCodeSyncMode == BattleSyncSettings.SyncMode.Host)
                {
                    if (!ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSyncHost())
                    {
                        isSync = true;
                    }
                }

                messageMove = new EntityMove();
                messageMove.entity_id = getPlayerData().getUID();
                messageMove.move_type = isSync ? 18 : 6;
                messageMove.keycode = (int)userKeyCode;
                messageMove.random = m_dataMediator.getRandomIndex();

                curPos = getPosition();
                messageMove.dest_x = (int)(curPos.x * posRate);
                messageMove.dest_y = (int)(curPos.y * posRate);
                messageMove.dest_z = (int)(curPos.z * posRate);

                ApplicationFacade.getInstance().SendNotification("SYNC_PLAYER_MOVE", messageMove);

                if (isSync)
                {
                    return;
                }
            }

            base.processKeyUpEvent(userKeyCode);
        }

        /// <summary>
        /// Only the synced codes are cleared here; m_downUserKeyCode and m_upUserKeyCode are
        /// handled in resetKeyState.
        /// </summary>
        public override void reset()
        {
            base.reset();

            m_syncDownUserKeyCode = 0;
            m_syncUpUserKeyCode = 0;

        }

        public override void resetKeyState()
        {
            // In force-sync or sync-key mode a held key is released through the listener before
            // the base reset. Both codes are zeroed before the callback, so a call back into this
            // object sees no held key; the listener must be set by then.
            if (isForceSync() || isSyncKeyMode())
            {
                // sync event
                if (m_downUserKeyCode != 0)
                {
                    int downKeyCode = m_downUserKeyCode;
                    m_upUserKeyCode = 0;
                    m_downUserKeyCode = 0;
                    m_syncKeyPlayerEventListener.onUserKeyCodeUp(this, downKeyCode);
                }

                base.resetKeyState();
            }
            else
            {
                base.resetKeyState();
            }

        }

        #region getter
        /// <summary>
        /// Returns the synced code, not m_downUserKeyCode.
        /// </summary>
        public int getUserKeyDownCode()
        {
            return m_syncDownUserKeyCode;
        }

        public int getUserKeyUpCode()
        {
            return m_syncUpUserKeyCode;
        }

        public void setSyncKeyPlayerEventReceiver(ISyncKeyGamePlayerEventListener receiver)
        {
            m_syncKeyPlayerEventListener = receiver;
        }
        #endregion

        #region extend
        /// <summary>
        /// Runs only while no state controller exists, so the wiring happens once. The new
        /// controller gets the data mediator, the sprite as visual controller, an idle default
        /// state and this object as key listener, and is stored in m_stateActivityController before
        /// m_isInCity selects setInCity or setInCopy.
        /// </summary>
        protected override void initStateActivityController()
        {
            if (m_stateActivityController == null)
            {
                m_syncKeyActivityController = new SyncKeyActivityController();
                m_syncKeyActivityController.setActivityDataMediator(m_dataMediator);
                m_syncKeyActivityController.setActivityVisualController(m_playerSprite);

                m_syncKeyActivityController.setDefaultActivityStateController(new IdleStateController());
                m_syncKeyActivityController.setSyncKeyActivityKeyControllerEventListener(this);

                m_stateActivityController = m_syncKeyActivityController;

                if (m_isInCity)
                {
                    setInCity();
                }
                else
                {
                    setInCopy();
                }

            }

        }
        #endregion

    }
}
