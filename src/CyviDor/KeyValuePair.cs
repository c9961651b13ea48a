/*
 * A mutable pair of integers, filled by ConfigDataUtility's key-value parsers and summed by
 * addKeyValueToDict.
 */
namespace CyviDor
{
    public class KeyValuePair
	{
        public int key;
        public int value;
	}
}
