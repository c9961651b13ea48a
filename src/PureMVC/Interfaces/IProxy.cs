/*
 * A named data holder with settable Data and hooks that run on registration and on removal.
 */
namespace PureMVC.Interfaces
{
	public interface IProxy
	{
		string ProxyName
		{
			get;
		}

		object Data
		{
			get;
			set;
		}

		void OnRegister();

		void OnRemove();
	}
}
