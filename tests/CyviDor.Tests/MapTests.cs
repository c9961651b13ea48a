using System;
using System.Collections.Generic;
using System.Reflection;
using com.bridano.v2.gang;
using com.bridano.v2.quest;
using com.bridano.v2.scene;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>The small and world maps, the routes of the world map's buttons, the scene changes, the luck run and the
    /// joystick's walk.</summary>
    [Collection("loggedin")]
    public class MapTests : IDisposable
    {
        private const string SmallMap = "UIRoot/Camera/topRight/StSmallMapPF(Clone)/";
        private const string WorldMap = "UIRoot/Camera/center/StMapPF(Clone)/";
        private const string Fly = "UIRoot/Camera/center/FlyPF(Clone)/flyWrapper/";

        public MapTests(LoggedInGame game)
        {
            AreaSteps.BackToCity();
        }

        public void Dispose()
        {
            AreaSteps.BackToCity();
        }

        private static void OpenWorldMap()
        {
            LoggedInGame.Input("click " + SmallMap + "btnMap");
            LoggedInGame.Until("the world map", () => LoggedInGame.IsWindowShown("NEW_MAP_MEDIATOR"));
        }

        [Fact]
        public void The_small_maps_button_opens_and_closes_the_world_map_of_the_scene_with_a_button_a_route()
        {
            OpenWorldMap();
            Assert.Equal("Harbour Town", AreaSteps.Text(WorldMap + "codinateTxt/label"));
            Assert.Equal(new[] { "Campus", "Luck Run", "Harbour Sea", "Harbour Academy", "Harbour Master", "Bounty Hunt" },
                Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5 }, i => AreaSteps.Text(WorldMap + "uiNpcContainer/" + i + "/imageLabel")));
            Assert.False(LoggedInGame.Shown(WorldMap + "uiNpcContainer/6"));

            LoggedInGame.Input("click " + SmallMap + "btnMap");
            LoggedInGame.Until("the world map closed", () => !LoggedInGame.Shown(WorldMap + "codinateTxt"));
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void A_scene_route_enters_the_sea_through_the_server_and_the_seas_map_leads_back()
        {
            OpenWorldMap();
            LoggedInGame.Input("click " + WorldMap + "uiNpcContainer/2");
            AreaSteps.UntilIn(1101);
            Assert.NotNull(Camera.main.GetComponent<SeaCamrea>());
            LoggedInGame.Until("the sea's music", () => ApplicationControllerCenter.getInstance().audioApplicationController().isCurrentBGM(1101, 0, 0, 0));

            OpenWorldMap();
            Assert.Equal("Harbour Sea", AreaSteps.Text(WorldMap + "codinateTxt/label"));
            LoggedInGame.Input("click " + WorldMap + "uiNpcContainer/0");
            AreaSteps.UntilIn(AreaSteps.City);
            Assert.NotNull(Camera.main.GetComponent<HostCityCamera>());
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void The_luck_run_route_opens_its_window_which_shows_the_cards_and_rewards_the_server_sends()
        {
            OpenWorldMap();
            LoggedInGame.Input("click " + WorldMap + "uiNpcContainer/1");
            LoggedInGame.Until("the luck run", () => LoggedInGame.IsWindowShown("FLY_MEDIATOR"));

            // The window asked for the run (GET_FLY_INFO_DO); a server answers with the cards drawn: two of three lucky.
            MessageZhuanYunInfoNoti info = new MessageZhuanYunInfoNoti { flee_count = 0, set_over = false };
            info.zy_infos.AddRange(new[] { 1, 0, 1 });
            Social.Push(info, 17465);

            FlyMediator fly = (FlyMediator)ApplicationFacade.getInstance().RetrieveMediator("FLY_MEDIATOR");
            FlyWrapper wrapper = fly.getView().m_flyWrapper;
            Assert.Equal(new[] { "f1", "f0", "f1" }, wrapper.m_cardList.ConvertAll(c => c.m_SP.spriteName).ToArray());
            Assert.Equal("Gold +200", wrapper.m_attr30Txt.m_label.text);
            Assert.Equal("Gang gold +20", wrapper.m_attr33Txt.m_label.text);
            // Two lucky cards may be claimed, or the unlucky one turned again with the day's free retry (gang const 15).
            Assert.True(wrapper.m_btnGain.visible);
            Assert.True(wrapper.m_btnFree.visible);
            Assert.False(wrapper.m_btnCenterGain.visible);
            Assert.False(wrapper.m_btnGold.visible);
            Assert.Empty(EngineHost.Exceptions);
        }

        [Fact]
        public void A_route_to_an_npc_walks_the_player_there_and_the_server_gets_each_move()
        {
            IMyPlayerApplicationController me = ApplicationControllerCenter.getInstance().myPlayerApplicationController();
            // The harbour master with no task to give or take: the server's task list offers his task (which wakes his area
            // whatever a task walk before left), then its word that his task and the side task are over.
            MessageQuestList list = new MessageQuestList();
            list.acceptids.Add(10101);
            Play.Feed(list, 6149);
            Play.Feed(new MessageDeleteQuestProgressNoti { questids = { 10101, 10102 } }, 6151);
            Assert.Null(AppCC.instance.taskController.getNPCFirstTask(1101001));
            // From where the city put the player (a task walk before may have left it elsewhere); that move reaches the server first.
            me.setPositionDirectly(Vector3.zero);
            EngineHost.RunRealTime(0.5f);
            int before = GameServer.Server.Moves().Count;
            OpenWorldMap();
            LoggedInGame.Input("click " + WorldMap + "uiNpcContainer/4");
            // Toward the harbour master's find location (10, 0, 8.5), at the city walk speed of the role's row, until walking
            // into his area ends the way (its hint closes) and starts his event.
            LoggedInGame.Until("the player at the harbour master", () => me.getPlayer().getFighter().getState() == PlayerStateDefine.IDLE
                && NpcEvent() == 1101001);
            Play.RunUntil(() => !Play.Visible(WindowMediatorNameDefine.NPC_FIND_MEDIATOR));
            Play.Shown(WindowMediatorNameDefine.NPC_EVENT_MEDIATOR);
            Assert.Equal("Talk", Play.Get<UIBackgroundLabelWrapper>("NPCEventPF(Clone)/eventLabel").getText());
            int stop = Mathf.CeilToInt(me.getPosition().x * 1000);
            // The way's end first (a move back to where the city put the player may reach the server after `before` under
            // load), then where the player is every half second, up to where it stopped: in the city a walk's end goes
            // out as a move to there (a stop move only when a half-second sample falls on that frame).
            int start = -1, end = -1;
            LoggedInGame.Until("the stop at the server", () => (start = GameServer.Server.Moves().FindIndex(before, m => m.move_type
                == EntityMove_MoveType.MOVE_TYPE_MOVE_TO && m.dest_x == 10000 && m.dest_z == 8500)) >= 0 && (end = GameServer.Server
                .Moves().FindIndex(start + 1, m => m.dest_x == stop)) > start);

            List<EntityMove> moves = GameServer.Server.Moves().GetRange(start, end + 1 - start);
            Assert.All(moves, m => Assert.Equal(GameCommonInfo.MY_UID, m.entity_id));
            Assert.All(moves, m => Assert.Equal(EntityMove_MoveType.MOVE_TYPE_MOVE_TO, m.move_type));
            List<EntityMove> walk = moves.GetRange(1, moves.Count - 1);
            Assert.True(walk.Count >= 3);
            for (int i = 1; i < walk.Count; i++)
            {
                Assert.True(walk[i].dest_x > walk[i - 1].dest_x);
            }
            Assert.Equal(stop, moves[moves.Count - 1].dest_x);

            // Walked away from, his event ends; the player goes back where the city put it.
            WalkAway();
            me.setPositionDirectly(Vector3.zero);
            Assert.Empty(EngineHost.Exceptions);
        }

        private const string Joystick = "ControlPanelPF(Clone)/mainJoystick/joystick";

        /// <summary>The NPC whose event is running (0 for none).</summary>
        internal static int NpcEvent()
        {
            return GlobalStateCenter.getInstance().getGlobalStateInt(GlobalStateCenter.StateType.CURRENT_NPC_EVENT);
        }

        /// <summary>What the joystick plug-in raises for a touch on the main stick: one of EasyJoystick's events, with the
        /// stick's axis.</summary>
        internal static void Stick(string raised, Vector2 axis)
        {
            EasyJoystick stick = Play.Get<EasyJoystick>(Joystick);
            stick.joystickAxis = axis;
            Delegate handlers = (Delegate)typeof(EasyJoystick).GetField(raised, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            handlers.DynamicInvoke(new MovingJoystick { joystickName = stick.name, joystick = stick, joystickAxis = axis });
        }

        /// <summary>The stick, once it shows, held one way for some frames, then let go: the role walks that way, touching
        /// what it passes.</summary>
        internal static void Walk(Vector2 axis, int frames)
        {
            Play.RunUntil(() => Play.Find(Joystick) != null);
            Stick("On_JoystickTouchStart", Vector2.zero);
            for (int i = 0; i < frames; i++)
            {
                Stick("On_JoystickMove", axis);
                Play.Frames(1);
            }
            Stick("On_JoystickMoveEnd", Vector2.zero);
            Stick("On_JoystickTouchUp", Vector2.zero);
        }

        /// <summary>The stick held down walks the role (or sails its boat) more than a step away.</summary>
        internal static void StickMoves()
        {
            Vector3 from = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPosition();
            Walk(Vector2.down, 30);
            Assert.True(Vector3.Distance(from, ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPosition()) > 1f);
        }

        /// <summary>Walked down and away from the NPC the role stands at, whose event ends.</summary>
        internal static void WalkAway()
        {
            Walk(Vector2.down, 30);
            Play.RunUntil(() => NpcEvent() == 0);
        }

        /// <summary>The stick, once it shows, held toward a spot of the level until the role (or its boat) is there, then let
        /// go: the role turns as it goes, so the stick follows the spot; aslant turns it that share of the way to the right
        /// (the stick straight up reads as the angle 0 of a stick let go).</summary>
        internal static void StickToward(ISceneNPCObject spot, Func<bool> there, float aslant = 0f)
        {
            IMyPlayerApplicationController me = ApplicationControllerCenter.getInstance().myPlayerApplicationController();
            Play.RunUntil(() => Play.Find(Joystick) != null);
            Stick("On_JoystickTouchStart", Vector2.zero);
            Play.RunUntil(() =>
            {
                if (there())
                    return true;
                Vector3 way = spot.getPosition() - me.getPosition();
                Stick("On_JoystickMove", new Vector2(way.x + aslant * way.magnitude, way.z).normalized);
                return false;
            });
            Stick("On_JoystickMoveEnd", Vector2.zero);
            Stick("On_JoystickTouchUp", Vector2.zero);
        }

        /// <summary>The role, from three steps south and west of an NPC of the level (so the stick is held aslant), walked up to
        /// it with the stick: walking into its trigger area starts its event.</summary>
        internal static void WalkUpTo(ISceneNPCObject npc)
        {
            IMyPlayerApplicationController me = ApplicationControllerCenter.getInstance().myPlayerApplicationController();
            me.setPositionDirectly(npc.getPosition() - new Vector3(3f, 0f, 3f));
            StickToward(npc, () =>
            {
                Vector3 way = npc.getPosition() - me.getPosition();
                way.y = 0f;
                return way.magnitude < 1f;
            });
        }

        /// <summary>The stick held to the right (a move event each frame, as the plug-in raises them) walks the role to the
        /// right at the city walk speed, and the server gets where it is every half second; let go, the role stops and
        /// the server gets where it stopped.</summary>
        [Fact]
        public void The_joystick_walks_the_role_in_the_city_and_the_server_gets_its_moves()
        {
            IMyPlayerApplicationController me = ApplicationControllerCenter.getInstance().myPlayerApplicationController();
            me.setPositionDirectly(Vector3.zero);
            Play.Frames(10);
            int before = GameServer.Server.Moves().Count;

            Stick("On_JoystickTouchStart", Vector2.zero);
            for (int i = 0; i < 60; i++)
            {
                Stick("On_JoystickMove", Vector2.right);
                Play.Frames(1);
            }
            Assert.Equal(PlayerStateDefine.WALK, me.getPlayer().getFighter().getState());
            Assert.InRange(me.getPosition().x, 6f, 8.5f);
            Assert.InRange(me.getPosition().z, -0.1f, 0.1f);

            Stick("On_JoystickMoveEnd", Vector2.zero);
            Stick("On_JoystickTouchUp", Vector2.zero);
            Play.RunUntil(() => me.getPlayer().getFighter().getState() == PlayerStateDefine.IDLE);
            int stop = Mathf.CeilToInt(me.getPosition().x * 1000);
            Play.RunUntil(() => GameServer.Server.Moves().FindIndex(before, m => m.dest_x == stop) >= 0);
            List<EntityMove> walk = GameServer.Server.Moves().GetRange(before, GameServer.Server.Moves().Count - before).FindAll(m => m.dest_x > 0);
            Assert.All(walk, m => Assert.Equal(EntityMove_MoveType.MOVE_TYPE_MOVE_TO, m.move_type));
            Assert.True(walk.Count >= 3);
            for (int i = 1; i < walk.Count; i++)
            {
                Assert.True(walk[i].dest_x >= walk[i - 1].dest_x);
            }
            Assert.Equal(stop, walk[walk.Count - 1].dest_x);
            me.setPositionDirectly(Vector3.zero);
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>Key control turned off while D is held in the city lets the stick go; turned on again with D still held,
        /// the role walks again.</summary>
        [Fact]
        public void Key_control_turned_off_while_a_key_is_held_lets_the_stick_go_and_the_held_key_walks_again_after()
        {
            IMyPlayerApplicationController me = ApplicationControllerCenter.getInstance().myPlayerApplicationController();
            // A touch on the stick first, which gives the stick the role it steers.
            Walk(Vector2.down, 1);
            try
            {
                Input.keysHeld.Add(KeyCode.D);
                Play.Frames(5);
                me.disableKeyControl();
                Play.Frames(5);
                Assert.False(EasyJoystick.isKeyPressed(PlayerControlKeyCodeDefine.MOVE, GameCommonType.JOYSTICK_TYPE_Main));
                me.enableKeyControl();
                Play.Frames(5);
                Assert.Equal(PlayerStateDefine.WALK, me.getPlayer().getFighter().getState());
            }
            finally
            {
                Input.keysHeld.Remove(KeyCode.D);
                me.enableKeyControl();
                Play.Frames(5);
                me.setPositionDirectly(Vector3.zero);
            }
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>With the second stick in use (a companion's), the arrow keys set that stick's direction and press and
        /// leave the main stick's, which W sets.</summary>
        [Fact]
        public void The_arrow_keys_steer_the_second_stick_and_leave_the_main_sticks_direction()
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ACTIVE_SUB_CONTROLPANEL);
            try
            {
                Input.keysHeld.Add(KeyCode.W);
                Input.keysHeld.Add(KeyCode.LeftArrow);
                Play.Frames(1);
                Assert.Equal(360f, EasyJoystick.getKeyDirection(GameCommonType.JOYSTICK_TYPE_Main));
                Assert.Equal(-90f, EasyJoystick.getKeyDirection(GameCommonType.JOYSTICK_TYPE_Sub));
                Assert.True(EasyJoystick.isKeyPressed(PlayerControlKeyCodeDefine.MOVE, GameCommonType.JOYSTICK_TYPE_Sub));
            }
            finally
            {
                Input.keysHeld.Remove(KeyCode.W);
                Input.keysHeld.Remove(KeyCode.LeftArrow);
                Play.Frames(1);
                ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.DEACTIVE_SUB_CONTROLPANEL);
            }
            Assert.Empty(EngineHost.Exceptions);
        }

        /// <summary>A moving ground whose collider is set before it starts, as the scene sets it, holds its players on the
        /// collider's bottom and between its sides, not at its pivot.</summary>
        [Fact]
        public void A_moving_grounds_height_and_sides_come_from_its_collider()
        {
            GameObject ground = new GameObject("movingGround");
            try
            {
                ground.transform.position = new Vector3(4f, 3f, 0f);
                BoxCollider box = ground.AddComponent<BoxCollider>();
                box.center = new Vector3(0f, 0.5f, 0f);
                box.size = new Vector3(2f, 2f, 2f);
                SceneDynamicGroundObject moving = ground.AddComponent<SceneDynamicGroundObject>();
                moving.m_boxCollider = box;
                Play.Frames(2);
                Assert.Equal(2.5f, moving.getGroundHeight());
                Assert.Equal(3f, moving.getGroundSidesLeft());
                Assert.Equal(5f, moving.getGroundSidesRight());
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                UnityEngine.Object.Destroy(ground);
            }
        }

        /// <summary>A role standing on two moving grounds at once lies between the leftmost left side and the rightmost right
        /// side of the two.</summary>
        [Fact]
        public void A_role_on_two_moving_grounds_lies_between_their_outer_sides()
        {
            IFightPlayer role = ApplicationControllerCenter.getInstance().myPlayerApplicationController().getPlayer().getFighter();
            GameObject left = new GameObject("leftGround"), right = new GameObject("rightGround");
            try
            {
                left.transform.position = new Vector3(4f, 3f, 0f);
                right.transform.position = new Vector3(7f, 3f, 0f);
                foreach (GameObject ground in new[] { right, left })
                {
                    ground.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
                    role.setDynamicGround(true, ground.AddComponent<SceneDynamicGroundObject>());
                }
                Play.Frames(2);
                Assert.Equal(3f, role.getDynamicGroundSidesLeft().x);
                Assert.Equal(8f, role.getDynamicGroundSidesRight().x);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                role.clearDynamicGround();
                UnityEngine.Object.Destroy(left);
                UnityEngine.Object.Destroy(right);
            }
        }

        /// <summary>A seesaw turning on z whose fixed y stands past 180 degrees keeps a turn within its range.</summary>
        [Fact]
        public void A_seesaw_whose_fixed_angle_is_past_180_keeps_a_turn_within_its_range()
        {
            GameObject seesaw = new GameObject("seesaw");
            try
            {
                seesaw.SetActive(false);
                seesaw.transform.localEulerAngles = new Vector3(0f, 200f, 0f);
                seesaw.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
                SceneSeeSawObject board = seesaw.AddComponent<SceneSeeSawObject>();
                board.rotationRange = new Vector2(-10f, 10f);
                seesaw.SetActive(true);

                seesaw.transform.localEulerAngles = new Vector3(0f, 200f, 5f);
                board.OnCollisionEnter(null);
                Assert.Equal(5f, seesaw.transform.localEulerAngles.z, 3);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                UnityEngine.Object.Destroy(seesaw);
            }
        }

        [Fact]
        public void The_risk_activitys_time_shows_on_the_small_map_whose_risk_button_opens_the_adventure_board()
        {
            // The countdown follows the activity named by constant 128 once the risk system (114) is open.
            Social.Push(new com.bridano.v2.character.MessageSysOpenNoti { sysids = { 114 } }, 4620);
            com.bridano.v2.gmactivity.MesasgeActivityInfoNotify activities = new com.bridano.v2.gmactivity.MesasgeActivityInfoNotify();
            activities.activitys.Add(new com.bridano.v2.gmactivity.ActivityInfo { actid = 301, lefttime = 3600 });
            activities.activitys.Add(new com.bridano.v2.gmactivity.ActivityInfo { actid = 302, lefttime = -1 });
            Social.Push(activities, 14612);
            Assert.Equal("01:00:00", AreaSteps.Text(SmallMap + "riskCDTxt"));
            EngineHost.RunRealTime(2.5f);
            Assert.StartsWith("00:59:5", AreaSteps.Text(SmallMap + "riskCDTxt"));
            Assert.Null(ApplicationControllerCenter.getInstance().mailController.getGMActivity(302));

            LoggedInGame.Input("click " + SmallMap + "btnList/risk");
            LoggedInGame.Until("the adventure board", () => LoggedInGame.IsWindowShown("RISK_MEDIATOR"));
            Assert.True(LoggedInGame.Shown("UIRoot/Camera/center/RiskPF(Clone)/btnClose"));
            LoggedInGame.Input("click UIRoot/Camera/center/RiskPF(Clone)/btnClose");
            LoggedInGame.Until("the board closed", () => !LoggedInGame.IsWindowShown("RISK_MEDIATOR"));
            Assert.Empty(EngineHost.Exceptions);
        }
    }
}
