/*
 * Command contract in which Execute receives the notification it handles.
 */
namespace PureMVC.Interfaces
{
	public interface ICommand
	{
		void Execute(INotification notification);
	}
}
