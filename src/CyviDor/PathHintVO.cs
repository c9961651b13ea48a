/*
 * Pairs a path config with a hint text, both set by the constructor.
 */
using UnityEngine;

namespace CyviDor {
	public class PathHintVO {
		public string text = string.Empty;
		public PathConfigData pathConfig = null;
		public PathHintVO(PathConfigData vConfig, string vText) {
			pathConfig = vConfig;
			text = vText;
		}
	}
}
