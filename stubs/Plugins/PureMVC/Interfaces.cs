// PureMVC replacement (framework not served by any registry): the interfaces beside the project's own ICommand and IProxy.
using System;
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
	public interface INotification
	{
		string Name { get; }

		object Body { get; set; }

		string Type { get; set; }

		string ToString();
	}

	public interface INotifier
	{
		void SendNotification(string notificationName);

		void SendNotification(string notificationName, object body);

		void SendNotification(string notificationName, object body, string type);
	}

	public interface IObserver
	{
		string NotifyMethod { set; }

		object NotifyContext { set; }

		void NotifyObserver(INotification notification);

		bool CompareNotifyContext(object obj);
	}

	public interface IMediator
	{
		string MediatorName { get; }

		object ViewComponent { get; set; }

		IList<string> ListNotificationInterests();

		void HandleNotification(INotification notification);

		void OnRegister();

		void OnRemove();
	}

	public interface IModel
	{
		void RegisterProxy(IProxy proxy);

		IProxy RetrieveProxy(string proxyName);

		IProxy RemoveProxy(string proxyName);

		bool HasProxy(string proxyName);
	}

	public interface IView
	{
		void RegisterObserver(string notificationName, IObserver observer);

		void RemoveObserver(string notificationName, object notifyContext);

		void NotifyObservers(INotification notification);

		void RegisterMediator(IMediator mediator);

		IMediator RetrieveMediator(string mediatorName);

		IMediator RemoveMediator(string mediatorName);

		bool HasMediator(string mediatorName);
	}

	public interface IController
	{
		void RegisterCommand(string notificationName, Type commandType);

		void ExecuteCommand(INotification notification);

		void RemoveCommand(string notificationName);

		bool HasCommand(string notificationName);
	}

	public interface IFacade : INotifier
	{
		void RegisterProxy(IProxy proxy);

		IProxy RetrieveProxy(string proxyName);

		IProxy RemoveProxy(string proxyName);

		bool HasProxy(string proxyName);

		void RegisterCommand(string notificationName, Type commandType);

		void RemoveCommand(string notificationName);

		bool HasCommand(string notificationName);

		void RegisterMediator(IMediator mediator);

		IMediator RetrieveMediator(string mediatorName);

		IMediator RemoveMediator(string mediatorName);

		bool HasMediator(string mediatorName);

		void NotifyObservers(INotification notification);
	}
}
