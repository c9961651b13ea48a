/*
 * Registers one new instance of each of eighteen proxy types with the facade. These instances are
 * the ones other commands later fetch by name through RetrieveProxy. StartupCommand runs this
 * first, so the proxies exist before the views and controllers are set up.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace CyviDor
{
	public class ModelsInitializeCommand : SimpleCommand
	{
		public ModelsInitializeCommand ()
		{
		}

		override public void Execute (INotification notification)
		{
			Facade.RegisterProxy (new UserInfoProxy ());
			Facade.RegisterProxy(new SceneProxy());
			Facade.RegisterProxy(new ItemProxy());
			Facade.RegisterProxy(new ChatProxy());
			Facade.RegisterProxy(new CopyProxy());
			Facade.RegisterProxy(new SkillProxy());
			Facade.RegisterProxy(new TaskProxy());
			Facade.RegisterProxy(new FriendProxy());
			Facade.RegisterProxy(new TowerProxy());
			Facade.RegisterProxy(new ShopProxy());
			Facade.RegisterProxy(new PkMatchProxy());
			Facade.RegisterProxy(new MailProxy());
			Facade.RegisterProxy(new CampusProxy());
			Facade.RegisterProxy(new GangProxy());
			Facade.RegisterProxy(new OpratingPorxy());
			Facade.RegisterProxy(new BandProxy());
			Facade.RegisterProxy(new SdkProxy());
			Facade.RegisterProxy(new RelayProxy());
		}		
	}
}
