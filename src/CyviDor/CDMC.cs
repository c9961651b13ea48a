/*
 * Gives ConfigDataManagerCenter.getInstance() a short static property, which calls it again on
 * every read.
 */
namespace CyviDor {
	public class CDMC {
        public static ConfigDataManagerCenter instance
        {
            get { return ConfigDataManagerCenter.getInstance(); }
        }
	}
}
