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

	public override bool isExpressionParamRight(string exp) {
		if (exp.IndexOf("g") == 0) {
			return ApplicationControllerCenter.getInstance().guideApplicationcontroller().isGuideComplete(int.Parse(exp.Substring("g".Length)));
		}
		else if (exp.IndexOf("s") == 0) {
			return ApplicationControllerCenter.getInstance().myPlayerApplicationController().isSysOpen(int.Parse(exp.Substring("s".Length)));
		}
		else if (exp.IndexOf("td") == 0) {
			return ApplicationControllerCenter.getInstance().taskController.getTaskState(int.Parse(exp.Substring("td".Length))) == TASK_CURR_STATE.COMPLETED;
		}
		else if (exp.IndexOf("tf") == 0) {
			return ApplicationControllerCenter.getInstance().taskController.getTaskState(int.Parse(exp.Substring("tf".Length))) == TASK_CURR_STATE.NOTGETDRAGON;
		}
		else if (exp.IndexOf("tc") == 0) {
			return ApplicationControllerCenter.getInstance().taskController.getTaskState(int.Parse(exp.Substring("tc".Length))) == TASK_CURR_STATE.FINISH;
		}
		else if (exp.IndexOf("task") == 0) {
			int nTaskState = ApplicationControllerCenter.getInstance().taskController.getTaskState(int.Parse(exp.Substring("task".Length)));
			return nTaskState == TASK_CURR_STATE.ACCEPTED || nTaskState == TASK_CURR_STATE.COMPLETED || nTaskState == TASK_CURR_STATE.NOTGETDRAGON;
		}
		else if (exp.IndexOf("tj") == 0) {
			return ApplicationControllerCenter.getInstance().taskController.getTaskState(int.Parse(exp.Substring("tj".Length))) == TASK_CURR_STATE.ACCEPTED;
		}
		else if (exp.IndexOf("cno") == 0) {
			return ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBagState(int.Parse(exp.Substring("cno".Length))) == ActCopyModel.COPY_CURR_STATE.COPY_OPEN;
		}
		else if (exp.IndexOf("cop") == 0) {
			return ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBagState(int.Parse(exp.Substring("cop".Length))) == ActCopyModel.COPY_CURR_STATE.COPY_PASS;
		}
		else if (exp.IndexOf("cfi") == 0) {
			return ApplicationControllerCenter.getInstance().copyApplicationController().getCopyBagState(int.Parse(exp.Substring("cfi".Length))) == ActCopyModel.COPY_CURR_STATE.COPY_FINISH;
		}
		else
			return base.isExpressionParamRight(exp);
	}
}

}
