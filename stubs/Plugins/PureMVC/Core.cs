// PureMVC replacement (framework not served by any registry): Model, View and Controller, the three singletons a Facade works through.
using System;
using System.Collections.Generic;
using System.Reflection;
using PureMVC.Interfaces;
using PureMVC.Patterns;

namespace PureMVC.Core
{
	public class Model : IModel
	{
		protected static volatile IModel m_instance;
		protected static readonly object m_staticSyncRoot = new object();
		protected readonly Dictionary<string, IProxy> m_proxyMap = new Dictionary<string, IProxy>();
		protected readonly object m_syncRoot = new object();

		protected Model()
		{
		}

		public static IModel Instance
		{
			get
			{
				if (m_instance == null) {
					lock (m_staticSyncRoot) {
						if (m_instance == null) m_instance = new Model();
					}
				}
				return m_instance;
			}
		}

		public virtual void RegisterProxy(IProxy proxy)
		{
			lock (m_syncRoot) {
				m_proxyMap[proxy.ProxyName] = proxy;
			}
			proxy.OnRegister();
		}

		public virtual IProxy RetrieveProxy(string proxyName)
		{
			// A null name gives null here (and false in HasProxy). PureMVC's Model hands the name
			// straight to its dictionary, which throws ArgumentNullException on null.
			lock (m_syncRoot) {
				IProxy proxy;
				return proxyName != null && m_proxyMap.TryGetValue(proxyName, out proxy) ? proxy : null;
			}
		}

		public virtual bool HasProxy(string proxyName)
		{
			lock (m_syncRoot) {
				return proxyName != null && m_proxyMap.ContainsKey(proxyName);
			}
		}

		public virtual IProxy RemoveProxy(string proxyName)
		{
			IProxy proxy = null;
			lock (m_syncRoot) {
				if (proxyName != null && m_proxyMap.TryGetValue(proxyName, out proxy)) {
					m_proxyMap.Remove(proxyName);
				}
			}
			if (proxy != null) proxy.OnRemove();
			return proxy;
		}
	}

	public class View : IView
	{
		protected static volatile IView m_instance;
		protected static readonly object m_staticSyncRoot = new object();
		protected readonly Dictionary<string, IMediator> m_mediatorMap = new Dictionary<string, IMediator>();
		protected readonly Dictionary<string, List<IObserver>> m_observerMap = new Dictionary<string, List<IObserver>>();
		protected readonly object m_syncRoot = new object();

		protected View()
		{
		}

		public static IView Instance
		{
			get
			{
				if (m_instance == null) {
					lock (m_staticSyncRoot) {
						if (m_instance == null) m_instance = new View();
					}
				}
				return m_instance;
			}
		}

		public virtual void RegisterObserver(string notificationName, IObserver observer)
		{
			lock (m_syncRoot) {
				List<IObserver> list;
				if (!m_observerMap.TryGetValue(notificationName, out list)) {
					list = new List<IObserver>();
					m_observerMap[notificationName] = list;
				}
				list.Add(observer);
			}
		}

		/// <summary>
		/// Observers are called in the order they registered; the list is copied first, so an
		/// observer may register or remove observers while being notified.
		/// </summary>
		public virtual void NotifyObservers(INotification notification)
		{
			IObserver[] observers = null;
			lock (m_syncRoot) {
				List<IObserver> list;
				if (m_observerMap.TryGetValue(notification.Name, out list)) {
					observers = list.ToArray();
				}
			}
			if (observers == null) return;
			for (int i = 0; i < observers.Length; i++) {
				observers[i].NotifyObserver(notification);
			}
		}

		public virtual void RemoveObserver(string notificationName, object notifyContext)
		{
			lock (m_syncRoot) {
				List<IObserver> list;
				if (!m_observerMap.TryGetValue(notificationName, out list)) return;
				for (int i = 0; i < list.Count; i++) {
					if (list[i].CompareNotifyContext(notifyContext)) {
						list.RemoveAt(i);
						break;
					}
				}
				if (list.Count == 0) m_observerMap.Remove(notificationName);
			}
		}

		/// <summary>
		/// A mediator already registered under its name is not registered again. A mediator whose
		/// interest list is null listens to nothing.
		/// </summary>
		public virtual void RegisterMediator(IMediator mediator)
		{
			lock (m_syncRoot) {
				if (m_mediatorMap.ContainsKey(mediator.MediatorName)) return;
				m_mediatorMap[mediator.MediatorName] = mediator;
			}
			IList<string> interests = mediator.ListNotificationInterests();
			if (interests != null && interests.Count > 0) {
				IObserver observer = new PureMVC.Patterns.Observer("HandleNotification", mediator);
				for (int i = 0; i < interests.Count; i++) {
					RegisterObserver(interests[i], observer);
				}
			}
			mediator.OnRegister();
		}

		public virtual IMediator RetrieveMediator(string mediatorName)
		{
			lock (m_syncRoot) {
				IMediator mediator;
				return mediatorName != null && m_mediatorMap.TryGetValue(mediatorName, out mediator) ? mediator : null;
			}
		}

		public virtual IMediator RemoveMediator(string mediatorName)
		{
			IMediator mediator;
			lock (m_syncRoot) {
				if (mediatorName == null || !m_mediatorMap.TryGetValue(mediatorName, out mediator)) return null;
				m_mediatorMap.Remove(mediatorName);
			}
			IList<string> interests = mediator.ListNotificationInterests();
			if (interests != null) {
				for (int i = 0; i < interests.Count; i++) {
					RemoveObserver(interests[i], mediator);
				}
			}
			mediator.OnRemove();
			return mediator;
		}

		public virtual bool HasMediator(string mediatorName)
		{
			lock (m_syncRoot) {
				return mediatorName != null && m_mediatorMap.ContainsKey(mediatorName);
			}
		}
	}

	public class Controller : IController
	{
		protected static volatile IController m_instance;
		protected static readonly object m_staticSyncRoot = new object();
		protected IView m_view;
		protected readonly Dictionary<string, Type> m_commandMap = new Dictionary<string, Type>();
		protected readonly object m_syncRoot = new object();

		protected Controller()
		{
			m_view = View.Instance;
		}

		public static IController Instance
		{
			get
			{
				if (m_instance == null) {
					lock (m_staticSyncRoot) {
						if (m_instance == null) m_instance = new Controller();
					}
				}
				return m_instance;
			}
		}

		/// <summary>
		/// A new command object is created and executed for every notification of its name.
		/// </summary>
		public virtual void ExecuteCommand(INotification note)
		{
			Type commandType;
			lock (m_syncRoot) {
				if (!m_commandMap.TryGetValue(note.Name, out commandType)) return;
			}
			// The type is cast straight to ICommand, so a type that is not one throws
			// InvalidCastException, and non-public constructors are allowed. PureMVC skips
			// instances that are not ICommand.
			ICommand command = (ICommand)Activator.CreateInstance(commandType, true);
			command.Execute(note);
		}

		/// <summary>
		/// Registering a name again replaces its command type; the view observer is added only once.
		/// </summary>
		public virtual void RegisterCommand(string notificationName, Type commandType)
		{
			bool isNew;
			lock (m_syncRoot) {
				isNew = !m_commandMap.ContainsKey(notificationName);
				m_commandMap[notificationName] = commandType;
			}
			if (isNew) {
				m_view.RegisterObserver(notificationName, new PureMVC.Patterns.Observer("ExecuteCommand", this));
			}
		}

		public virtual bool HasCommand(string notificationName)
		{
			lock (m_syncRoot) {
				return notificationName != null && m_commandMap.ContainsKey(notificationName);
			}
		}

		public virtual void RemoveCommand(string notificationName)
		{
			bool removed;
			lock (m_syncRoot) {
				removed = notificationName != null && m_commandMap.Remove(notificationName);
			}
			if (removed) {
				m_view.RemoveObserver(notificationName, this);
			}
		}
	}
}
