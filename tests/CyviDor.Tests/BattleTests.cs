using System;
using System.Collections.Generic;
using com.bridano.v2.copy;
using com.bridano.v2.enm;
using com.bridano.v2.host;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

namespace CyviDor.Tests
{
    /// <summary>What the battle tests share: copy 10101 (its fight level Scene2001: one part, kill every monster, the pirate
    /// 200101), the battle window's attack button held as a touch holds it, the notifications the game sends.</summary>
    internal static class Battle
    {
        public const int Copy = 10101;
        public const int Pirate = 200101;
        public const string Attack = "UIRoot/Camera/center/BattlePF(Clone)/toolsBar/ToolAttack";
        public const string Skill1 = "UIRoot/Camera/center/BattlePF(Clone)/toolsBar/ToolSkill1";

        public static IBattleApplicationController Controller
        {
            get { return ApplicationControllerCenter.getInstance().battleApplicationController(); }
        }

        /// <summary>What the server sends the role: its fight attributes (PK attribute = value). Its skills came with its login.</summary>
        public static void RoleFromServer(params int[] attributes)
        {
            MessageAttrChange change = new MessageAttrChange();
            for (int i = 0; i < attributes.Length; i += 2)
                change.pkattrs.Add(new ClientAttrChange { attrtype = attributes[i], value = attributes[i + 1] });
            Social.Push(change, 4352);
        }

        /// <summary>What the copy details' fight click sends; the battle has begun once the window's tools show.</summary>
        public static void Enter(int copy = Copy)
        {
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO, copy);
            Fighting();
        }

        /// <summary>Frames until the battle has begun: fighting, the window's tools shown.</summary>
        public static void Fighting()
        {
            LoggedInGame.Until("the fight", () => Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING && LoggedInGame.Shown(Attack));
        }

        /// <summary>A touch on the attack button held for a few frames, then the attack played out.</summary>
        public static void Hit()
        {
            GameObject button = GameObject.Find(Attack);
            UICamera.Notify(button, "OnPress", true);
            EngineHost.RunRealTime(0.1f);
            UICamera.Notify(button, "OnPress", false);
            EngineHost.RunRealTime(0.6f);
        }

        /// <summary>The attack button pressed while the fight goes on, until the condition holds (e.g. the fight's end sent).</summary>
        public static void HitUntil(string what, Func<bool> done)
        {
            LoggedInGame.Until(what, () =>
            {
                if (Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING)
                    Hit();
                return done();
            });
        }

        /// <summary>The game server's start of a team's fight through a relay: the relay's address (MessageTellRelayServerInfo:
        /// 127.0.0.1 at the port, the relay stand-in's being Server.RelayPort, and the stand-in relay's frame rates), then the
        /// start, which has the client log in to it.</summary>
        public static void StartAtRelay(int port)
        {
            Social.Push(new MessageTellRelayServerInfo { rs_addr = GameServer.Server.Host, rs_port = port, physical_fps = GameServer.Relay.PhysicalFps, net_fps = GameServer.Relay.NetFps }, MessageTellRelayServerInfo.msgIdentifity);
            Social.Push(new MessageTeamCopyStartNoti(), MessageTeamCopyStartNoti.msgIdentifity);
        }

        public static IPlayer Fighter(int uid)
        {
            return Controller.getAllPlayer().Find(p => p.getRoleData().uniqueID == uid);
        }

        /// <summary>Back to the city, as the result window's close does for a story copy.</summary>
        public static void Leave(int copy = Copy)
        {
            ApplicationFacade.getInstance().SendNotification("PROCESS_END_SINGLE_COPY", copy);
            LoggedInGame.Until("the city's main windows", () => Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown));
        }
    }

    /// <summary>Notifications heard while it lives (bodies by name).</summary>
    internal sealed class Heard : IDisposable
    {
        private readonly string[] m_names;
        public readonly Dictionary<string, object> Bodies = new Dictionary<string, object>();

        public Heard(params string[] names)
        {
            m_names = names;
            foreach (string name in names)
                PureMVC.Core.View.Instance.RegisterObserver(name, new Observer("OnHeard", this));
        }

        private void OnHeard(INotification n)
        {
            Bodies[n.Name] = n.Body;
        }

        public void Dispose()
        {
            foreach (string name in m_names)
                PureMVC.Core.View.Instance.RemoveObserver(name, this);
        }
    }

    /// <summary>The battle of a story copy: entered, its monster beaten with the attack button, the win reported to the server
    /// and its result shown.</summary>
    [Collection("loggedin")]
    public class BattleTests
    {
        public BattleTests(LoggedInGame game) { }

        /// <summary>A tween's listener that plays the tween once more at its first completion.</summary>
        private sealed class Replayer : IUITweenWrapperEventListener
        {
            public int Completions;

            public void onUITweenWrapperComplete(IUITweenWrapper tween)
            {
                if (++Completions == 1)
                    UITweenHelper.instance.playTween(tween);
            }
        }

        /// <summary>What the combo's and the numbers' kept tweens do (played again on their wrapper): one played again as it
        /// completes runs again and completes a second time.</summary>
        [Fact]
        public void A_tween_played_again_at_its_completion_runs_and_completes_again()
        {
            GameObject target = new GameObject("tweened");
            UITweenData grow = new UITweenData(UITweenData.TweenType.Scale);
            grow.setTo(new Vector3(2f, 2f, 1f));
            Replayer listener = new Replayer();
            try
            {
                Assert.True(UITweenHelper.instance.startTween(target, grow, listener: listener, recycleType: UITweenDefines.RecycleType.Kill));
                Play.Frames(5);
                Assert.Equal(2, listener.Completions);
            }
            finally
            {
                UITweenHelper.instance.killTween(target);
                UnityEngine.Object.DestroyImmediate(target);
            }
        }

        /// <summary>The battle window's HP bar set at once (setHPFrom directly) to 0 of a total of 0 shows no fill.</summary>
        [Fact]
        public void A_progress_bar_of_an_empty_range_shows_no_fill()
        {
            GameObject parent = new GameObject("bars");
            try
            {
                UIProgressBarWrapper bar = UIWrapperCreator.instance.createUIProgressBarWrapper(parent, UIWrapper.UILayout.Vertical, false, null, "", "", 0, 0, 0, 0, 0);
                bar.setValue(0, 0, 0, true);
                Assert.Equal(0f, bar.getProgressBar().value);
                Assert.False(bar.getProgressBar().foregroundWidget.gameObject.activeSelf);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(parent);
            }
        }

        /// <summary>A fade whose start alpha is fixed and whose end is relative to the current alpha sets its start alpha
        /// instead of adding it to the current one.</summary>
        [Fact]
        public void A_fade_with_a_fixed_start_and_a_relative_end_starts_at_its_start_alpha()
        {
            GameObject target = new GameObject("faded");
            try
            {
                UIWidget widget = target.AddComponent<UIWidget>();
                UITweenData fade = new UITweenData(UITweenData.TweenType.Alpha);
                fade.setFrom(0.3f);
                fade.setTo(-0.3f);
                fade.toCurrentX = UITweenData.TweenFromType.Current;
                UITweenHelper.instance.applyTweenFromValue(target, fade, null, null);
                Assert.Equal(0.3f, widget.alpha, 3);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(target);
            }
        }

        /// <summary>The battle window's HP and MP bars are progress bars of the vertical layout; one made reversed, or set back,
        /// fills the other way than a plain one.</summary>
        [Fact]
        public void A_vertical_progress_bar_set_reversed_fills_the_other_way()
        {
            GameObject parent = new GameObject("bars");
            try
            {
                UIProgressBarWrapper plain = UIWrapperCreator.instance.createUIProgressBarWrapper(parent, UIWrapper.UILayout.Vertical, false, null, "", "", 0, 0, 0, 0, 0);
                UIProgressBarWrapper reversed = UIWrapperCreator.instance.createUIProgressBarWrapper(parent, UIWrapper.UILayout.Vertical, true, null, "", "", 0, 0, 0, 0, 0);
                Assert.Equal(UIProgressBar.FillDirection.TopToBottom, plain.getProgressBar().fillDirection);
                Assert.Equal(UIProgressBar.FillDirection.BottomToTop, reversed.getProgressBar().fillDirection);
                reversed.reverse = false;
                Assert.Equal(UIProgressBar.FillDirection.TopToBottom, reversed.getProgressBar().fillDirection);
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(parent);
            }
        }

        [Fact]
        public void The_attack_button_beats_the_copys_monster_and_the_win_goes_to_the_server_and_the_result_window()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            using (Heard heard = new Heard("COPY_END_DO"))
            {
                Battle.Enter();
                try
                {
                    IPlayer pirate = Battle.Fighter(Battle.Pirate);
                    Assert.Equal(3f, pirate.getRoleData().getCurrentHP());
                    LoggedInGame.Until("a hit on the pirate", () =>
                    {
                        Battle.Hit();
                        return pirate.getRoleData().getCurrentHP() < 3f;
                    });
                    Battle.HitUntil("the pirate's end", () => heard.Bodies.ContainsKey("COPY_END_DO"));
                    MessageCopyEndNoti sent = (MessageCopyEndNoti)heard.Bodies["COPY_END_DO"];
                    Assert.Equal(Battle.Copy, sent.copyid);
                    Assert.Equal(1, sent.sucess);
                    Assert.Equal(BattleStateDefine.BattleState.TYPE_BATTLE_SUCCESS, Battle.Controller.getBattleState());

                    // The server stand-in's answer: the end as the client reported it. Its close goes back to the copy's island, the city.
                    LoggedInGame.Until("the result window", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.RESULT_MEDIATOR));
                    string result = Social.Window("ResultPF");
                    Assert.True(LoggedInGame.Shown(result + "winContainer"));
                    Assert.Equal("Pirate Cove", Social.Text(result + "copyNameTxt/label"));
                    Assert.True(LoggedInGame.Shown(result + "starList/0"));
                    LoggedInGame.Input("click " + result + "btnClose");
                    LoggedInGame.Until("the city's main windows", () => Array.TrueForAll(LoggedInGame.MainWindows, LoggedInGame.IsWindowShown));
                    Assert.Empty(EngineHost.Exceptions);
                }
                finally
                {
                    Battle.Leave();
                }
            }
        }
    
        /// <summary>The unique-skill button, hidden at the fight's start, shows once the role's SP is full (BattlePF's queue 14)
        /// and its touch plays the career's unique skill (skill slot 14, the archer's arrow storm 1401, given with its login)
        /// to its end; its blow (frame 5 of big_skill_pre, the role's whole attack) kills the pirate in its reach. SP is what
        /// the fight gives: each blow the role takes adds its damage (the pirate's do 1) up to the maximum, 49 % of its HP (4
        /// of the 10 the server gives it here).</summary>
        [Fact]
        public void The_blows_the_role_takes_fill_its_SP_and_the_unique_skill_button_plays_the_unique_skill()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 10, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 10, 10, 100);
            Battle.Enter();
            try
            {
                string button = "UIRoot/Camera/center/BattlePF(Clone)/toolsBar/ToolBigSkill";
                Assert.False(LoggedInGame.Shown(button));
                RoleData role = Battle.Fighter(GameCommonInfo.MY_UID).getRoleData();
                LoggedInGame.Until("the unique-skill button", () => LoggedInGame.Shown(button));
                Assert.Equal(4f, role.getCurrentSP());
                Assert.True(role.getCurrentHP() <= 6f);
                IFightPlayer fighter = Battle.Fighter(GameCommonInfo.MY_UID).getFighter();
                IPlayer pirate = Battle.Fighter(Battle.Pirate);
                Assert.Equal(3f, pirate.getRoleData().getCurrentHP());
                LoggedInGame.Input("click " + button);
                Assert.Equal(PlayerStateDefine.UNIQUE_SKILLS, fighter.getState());
                Assert.Equal(1401, fighter.getPlayerDataMediator().getCurrentSkillInfoID());
                LoggedInGame.Until("the unique skill's end", () => fighter.getState() != PlayerStateDefine.UNIQUE_SKILLS);
                Assert.Equal(0f, pirate.getRoleData().getCurrentHP());
                Assert.Equal(BattleStateDefine.BattleState.TYPE_BATTLE_SUCCESS, Battle.Controller.getBattleState());
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Battle.Leave();
            }
        }

        /// <summary>The joystick held in copy 10101 walks the role at its row's walk speed, away from the pirate; walked past the
        /// run time (2.5 s) it goes at its run speed, and the attack button then strikes with its run attack.</summary>
        [Fact]
        public void Walked_past_the_run_time_in_a_copy_the_role_runs_and_attacks_with_its_run_attack()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Battle.Enter();
            try
            {
                IFightPlayer role = Battle.Fighter(GameCommonInfo.MY_UID).getFighter();
                PlayerDataMediator data = role.getPlayerDataMediator();
                MapTests.Stick("On_JoystickTouchStart", Vector2.zero);
                float x = role.getPosition().x;
                Vector2 walk = Vector2.zero;
                for (int i = 0; i < 90; i++)
                {
                    MapTests.Stick("On_JoystickMove", Vector2.left);
                    Play.Frames(1);
                    if (i == 59)
                    {
                        Assert.False(data.isWalkRunState());
                        Assert.InRange(role.getPosition().x, x - 8.5f, x - 6f);
                        x = role.getPosition().x;
                        walk = data.getWalkSpeed();
                    }
                }
                Assert.Equal(PlayerStateDefine.WALK, role.getState());
                Assert.True(data.isWalkRunState());
                Assert.Equal(data.getRunSpeed(), data.getWalkSpeed());
                Assert.True(data.getRunSpeed().x > walk.x);
                // Half a second more at the walk speed, then half a second at the run speed.
                Assert.InRange(role.getPosition().x, x - (walk.x + data.getRunSpeed().x) / 2 - 0.3f, x - (walk.x + data.getRunSpeed().x) / 2 + 0.3f);

                GameObject button = GameObject.Find(Battle.Attack);
                UICamera.Notify(button, "OnPress", true);
                LoggedInGame.Until("the attack", () => role.getState() == PlayerStateDefine.COMMON_ATTACK);
                UICamera.Notify(button, "OnPress", false);
                Assert.True(data.isWalkKeepState());
                Assert.Equal(data.getRunAttackList()[0], data.getCurrentSkillInfoID());
                MapTests.Stick("On_JoystickMoveEnd", Vector2.zero);
                MapTests.Stick("On_JoystickTouchUp", Vector2.zero);
                LoggedInGame.Until("the attack's end", () => role.getState() != PlayerStateDefine.COMMON_ATTACK);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Battle.Leave();
            }
        }

        /// <summary>The archer's attack 201 fires its arrow (missile 202) at frame 5: the arrow flies from the archer, its
        /// model's attack frame strikes the pirate with the arrow's own skill 202 (its emitter's) and the strike ends it
        /// (att_end) before its 1 s age. The next attack takes the same arrow from the pool, and it strikes again.</summary>
        [Fact]
        public void The_archers_attack_fires_an_arrow_that_flies_and_strikes_the_pirate()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Battle.Enter();
            try
            {
                IPlayer pirate = Battle.Fighter(Battle.Pirate);
                Func<IPlayer> shoot = () =>
                {
                    pirate.getRoleData().setCurrentHP(3f);
                    IPlayer arrow = null;
                    // A touch while the pirate's blow holds the role starts no attack: touched again, as a player does.
                    LoggedInGame.Until("the arrow", () =>
                    {
                        GameObject button = GameObject.Find(Battle.Attack);
                        UICamera.Notify(button, "OnPress", true);
                        EngineHost.RunRealTime(0.1f);
                        UICamera.Notify(button, "OnPress", false);
                        for (int i = 0; i < 15 && arrow == null; i++)
                        {
                            EngineHost.RunFrames(1);
                            arrow = Battle.Controller.getAllPlayer().Find(p => p is IMissile);
                        }
                        return arrow != null;
                    });
                    Assert.Equal(202, arrow.getRoleData().getConfigID());
                    Assert.Equal(GameCommonInfo.MY_UID, arrow.getRoleData().getMissileOwnInfo().ownRoleData.uniqueID);
                    float from = arrow.getPosition3().x, to = from;
                    int frames = 0;
                    while (Battle.Controller.getAllPlayer().Contains(arrow) && frames++ < 60)
                    {
                        to = arrow.getPosition3().x;
                        EngineHost.RunFrames(1);
                    }
                    Assert.True(to > from, "the arrow flies toward the pirate");
                    Assert.True(frames < 30, "the strike ends the arrow before its age");
                    Assert.True(pirate.getRoleData().getCurrentHP() < 3f);
                    EngineHost.RunRealTime(0.6f);
                    return arrow;
                };
                IPlayer first = shoot();
                Assert.Same(first, shoot());
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Battle.Leave();
            }
        }

        /// <summary>A plane emitter (a missile emitter row of type 2) turned to the left mirrors its particles' velocity across x
        /// only: a missile that rises to the right rises to the left too.</summary>
        [Fact]
        public void A_plane_missile_emitter_turned_left_mirrors_its_velocity_only_across_x()
        {
            XYPlaneMissileParticleEmitter emitter = new XYPlaneMissileParticleEmitter();
            emitter.setParticleVelocity(new Vector3(3f, 4f, 0f));
            emitter.setEmitterOffset(Vector3.zero);
            emitter.attachGenerator(new SimpleParticleGenerator());
            emitter.turnLeft();
            Assert.Equal(new Vector3(-3f, 4f, 0f), emitter.emitParticle().velocity);
            emitter.turnRight();
            Assert.Equal(new Vector3(3f, 4f, 0f), emitter.emitParticle().velocity);
        }

        /// <summary>A missile's x acceleration (an updater row of type 2) speeds a particle turned left from rest along -x, as it
        /// speeds one turned right along +x.</summary>
        [Fact]
        public void A_missiles_x_acceleration_speeds_a_particle_turned_left_from_rest()
        {
            XAccelerateParticleUpdater updater = new XAccelerateParticleUpdater();
            updater.setXAccelerate(10f);
            Particle particle = new Particle { faceRight = false };
            updater.updateParticle(0.1f, particle);
            Assert.Equal(-1f, particle.velocity.x, 3);
        }

        /// <summary>A combo of the archer's shot 201 and the slash 1101, each with its own gravity (its row's gravity), pulls the
        /// role with one skill's gravity at a time, and with none once the combo has ended.</summary>
        [Fact]
        public void A_combo_of_skills_with_their_own_gravity_leaves_no_gravity_once_it_ends()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Battle.Enter();
            SkillInfoConfigData shot = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData(1, 201);
            SkillInfoConfigData slash = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData(1, 1101);
            IFightPlayer role = Battle.Fighter(GameCommonInfo.MY_UID).getFighter();
            PlayerDataMediator data = role.getPlayerDataMediator();
            List<int> combo = data.getCommonAttackList();
            try
            {
                RoleData pirate = Battle.Fighter(Battle.Pirate).getRoleData();
                pirate.setHP(1000);
                pirate.setCurrentHP(1000f);
                shot.m_gravity = -2f;
                slash.m_gravity = -3f;
                combo.Add(1101);
                GameObject button = GameObject.Find(Battle.Attack);
                UICamera.Notify(button, "OnPress", true);
                LoggedInGame.Until("the shot", () => role.getState() == PlayerStateDefine.COMMON_ATTACK);
                UICamera.Notify(button, "OnPress", false);
                EngineHost.RunFrames(1);
                Assert.Equal(-2f, data.getAcceleratedSpeed().y);
                // A second touch during the shot queues the combo's next step, which follows in the same attack.
                UICamera.Notify(button, "OnPress", true);
                EngineHost.RunFrames(1);
                UICamera.Notify(button, "OnPress", false);
                LoggedInGame.Until("the combo's slash", () => data.getCurrentSkillInfoID() == 1101);
                Assert.Equal(PlayerStateDefine.COMMON_ATTACK, role.getState());
                Assert.Equal(-3f, data.getAcceleratedSpeed().y);
                LoggedInGame.Until("the combo's end", () => role.getState() != PlayerStateDefine.COMMON_ATTACK);
                Assert.Equal(Vector3.zero, data.getAcceleratedSpeed());
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                shot.m_gravity = slash.m_gravity = 0f;
                combo.Remove(1101);
                Battle.Leave();
            }
        }

        [Fact]
        public void The_copys_monster_beats_a_weak_role_and_the_loss_goes_to_the_server_and_the_result_window()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 2, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 2, 10, 100);
            using (Heard heard = new Heard("COPY_END_DO"))
            {
                Battle.Enter();
                try
                {
                    // The pirate's fight (its monster AI) strikes the role until it falls.
                    LoggedInGame.Until("the role's fall", () => heard.Bodies.ContainsKey("COPY_END_DO"));
                    MessageCopyEndNoti sent = (MessageCopyEndNoti)heard.Bodies["COPY_END_DO"];
                    Assert.Equal(0, sent.sucess);
                    Assert.Equal(0f, Battle.Fighter(GameCommonInfo.MY_UID).getRoleData().getCurrentHP());
                    Assert.Equal(BattleStateDefine.BattleState.TYPE_BATTLE_FAILED, Battle.Controller.getBattleState());

                    // The server stand-in's answer.
                    LoggedInGame.Until("the result window", () => LoggedInGame.IsWindowShown(WindowMediatorNameDefine.RESULT_MEDIATOR));
                    string result = Social.Window("ResultPF");
                    Assert.True(LoggedInGame.Shown(result + "loseContainer"));
                    Assert.False(LoggedInGame.Shown(result + "winContainer"));
                    Assert.Empty(EngineHost.Exceptions);
                }
                finally
                {
                    Battle.Leave();
                }
            }
        }

        /// <summary>The pirate's blow on the role as the fight computes it, with the rolls the server's random serial gives
        /// (always 50): damage is the attack squared over attack plus defence, 1.2 times on a critical, nothing when dodged,
        /// 1 for a frame that does no damage.</summary>
        [Fact]
        public void The_damage_of_a_blow_follows_attack_and_defence_and_the_critical_and_dodge_rolls()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Battle.Enter();
            try
            {
                MessageRandomSerialNoti serial = new MessageRandomSerialNoti();
                serial.rands.AddRange(new[] { 50, 50, 50, 50 });
                Social.Push(serial, MessageRandomSerialNoti.msgIdentifity);

                IFightPlayer pirate = Battle.Fighter(Battle.Pirate).getFighter();
                IFightPlayer role = Battle.Fighter(GameCommonInfo.MY_UID).getFighter();
                pirate.getPlayerData().setPkAttri((int)kPKAttr.LEVEL, 100);
                role.getPlayerData().setPkAttri((int)kPKAttr.enmPKAttr_Hit, 60);
                SkillInfoConfigData skill = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData(1, 2011);
                FightAttackResultCalculation calculation = new FightAttackResultCalculation();
                Func<float, HitVO> blow = percent =>
                {
                    AttackDataVo attack = new AttackDataVo { skillInfo = skill, frameIndex = 5, nFrameData = skill.getAttackFrame(5) };
                    attack.nFrameData.hitPercent = percent;
                    HitVO hit = new HitVO();
                    calculation.calculationAttackResult(attack, pirate, role, hit);
                    return hit;
                };

                // 100 x 100 / (100 + 60) = 62; the pirate's critical rate (10) is nothing against the role's dexterity.
                role.getPlayerData().setPkAttri((int)kPKAttr.DEX, 100);
                HitVO normal = blow(1f);
                Assert.Equal(62, normal.hit);
                Assert.Equal(0, normal.type);
                Assert.Equal(1, blow(0f).hit);

                // Without dexterity the critical chance is 96 %: 62 x 1.2.
                role.getPlayerData().setPkAttri((int)kPKAttr.DEX, 0);
                HitVO critical = blow(1f);
                Assert.Equal(74, critical.hit);
                Assert.Equal(HitVO.TYPE_CRITICAL, critical.type);

                // A role that evades far more than the pirate hits is hit 29 times in 100.
                role.getPlayerData().setPkAttri((int)kPKAttr.enmPKAttr_Evd, 1000);
                HitVO dodged = blow(1f);
                Assert.Equal(0, dodged.hit);
                Assert.Equal(HitVO.HIT_TYPE_MISS, dodged.type);
            }
            finally
            {
                Battle.Leave();
            }
        }

        /// <summary>The gold copy 10401 (not a story copy, so its skill buttons show): the role's first skill, the slash 1101
        /// the server gave it with its login in slot 11, cast with the battle window's first skill button; its 5 s cooldown shows
        /// on the button and keeps a second touch from casting it again.</summary>
        [Fact]
        public void The_skill_button_casts_the_roles_first_skill_once_until_its_cooldown_ends()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO, 10401);
            try
            {
                LoggedInGame.Until("the fight", () => Battle.Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING && LoggedInGame.Shown(Battle.Skill1));
                // The copy's pirate (3 HP) would fall to the slash and end the fight: it holds out here, so the cooldown is seen in the fight.
                RoleData pirate = Battle.Fighter(Battle.Pirate).getRoleData();
                pirate.setHP(1000);
                pirate.setCurrentHP(1000f);
                IFightPlayer role = Battle.Fighter(GameCommonInfo.MY_UID).getFighter();
                GameObject button = GameObject.Find(Battle.Skill1);
                UICamera.Notify(button, "OnPress", true);
                LoggedInGame.Until("the slash", () => role.getState() == PlayerStateDefine.SKILLS && role.getPlayerDataMediator().getCurrentSkillInfoID() == 1101);
                UICamera.Notify(button, "OnPress", false);
                LoggedInGame.Until("the slash's end", () => role.getState() != PlayerStateDefine.SKILLS);
                Assert.True(LoggedInGame.Shown(Battle.Skill1 + "/mask"));

                Assert.Equal(BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING, Battle.Controller.getBattleState());
                UICamera.Notify(button, "OnPress", true);
                EngineHost.RunRealTime(0.2f);
                UICamera.Notify(button, "OnPress", false);
                Assert.NotEqual(PlayerStateDefine.SKILLS, role.getState());
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Battle.Leave();
            }
        }

        /// <summary>A skill whose row lets it move only up and down (can_move 0,0,1) or only forward (1,1,0), cast with no key
        /// held, moves the role on no axis its row does not name: the slash, made up-down-only, keeps its x; the whirl, made
        /// forward-only, keeps its depth.</summary>
        [Fact]
        public void A_skill_that_moves_only_up_down_or_only_forward_drifts_on_no_other_axis()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            ApplicationFacade.getInstance().SendNotification(ApplicationNotificationCenter.ENTER_SINGLE_COPY_DO, 10401);
            SkillInfoConfigData slash = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData(1, 1101);
            SkillInfoConfigData whirl = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData(1, 1201);
            try
            {
                LoggedInGame.Until("the fight", () => Battle.Controller.getBattleState() == BattleStateDefine.BattleState.TYPE_BATTLE_FIGHTING && LoggedInGame.Shown(Battle.Skill1));
                RoleData pirate = Battle.Fighter(Battle.Pirate).getRoleData();
                pirate.setHP(1000);
                pirate.setCurrentHP(1000f);
                IFightPlayer role = Battle.Fighter(GameCommonInfo.MY_UID).getFighter();
                slash.m_canMoveUpDown = true;
                slash.m_canMoveSpeed = new Vector2(6f, 4f);
                whirl.m_canMoveFront = whirl.m_canMoveBack = true;
                whirl.m_canMoveSpeed = new Vector2(6f, 4f);
                Func<string, int, Vector3> cast = (button, skill) =>
                {
                    Vector3 from = role.getPosition();
                    UICamera.Notify(GameObject.Find(button), "OnPress", true);
                    LoggedInGame.Until("the skill", () => role.getState() == PlayerStateDefine.SKILLS && role.getPlayerDataMediator().getCurrentSkillInfoID() == skill);
                    UICamera.Notify(GameObject.Find(button), "OnPress", false);
                    LoggedInGame.Until("the skill's end", () => role.getState() != PlayerStateDefine.SKILLS);
                    return role.getPosition() - from;
                };
                Assert.InRange(cast(Battle.Skill1, 1101).x, -0.01f, 0.01f);
                Assert.InRange(cast("UIRoot/Camera/center/BattlePF(Clone)/toolsBar/ToolSkill2", 1201).z, -0.01f, 0.01f);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                slash.m_canMoveUpDown = false;
                whirl.m_canMoveFront = whirl.m_canMoveBack = false;
                slash.m_canMoveSpeed = whirl.m_canMoveSpeed = Vector2.zero;
                Battle.Leave();
            }
        }

        /// <summary>The role's skills come with its login, in each skill slot the real skill its career has there (char_skill's
        /// default_skill: career 2 the slash 1101 in slot 11, the whirl 1201 in slot 12, the arrow storm 1401 in slot 14), and a skill's blow takes its attack from
        /// the skill's level row: the whirl at level 1 adds 15 (1.2 % of the role's attack of 50 is nothing), 15 x 15 / (15 + 5)
        /// = 11 against the pirate's 5, twice that at its frame's 200 %. The role's critical rate is nothing.</summary>
        [Fact]
        public void A_skill_the_role_logs_in_with_strikes_with_the_attack_of_its_level_row()
        {
            Assert.Equal(new[] { 1101, 1201, 1401 }, AppCC.instance.myPlayerController.getRoleData().getSkillsAttackList());
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Battle.Enter();
            try
            {
                MessageRandomSerialNoti serial = new MessageRandomSerialNoti();
                serial.rands.AddRange(new[] { 50, 50 });
                Social.Push(serial, MessageRandomSerialNoti.msgIdentifity);

                IFightPlayer role = Battle.Fighter(GameCommonInfo.MY_UID).getFighter();
                IFightPlayer pirate = Battle.Fighter(Battle.Pirate).getFighter();
                role.getPlayerData().setPkAttri((int)kPKAttr.enmPKAttr_Crt, 0);
                pirate.getPlayerData().setPkAttri((int)kPKAttr.enmPKAttr_Hit, 5);
                SkillInfoConfigData whirl = (SkillInfoConfigData)ConfigDataManagerCenter.getInstance().getData(1, 1201);
                // The blow of its frame 5 as the role's attack frame hands it on (SGamePlayer: the frame's percent of the row).
                AttackDataVo attack = new AttackDataVo { skillInfo = whirl, frameIndex = 5, nFrameData = whirl.getAttackFrame(5) };
                attack.nFrameData.hitPercent = whirl.getHitPercent(5);
                HitVO hit = new HitVO();
                new FightAttackResultCalculation().calculationAttackResult(attack, role, pirate, hit);
                Assert.Equal(22, hit.hit);
                Assert.Equal(0, hit.type);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Battle.Leave();
            }
        }

        /// <summary>The story copy 10102's fight rules (its lemma_list 1,2,3 of copy_lemma), shown as the battle begins, each a
        /// BattleLemmaPF on the battle window with its name and text: the enemies' HP rule doubles the pirate's 3 HP; the rule
        /// of blows that holds only while a monster stands shows unlit as the battle begins; the MP rule, whose type the HP rule
        /// stands against, is refused.</summary>
        [Fact]
        public void A_copys_fight_rules_show_on_the_battle_window_and_change_the_fight()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Battle.Enter(10102);
            try
            {
                Transform container = GameObject.Find("UIRoot/Camera/center/BattlePF(Clone)/lemmaContainer").transform;
                LoggedInGame.Until("the fight rules", () => container.childCount == 2);
                BattleLemma hp = container.GetChild(0).GetComponent<BattleLemma>();
                BattleLemma blows = container.GetChild(1).GetComponent<BattleLemma>();
                Assert.Equal("Iron Hide:enemies' HP +100%", hp.descLabel.text);
                Assert.Equal("Fury:enemies' blows +50% while monsters stand", blows.descLabel.text);
                Assert.Equal("lemma_fury", blows.icon.spriteName);
                Assert.Equal(6f, Battle.Fighter(Battle.Pirate).getRoleData().getCurrentHP());
                Assert.False(Battle.Controller.existCopyLemmaByType(CopyLemmaConfigData.TYPE_MP_COST));
                // The rule that holds always is lit; the one with a condition shows unlit as the battle begins.
                Assert.Equal(Color.white, (Color)hp.descLabel.color);
                Assert.Equal(Color.grey, (Color)blows.descLabel.color);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                Battle.Leave(10102);
            }
        }

        /// <summary>The battle window's markers at the screen's edge (BattleLocateIcon, its pool): a side shows up to its cap
        /// (const 47), the next marker there waits hidden; once a shown one goes, the waiting one takes the free place and shows
        /// on its next update.</summary>
        [Fact]
        public void A_marker_waiting_at_a_full_edge_shows_once_a_shown_one_goes()
        {
            Battle.RoleFromServer(1, 50, 2, 10, 3, 500, 4, 0, 5, 10, 6, 60, 7, 20, 8, 100, 9, 500, 10, 100);
            Battle.Enter();
            List<BattleLocateIcon> used = new List<BattleLocateIcon>();
            try
            {
                BattleLocateIcon template = GameObject.Find("UIRoot/Camera/center/BattlePF(Clone)").GetComponent<BattleView>().locateIconTemplate;
                Vector3 left = Camera.main.ViewportToWorldPoint(new Vector3(-1f, 0.5f, 10f));
                BattleLocateIcon waiting = null;
                foreach (BattleLocateIcon icon in template.transform.parent.GetComponentsInChildren<BattleLocateIcon>(true))
                {
                    if (waiting != null || icon == template || BattleLocateIcon.isActivated(icon.id))
                        continue;
                    used.Add(icon);
                    icon.activeItem();
                    icon.updateLocate(left);
                    if (!BattleLocateIcon.isActivated(icon.id))
                        waiting = icon;
                }
                Assert.False(waiting.visible);
                used[0].deactiveItem();
                Assert.True(BattleLocateIcon.isActivated(waiting.id));
                waiting.updateLocate(left);
                Assert.True(waiting.visible);
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                used.ForEach(icon => icon.deactiveItem());
                Battle.Leave();
            }
        }

        /// <summary>A toggling AI point (SceneAIStateTriggerConfig naming the pirate) the role meets starts the pirate's
        /// replacing script; met again, it stops the script and gives the pirate its own AI back.</summary>
        [Fact]
        public void A_toggling_ai_point_met_twice_starts_then_stops_the_monsters_script()
        {
            Battle.Enter();
            GameObject holder = new GameObject("aiPoint");
            try
            {
                SceneAIStateTriggerConfig config = holder.AddComponent<SceneAIStateTriggerConfig>();
                config.monsterIdList.Add(Battle.Pirate);
                config.replaceScript = holder.AddComponent<ShowTimeActionScript>();
                SceneStateTriggerPoint point = holder.AddComponent<SceneStateTriggerPoint>();
                point.config = config;
                point.toggle = true;
                point.triggerBase = SceneConfigEnums.TriggerBase.RoundTable;
                SGamePlayer role = (SGamePlayer)Battle.Fighter(GameCommonInfo.MY_UID).getFighter();
                SGamePlayer pirate = (SGamePlayer)Battle.Fighter(Battle.Pirate).getFighter();

                role.onTriggerStart(null, point);
                Assert.True(pirate.isAIScriptTime());
                role.onTriggerStart(null, point);
                Assert.False(pirate.isAIScriptTime());
                Assert.True(ApplicationControllerCenter.getInstance().aiApplicationController().aiAvailable(Battle.Pirate));
                Assert.Empty(EngineHost.Exceptions);
            }
            finally
            {
                UnityEngine.Object.Destroy(holder);
                Battle.Leave();
            }
        }

        /// <summary>The role's key history (ActivityKeyStateObjectManager): a key pressed on an entry a held and freed key gave
        /// back to the pool starts anew, just pressed, with no time kept.</summary>
        [Fact]
        public void A_key_pressed_after_another_was_freed_counts_as_just_pressed()
        {
            ActivityKeyStateObjectManager keys = new ActivityKeyStateObjectManager();
            keys.addActivityKeyStateBy(PlayerControlKeyCodeDefine.JUMP, (int)ActivityState.AS_DOWM, 0f);
            keys.updateKeyStateObjectsKeepTime(0.5);
            keys.removeActivityKeyState(PlayerControlKeyCodeDefine.JUMP);

            keys.addActivityKeyStateBy(PlayerControlKeyCodeDefine.ATTACK, (int)ActivityState.AS_UP, 0f);
            Assert.Equal(-1.0, keys.getKeyStateObjectByCode(PlayerControlKeyCodeDefine.ATTACK).getKeyDownKeepTime());
            keys.removeActivityKeyState(PlayerControlKeyCodeDefine.ATTACK);
            keys.addActivityKeyStateBy(PlayerControlKeyCodeDefine.ATTACK, (int)ActivityState.AS_DOWM, 0f);
            Assert.True(keys.isKeyPressed(PlayerControlKeyCodeDefine.ATTACK, true));
            keys.removeStateObjectBeyondTime(0.3);
            Assert.NotNull(keys.getKeyStateObjectByCode(PlayerControlKeyCodeDefine.ATTACK));
        }
    }
}
