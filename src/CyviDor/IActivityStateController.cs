/*
 * Contract for one state of an activity state machine. It is wired to the owning activity
 * controller, a visual controller, a data mediator and a fight player manager. It reports its
 * state ID, is activated or deactivated with optional parameters, and is updated and late-updated
 * with a frame delta.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CyviDor{
/// <summary>
/// 实体行为状态接口
/// </summary>
public interface IActivityStateController {
	void setActivityController(IActivityController pController);
	void setActivityVisualController(IActivityVisualController visualController);
	void setActivityDataMediator(IActivityDataMediator dataGatter);
	uint getStateID();
	bool activeImmediately(BaseParamsObject parames = null);
	bool deactiveImmediately(BaseParamsObject parames = null);
	void updateState(float deltaTime);
	void lateUpdateState(float deltaTime);
    void setFightPlayerManager(IFightPlayerManager manager);
    bool isMyState();
	List<int> getBeaBehaviors();
	/// <summary>
	/// Key handling is queried separately for the regular and the late pass.
	/// </summary>
	bool canProcessKeyState();
	bool canProcessKeyStateLately();

    void setKeyIndex(int value);
	}
}
