/*
 * Holds a timeout flag and a KeyValue, which each new instance creates empty.
 */
namespace CyviDor
{
	public class EndCampusGameVO
	{
		public bool isTimeOut;
		public KeyValue kv = new KeyValue();
	}
}
