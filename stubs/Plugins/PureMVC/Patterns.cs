// PureMVC replacement (framework not served by any registry): Notification, Notifier, Observer, SimpleCommand, MacroCommand, Mediator and Proxy.
using System;
using System.Collections.Generic;
using System.Reflection;
using PureMVC.Interfaces;

namespace PureMVC.Patterns
{
	public class Notification : INotification
	{
		private readonly string m_name;

		public Notification(string name) : this(name, null, null)
		{
		}

		public Notification(string name, object body) : this(name, body, null)
		{
		}

		public Notification(string name, object body, string type)
		{
			m_name = name;
			Body = body;
			Type = type;
		}

		public virtual string Name
		{
			get { return m_name; }
		}

		public virtual object Body { get; set; }

		public virtual string Type { get; set; }

		public override string ToString()
		{
			return "Notification Name: " + Name + "\nBody:" + (Body == null ? "null" : Body.ToString()) + "\nType:" + (Type == null ? "null" : Type);
		}
	}

	/// <summary>
	/// Base of commands, mediators and proxies: sends notifications through the facade singleton.
	/// The facade is looked up at each use, so a notifier made before the facade still finds it.
	/// </summary>
	public class Notifier : INotifier
	{
		protected IFacade Facade
		{
			get { return PureMVC.Patterns.Facade.Instance; }
		}

		public virtual void SendNotification(string notificationName)
		{
			Facade.SendNotification(notificationName);
		}

		public virtual void SendNotification(string notificationName, object body)
		{
			Facade.SendNotification(notificationName, body);
		}

		public virtual void SendNotification(string notificationName, object body, string type)
		{
			Facade.SendNotification(notificationName, body, type);
		}
	}

	/// <summary>
	/// Calls the method named NotifyMethod (taking one INotification) on NotifyContext.
	/// </summary>
	public class Observer : IObserver
	{
		private string m_notifyMethod;
		private object m_notifyContext;

		public Observer(string notifyMethod, object notifyContext)
		{
			m_notifyMethod = notifyMethod;
			m_notifyContext = notifyContext;
		}

		public virtual string NotifyMethod
		{
			get { return m_notifyMethod; }
			set { m_notifyMethod = value; }
		}

		public virtual object NotifyContext
		{
			get { return m_notifyContext; }
			set { m_notifyContext = value; }
		}

		public virtual void NotifyObserver(INotification notification)
		{
			object context = m_notifyContext;
			// Non-public methods are found too, and only a method taking one INotification
			// matches. PureMVC searches public methods by name alone.
			MethodInfo method = context.GetType().GetMethod(m_notifyMethod,
				BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase,
				null, new Type[] { typeof(INotification) }, null);
			try {
				method.Invoke(context, new object[] { notification });
			}
			catch (TargetInvocationException e) {
				// The handler's own exception is rethrown with its stack trace, where PureMVC lets
				// reflection's TargetInvocationException escape.
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		public virtual bool CompareNotifyContext(object obj)
		{
			return ReferenceEquals(m_notifyContext, obj);
		}
	}

	public class SimpleCommand : Notifier, ICommand, INotifier
	{
		public virtual void Execute(INotification notification)
		{
		}
	}

	/// <summary>
	/// Runs its sub-commands, each created anew, in the order InitializeMacroCommand added them.
	/// </summary>
	public class MacroCommand : Notifier, ICommand, INotifier
	{
		private readonly List<Type> m_subCommandList = new List<Type>();

		public MacroCommand()
		{
			InitializeMacroCommand();
		}

		protected virtual void InitializeMacroCommand()
		{
		}

		protected void AddSubCommand(Type commandType)
		{
			m_subCommandList.Add(commandType);
		}

		public virtual void Execute(INotification notification)
		{
			// The list is kept after running, so a second Execute runs every sub-command again.
			// PureMVC removes each sub-command as it runs it.
			for (int i = 0; i < m_subCommandList.Count; i++) {
				ICommand command = (ICommand)Activator.CreateInstance(m_subCommandList[i], true);
				command.Execute(notification);
			}
		}
	}

	public class Mediator : Notifier, IMediator, INotifier
	{
		public const string NAME = "Mediator";

		protected string m_mediatorName;
		protected object m_viewComponent;

		public Mediator() : this(NAME, null)
		{
		}

		public Mediator(string mediatorName) : this(mediatorName, null)
		{
		}

		public Mediator(string mediatorName, object viewComponent)
		{
			m_mediatorName = mediatorName ?? NAME;
			m_viewComponent = viewComponent;
		}

		public virtual string MediatorName
		{
			get { return m_mediatorName; }
		}

		public virtual object ViewComponent
		{
			get { return m_viewComponent; }
			set { m_viewComponent = value; }
		}

		public virtual IList<string> ListNotificationInterests()
		{
			return new List<string>();
		}

		public virtual void HandleNotification(INotification notification)
		{
		}

		public virtual void OnRegister()
		{
		}

		public virtual void OnRemove()
		{
		}
	}

	public class Proxy : Notifier, IProxy, INotifier
	{
		public const string NAME = "Proxy";

		protected string m_proxyName;
		protected object m_data;

		public Proxy() : this(NAME, null)
		{
		}

		public Proxy(string proxyName) : this(proxyName, null)
		{
		}

		public Proxy(string proxyName, object data)
		{
			m_proxyName = proxyName ?? NAME;
			m_data = data;
		}

		public virtual string ProxyName
		{
			get { return m_proxyName; }
		}

		public virtual object Data
		{
			get { return m_data; }
			set { m_data = value; }
		}

		public virtual void OnRegister()
		{
		}

		public virtual void OnRemove()
		{
		}
	}
}
