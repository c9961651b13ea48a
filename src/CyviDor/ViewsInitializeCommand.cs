/*
 * Creates and registers the application's view mediators with the facade in a single pass, which
 * is what lets each of them start receiving the notifications it lists. Execute ignores its
 * notification and keeps no references of its own. Afterwards the mediators live in the facade's
 * view and are found by name through RetrieveMediator. The listed order matters, because PureMVC
 * runs each mediator's OnRegister as soon as it is registered. PureMVC also calls a notification's
 * observers in the order they were added.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace CyviDor
{

    /// <summary>
	/// A command to view initialization
	/// </summary>
	public class ViewsInitializeCommand : SimpleCommand
	{

		public ViewsInitializeCommand():base() 
		{
		}

		/// <summary>
		/// Each line does two things in order. First the constructor runs. Then RegisterMediator
		/// stores the instance under its MediatorName, adds an observer for every name its
		/// ListNotificationInterests returns, and calls OnRegister. A constructor or OnRegister
		/// that throws ends Execute at that point, so every mediator listed after it stays
		/// unregistered.
		/// </summary>
		public override void Execute(INotification notification)
		{
			// RetrieveMediator returns null for a name that is not yet registered. So code in an
			// OnRegister can only rely on mediators that appear above it in this list.
			Facade.RegisterMediator(new NewLoginMediator());
			Facade.RegisterMediator(new CreateRoleMediator());
			// Notifications sent from inside an OnRegister reach only the mediators registered
			// before that point. PureMVC does not replay earlier notifications to mediators added
			// later.
			Facade.RegisterMediator(new OfficialMainNavigationMediator());
			Facade.RegisterMediator(new TopMediator());
			Facade.RegisterMediator(new WipeCopyListMediator());
			Facade.RegisterMediator(new HuoDongMediator());
			Facade.RegisterMediator(new FirstPayMediator());
			Facade.RegisterMediator(new FlyMediator());
			// When several mediators list the same notification name, the one higher in this list
			// is called first. Moving a line can therefore change the order in which views react
			// to a shared event.
			Facade.RegisterMediator(new SignMediator());
			Facade.RegisterMediator(new PkScoreMediator());
			Facade.RegisterMediator(new PkScoreWindowMediator());
			Facade.RegisterMediator(new NoMaskWindowMediator());
			Facade.RegisterMediator(new GBWindowMediator());
			Facade.RegisterMediator(new GBMediator());
			Facade.RegisterMediator(new TeamWindowMediator());
			Facade.RegisterMediator(new SingleScoreMediator());
			Facade.RegisterMediator(new SingleScoreWindowMediator());
			Facade.RegisterMediator(new SingleInviteMediator());
			Facade.RegisterMediator(new CopyDetailsMediator());
			Facade.RegisterMediator(new ResultMediator());
			Facade.RegisterMediator(new WantedResultMediator());
			Facade.RegisterMediator(new LevelUpMediator());
			Facade.RegisterMediator(new BuyAttrMediator());
            Facade.RegisterMediator(new AttrGetMediator());
			Facade.RegisterMediator(new BoxOpenMediator());
            Facade.RegisterMediator(new RankUpPromptMediator());

			// The blank-line groups mean nothing to the code; only the sequence of calls counts. A
			// line can move between groups as long as its position relative to the mediators it
			// depends on is kept.
			Facade.RegisterMediator(new ControlPanelMediator());
			Facade.RegisterMediator(new ControlPanelDoubleMediator());
			Facade.RegisterMediator(new RoleHeadMediator());
			Facade.RegisterMediator   (new BattleControlMediator());

			// Every mediator here is constructed and registered at startup, whether or not its
			// view is ever used. Any work in a constructor or OnRegister therefore adds to the
			// time this command takes.
			Facade.RegisterMediator(new FirstSceneMediator());

			Facade.RegisterMediator(new AppInitDummyMediator());

            Facade.RegisterMediator(new LingQiMediator());
            Facade.RegisterMediator(new LingShouMediator());
            Facade.RegisterMediator(new LingShouWindowMediator());
            Facade.RegisterMediator(new PKListMediator());
            Facade.RegisterMediator(new StoneMediator());
            Facade.RegisterMediator(new StoneWindowMediator());
            Facade.RegisterMediator(new WipeWindowMediator());
            Facade.RegisterMediator(new WeaponTipsMediator());

            Facade.RegisterMediator(new TaskPromptMediator());
            Facade.RegisterMediator(new MyBandMediator());
			Facade.RegisterMediator(new PkShowMediator());
			// A notification sent before this command has run reaches no mediator at all. Any
			// startup step that sends notifications meant for these views has to come after it.
			Facade.RegisterMediator(new BattleMediator());
            Facade.RegisterMediator(new LoadMediator());
			Facade.RegisterMediator(new PlayerWithTerrainMediator());
			Facade.RegisterMediator(new EffectMediator());
			Facade.RegisterMediator(new WorldBossResultMediator());
			Facade.RegisterMediator(new PaoMaDengMediator());
            Facade.RegisterMediator(new TeamResultMediator());
			Facade.RegisterMediator(new ServerSelectMediator());
			Facade.RegisterMediator(new CheckRoleMediator());
			Facade.RegisterMediator(new NPetMediator());
            Facade.RegisterMediator(new CommonWindowMediator());
			Facade.RegisterMediator(new NPetExchangeMediator());
			Facade.RegisterMediator(new NPetShopMediator());
			Facade.RegisterMediator(new NewAvatarMediator());
			Facade.RegisterMediator(new CommonWindow2Mediator());
			Facade.RegisterMediator(new CommonWindow3Mediator());
			Facade.RegisterMediator(new NewSysMediator());
			Facade.RegisterMediator(new RoleRankUpMediator());
			Facade.RegisterMediator(new RoleRankUpMediator());

			// Mediators are keyed by MediatorName, not by type. PureMVC's view ignores a
			// RegisterMediator call whose name is already in its map, so that instance gets no
			// observers and no OnRegister call.
			Facade.RegisterMediator (new WeaponMediator());
			Facade.RegisterMediator (new WeaponDrawMediator());
			Facade.RegisterMediator (new WeaponGambleMediator());
			Facade.RegisterMediator(new TaskPanelMediator());
			Facade.RegisterMediator(new AliveAwardMediator());

            Facade.RegisterMediator(new ActiveShowMediator());
			Facade.RegisterMediator(new RiskMediator());
			Facade.RegisterMediator(new MagicMediator());
			Facade.RegisterMediator(new MagicDrawMediator());
			Facade.RegisterMediator(new NewMapMediator());
            Facade.RegisterMediator(new NewSmallMapMediator());
			Facade.RegisterMediator(new SpritePromptMediator());
            Facade.RegisterMediator(new WantedFightMediator());
			Facade.RegisterMediator(new StPopMediator());
            Facade.RegisterMediator(new BeStrongMediator()); 

			Facade.RegisterMediator(new CampusShopMediator());
			Facade.RegisterMediator(new DayCopyShopMediator());
			Facade.RegisterMediator(new ChatMediator());
			Facade.RegisterMediator(new RoleMediator());
			Facade.RegisterMediator(new SkillMediator());
            Facade.RegisterMediator(new BoatMediator());
            Facade.RegisterMediator(new ShipSelectMediator());
            Facade.RegisterMediator(new ShipSeaMediator());
            Facade.RegisterMediator(new FlowerMediator());
            Facade.RegisterMediator(new FlowerRankMediator());

            Facade.RegisterMediator(new SecretCopyResultMediator());
            Facade.RegisterMediator(new DecorateTipsMediator());
            Facade.RegisterMediator(new DecorateMediator());
            Facade.RegisterMediator(new ComposeMediator());
            // These instances stay registered for as long as the facade keeps them. Taking one out
            // of service means calling RemoveMediator, which drops its observers and calls its
            // OnRemove.
            Facade.RegisterMediator(new TowerDeadMediator());
            Facade.RegisterMediator(new MailMediator());
            Facade.RegisterMediator(new EliteMediator());

            Facade.RegisterMediator(new GangMediator());
            Facade.RegisterMediator(new MyGangMediator());
            Facade.RegisterMediator(new MyGangWindowMediator());
            Facade.RegisterMediator(new SysSetMediator());
            Facade.RegisterMediator(new NPetGambleMediator());
            Facade.RegisterMediator(new Day7Mediator());

            Facade.RegisterMediator(new RankMediator());
            Facade.RegisterMediator(new GangTaskMediator());
            Facade.RegisterMediator(new PkInviteMediator());
            Facade.RegisterMediator(new AnswerPkMediator());
            Facade.RegisterMediator(new TeamMediator());
            Facade.RegisterMediator(new PKMatchMediator());
            Facade.RegisterMediator(new PKRankMediator());
            Facade.RegisterMediator(new PKShopMediator());
            Facade.RegisterMediator(new DiamondShopMediator());
            Facade.RegisterMediator(new PKMatchFightMediator());
            Facade.RegisterMediator(new DayCopyMediator());
            Facade.RegisterMediator(new DayResultMediator());
            Facade.RegisterMediator(new StarAwardMediator());

            Facade.RegisterMediator(new SecretFightMediator());
            Facade.RegisterMediator(new SecretExtraMediator());
            Facade.RegisterMediator(new EliteWipeResultMediator());
            Facade.RegisterMediator(new FriendSimpleMediator());
            Facade.RegisterMediator(new BagMediator());
            Facade.RegisterMediator(new BottleAwardMediator());
            Facade.RegisterMediator(new PVPResultMediator());
            Facade.RegisterMediator(new BuffDetailsMediator());
            Facade.RegisterMediator(new ExpeditionResultMediator());
            Facade.RegisterMediator(new ExpeditionAwardMediator());
            Facade.RegisterMediator(new ExpeditionFightMediator());
            Facade.RegisterMediator(new CampusMediator());

            // A second run of this command would build a fresh instance for every line. Any of
            // those whose name is already registered would be skipped, so the first instances keep
            // receiving notifications.
            Facade.RegisterMediator(new SmallGameMediator());
            Facade.RegisterMediator(new SmallGameInviteWorldMediator());
            Facade.RegisterMediator(new SmallGameCountBoxMediator());
            Facade.RegisterMediator(new SmallGameShapeMediator());
            Facade.RegisterMediator(new SmallGameResultMediator());
            Facade.RegisterMediator(new SmallGameCountDownMediator());
            Facade.RegisterMediator(new DayFightResultMediator());
            Facade.RegisterMediator(new RechargeActMediator());
            Facade.RegisterMediator(new VipMediator());
            Facade.RegisterMediator(new KaiFuMediator());
            Facade.RegisterMediator(new NoticeMediator());

            Facade.RegisterMediator(new NPCEventMediator());
            Facade.RegisterMediator(new NPCFindMediator());
            Facade.RegisterMediator(new CampusEntryMediator());
            Facade.RegisterMediator(new ExpeditionEntryMediator());
            Facade.RegisterMediator(new PromptMediator());
            Facade.RegisterMediator(new NPCTalkMediator());
            Facade.RegisterMediator(new GuideTalkMediator());
            Facade.RegisterMediator(new GuideMediator());
            Facade.RegisterMediator(new GuideSelectMediator());
            Facade.RegisterMediator(new SmallGameGradeUpMediator());
            Facade.RegisterMediator(new DayFightMediator());
            Facade.RegisterMediator(new FriendMediator());
            Facade.RegisterMediator(new GangEntryMediator());
            Facade.RegisterMediator(new WorldBossMediator());
            Facade.RegisterMediator(new DaTiMediator());
            Facade.RegisterMediator (new Floor100Mediator());
            Facade.RegisterMediator(new Meter100Mediator());
            Facade.RegisterMediator(new UpdateMediator());
            Facade.RegisterMediator(new ReviveMediator());

            Facade.RegisterMediator(new PocketWipeMediator());
            Facade.RegisterMediator(new XiuXingMediator());
            Facade.RegisterMediator(new XiuXingResultMediator());
            Facade.RegisterMediator(new PetCopyMediator());

            Facade.RegisterMediator(new PKScoreBattleMediator());
            // A mediator placed at the end can reach every other mediator from its OnRegister. It
            // is also the last to be called for any notification it shares with mediators listed
            // above.
            Facade.RegisterMediator(new LoginNoticeMediator());
        }
        
    }
}
