/*
 * Keeps one facade, created by the static constructor and reached through getInstance or instance.
 * sendNotify forwards to SendNotification and leaves out a null body. startup first starts an
 * InfoConfigInitializer, then sends APP_START_UP. In PureMVC that notification reaches
 * StartupCommand only if doInitializeController has already mapped the two, so call it before
 * startup. RegisterProxy and RegisterMediator run doInitialize on proxies and mediators that
 * implement the application interfaces, then pass them to the base facade.
 */
using UnityEngine;
using PureMVC.Patterns;


namespace CyviDor
{
	public class ApplicationFacade : Facade
	{
		protected ApplicationFacade()
		{
		}
		
		static ApplicationFacade()
		{
			m_instance=new ApplicationFacade();
		}
		
		public static ApplicationFacade getInstance()
		{
			// m_instance is the base Facade's field, so this cast yields null if it holds another
			// facade type.
			return m_instance as ApplicationFacade;
		}
		public static ApplicationFacade instance { get { return getInstance(); } }
		
		public static void sendNotify(string notificationName, object body=null)
		{
			if(body == null)
				getInstance().SendNotification(notificationName);
			else 
				getInstance().SendNotification(notificationName, body);
		}
		
		public void startup()
		{
			doApplicatinInitializeWorks();
			doApplicationStartup();
		}
		
		protected void doApplicationStartup()
		{
			SendNotification("APP_START_UP");
		}
		
		protected void doApplicatinInitializeWorks()
		{
			addInitializer(new InfoConfigInitializer());
		}
		
		public void startupLua()
		{
			doApplicationLuaStartup();
		}
		
		protected void doApplicationLuaStartup()
		{
			SendNotification("APP_LUA_START_UP");
		}
		
		private void addInitializer(IInitializer initializer)
		{
			initializer.startup();
		}
		
		public void doInitializeController()
		{
			RegisterCommand("APP_START_UP", typeof(StartupCommand));
		}
		
		public override void RegisterProxy(PureMVC.Interfaces.IProxy proxy)
		{
			IApplicationModel model = proxy as IApplicationModel;
			if(model != null && !model.doInitialize()){
			}
			// The proxy is registered whatever doInitialize returned.
			base.RegisterProxy(proxy);
		}
		
		public override void RegisterMediator(PureMVC.Interfaces.IMediator mediator)
		{
			IApplicationView view = mediator as IApplicationView;
			if(view != null && !view.doInitialize()){
			}
			// The mediator is registered whatever doInitialize returned.
			base.RegisterMediator( mediator );
		}
	}
}
