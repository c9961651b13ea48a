/*
 * Evaluates game-state conditions written as a letter prefix followed by a numeric id. Each one
 * answers whether a guide is done, a system is open, a task is in a given state or a copy bag is
 * in a given state. A single lazily created instance replaces the base instance property, and any
 * expression whose prefix matches none of these falls through to the base check.
 */
using UnityEngine;
using System;

namespace CyviDor {
public class GameExpressionAssist : UtilityExpressionAssist {
	static private GameExpressionAssist m_instance = null; 
	static public new GameExpressionAssist instance  
	{  
		get  
		{  
			if( m_instance == null )  
				m_instance = new GameExpressionAssist();
			
			return m_instance;  
		}  
	}

	/// <summary>
	/// Prefixes are tested with IndexOf(...) == 0 in this order, so an expression starting with g
	/// or s never reaches the base class. The rest of the string must parse as an int or int.Parse
	/// throws; for example "td12" asks whether task 12 is in the commit state.
	/// </summary>
	public override bool isExpressionParamRight(string exp) {
		if (exp.IndexOf("g") == 0) {
			return ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(int.Parse(exp.Substring("g".Length)));
		}
		else if (exp.IndexOf("s") == 0) {
			return ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(int.Parse(exp.Substring("s".Length)));
		}
		else if (exp.IndexOf("td") == 0) {
			return ApplicationControllerCenter.getInstance().taskController.getTaskState(int.Parse(exp.Substring("td".Length))) == TaskController.TASK_STATUS_COMMIT;
		}
		else if (exp.IndexOf("tf") == 0) {
			return ApplicationControllerCenter.getInstance().taskController.getTaskState(int.Parse(exp.Substring("tf".Length))) == TaskController.STATE_COMPLETED;
		}
		else if (exp.IndexOf("tc") == 0) {
			return ApplicationControllerCenter.getInstance().taskController.getTaskState(int.Parse(exp.Substring("tc".Length))) == TaskController.TASK_STATUS_FINISH;
		}
		else if (exp.IndexOf("task") == 0) {
			// The task prefix is true for any of three states: accepted, commit or completed.
			int nTaskState = ApplicationControllerCenter.getInstance().taskController.getTaskState(int.Parse(exp.Substring("task".Length)));
			return nTaskState == TaskController.STATE_ACCEPTED || nTaskState == TaskController.TASK_STATUS_COMMIT || nTaskState == TaskController.STATE_COMPLETED;
		}
		else if (exp.IndexOf("tj") == 0) {
			return ApplicationControllerCenter.getInstance().taskController.getTaskState(int.Parse(exp.Substring("tj".Length))) == TaskController.STATE_ACCEPTED;
		}
		else if (exp.IndexOf("cno") == 0) {
			return ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBagState(int.Parse(exp.Substring("cno".Length))) == CopyConfigData.NOT_FINISH;
		}
		else if (exp.IndexOf("cop") == 0) {
			return ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBagState(int.Parse(exp.Substring("cop".Length))) == CopyConfigData.FINISH_CHALLENGE;
		}
		else if (exp.IndexOf("cfi") == 0) {
			return ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBagState(int.Parse(exp.Substring("cfi".Length))) == CopyConfigData.FINISH_CHALLENGE;
		}
		else
			return base.isExpressionParamRight(exp);
	}
}

}
