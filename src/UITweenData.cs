/*
 * Holds the settings for one UI tween step: its kind, easing, timing, the from, to and apex
 * endpoints, and optional expressions that recompute those values from variable maps. The
 * endpoints are stored boxed as object: typed setFrom, setTo and setApex overloads write them, and
 * matching typed getters read them back by casting. refreshComplexData evaluates each non-null
 * expression against a global map and a local map chosen by varMapId, and overwrites indices,
 * endpoint components, duration and delay in place. isAvailable and executeExpressionData wrap an
 * optional condition collection and an optional data collection.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITweenData : IUITweenData {
	public enum TweenType {
		Position,
		Scale,
		Rotation,
		Alpha,
		PositionCurve,
		Behavior,
		Pause,
		Common,
		Event,
		PositionCircle,
		Size,
		Percent,
		Number,
		Audio,
		PositionSpeed,
		Expression,
		Generate,
	};

	/// <summary>
	/// None is the zero value, so the `!= 0` checks in refreshComplexData read as "any source other
	/// than None".
	/// </summary>
	public enum TweenFromType {
		None,
		Current,
		Host,
		HostGround,
		Ground,
	};

	public TweenType type;
	public UITweener.Method method = UITweener.Method.EaseOut;
	public UITweener.Style style;
	public string behavior = string.Empty;
	public float duration;
	public float delay;
	public TweenFromType fromCurrentX;
	public TweenFromType fromCurrentY;
	public TweenFromType fromCurrentZ;
	/// <summary>
	/// Each index is recomputed from its index expression only while the matching fromCurrent or
	/// toCurrent field is not None.
	/// </summary>
	public int fromXIndex;
	public int fromYIndex;
	public int fromZIndex;
	public UIExpression fromXIndexExpression;
	public UIExpression fromYIndexExpression;
	public UIExpression fromZIndexExpression;
	public UIExpression fromXValueExpression;
	public UIExpression fromYValueExpression;
	public UIExpression fromZValueExpression;
	public TweenFromType toCurrentX;
	public TweenFromType toCurrentY;
	public TweenFromType toCurrentZ;
	public int toXIndex;
	public int toYIndex;
	public int toZIndex;
	public UIExpression toXIndexExpression;
	public UIExpression toYIndexExpression;
	public UIExpression toZIndexExpression;
	public UIExpression toXValueExpression;
	public UIExpression toYValueExpression;
	public UIExpression toZValueExpression;
	public UIExpression apexXValueExpression;
	public UIExpression apexYValueExpression;
	public UIExpression apexZValueExpression;
	public UIExpression durationValueExpression;
	public UIExpression delayValueExpression;
	public AnimationCurve curve;

	public bool ignoreTimeScale = true;
	public int round = 1;
	public bool reverseMark;
	public bool worldSpace;

	public GameObject replacedTarget;
	public int extendParamA;
	public GameObject extendTarget;

	public string audioId = string.Empty;
	public SoundTrack.PlayStyle clipStyle = SoundTrack.PlayStyle.Replace;

	public const int GLOBAL_AGENT_OFFSET = 100;

	/// <summary>
	/// Either collection may stay null; isAvailable and executeExpressionData both handle that
	/// case.
	/// </summary>
	public UIExpressionCollisions m_expressionCondition;
	public UIExpressionCollisions m_expressionData;

	/// <summary>
	/// A value of zero or below makes both refreshComplexData overloads return without changing
	/// anything.
	/// </summary>
	public int varMapId;

	public UITweenData(TweenType vType) {
		type = vType;
	}

	public void setExpressionCondition(UIExpressionCollisions exp) {
		m_expressionCondition = exp;
	}

	public void setExpressionData(UIExpressionCollisions exp) {
		m_expressionData = exp;
	}

	public void executeExpressionData() {
		if(m_expressionData != null) {
			m_expressionData.execute();
		}
	}

	/// <summary>
	/// With no condition set the tween counts as available; otherwise the condition collection's
	/// isRight result decides.
	/// </summary>
	public bool isAvailable() {
		if(m_expressionCondition == null) {
			return true;
		}
		return m_expressionCondition.isRight();
	}

	public void setVarMapId(int value) {
		varMapId = value;
	}

	/// <summary>
	/// Gets the global map and the local map for varMapId from the shared pool, then hands both to
	/// the overload below. The early checks are repeated there, so callers that pass their own maps
	/// get the same guards.
	/// </summary>
	public void refreshComplexData() {
		if(type == TweenType.Expression) {
			return;
		}
		if(varMapId <= 0) {
			return;
		}
		Dictionary<string, UIVariable> globalVarMap = UIVariablePool.instance.getGlobalMap();
		Dictionary<string, UIVariable> localVarMap = UIVariablePool.instance.getLocalMap(varMapId);
		refreshComplexData(globalVarMap, localVarMap);
	}

	/// <summary>
	/// Evaluates the from, to and apex expressions, then duration and delay. X value expressions
	/// update an int, float or Vector3 endpoint, while Y and Z expressions act only on a Vector3. A
	/// Vector2 endpoint or an unset (null) one is left unchanged. Example: m_to = (1,2,3) with a
	/// toY expression that yields an int 5 becomes (1,5,3).
	/// </summary>
	public void refreshComplexData(Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap) {
		if(type == TweenType.Expression) {
			return;
		}
		if(varMapId <= 0) {
			return;
		}
		if(fromXIndexExpression != null && fromCurrentX != 0) {
			updateVar(ref fromXIndex, fromXIndexExpression, globalVarMap, localVarMap);
		}
		if(fromXValueExpression != null) {
			// These `is` checks match the exact boxed type stored by setFrom, so a value stored
			// with setFrom(int) takes the int branch and keeps its int type.
			if(m_from is int) {
				m_from = getIntVar((int)m_from, fromXValueExpression, globalVarMap, localVarMap);
			} else if(m_from is float) {
				m_from = getFloatVar((float)m_from, fromXValueExpression, globalVarMap, localVarMap);
			} else if(m_from is Vector3) {
				m_from = getVector3XVar((Vector3)m_from, fromXValueExpression, globalVarMap, localVarMap);
			}
		}
		if(fromYIndexExpression != null && fromCurrentY != 0) {
			updateVar(ref fromYIndex, fromYIndexExpression, globalVarMap, localVarMap);
		}
		// Y and Z act on the result of the X step, so all three components can be replaced in one
		// pass.
		if(fromYValueExpression != null && m_from is Vector3) {
			m_from = getVector3YVar((Vector3)m_from, fromYValueExpression, globalVarMap, localVarMap);
		}
		if(fromZIndexExpression != null && fromCurrentZ != 0) {
			updateVar(ref fromZIndex, fromZIndexExpression, globalVarMap, localVarMap);
		}
		if(fromZValueExpression != null && m_from is Vector3) {
			m_from = getVector3ZVar((Vector3)m_from, fromZValueExpression, globalVarMap, localVarMap);
		}
		if(toXIndexExpression != null && toCurrentX != 0) {
			updateVar(ref toXIndex, toXIndexExpression, globalVarMap, localVarMap);
		}
		if(toXValueExpression != null) {
			if(m_to is int) {
				m_to = getIntVar((int)m_to, toXValueExpression, globalVarMap, localVarMap);
			} else if(m_to is float) {
				m_to = getFloatVar((float)m_to, toXValueExpression, globalVarMap, localVarMap);
			} else if(m_to is Vector3) {
				m_to = getVector3XVar((Vector3)m_to, toXValueExpression, globalVarMap, localVarMap);
			}
		}
		if(toYIndexExpression != null && toCurrentY != 0) {
			updateVar(ref toYIndex, toYIndexExpression, globalVarMap, localVarMap);
		}
		if(toYValueExpression != null && m_to is Vector3) {
			m_to = getVector3YVar((Vector3)m_to, toYValueExpression, globalVarMap, localVarMap);
		}
		if(toZIndexExpression != null && toCurrentZ != 0) {
			updateVar(ref toZIndex, toZIndexExpression, globalVarMap, localVarMap);
		}
		if(toZValueExpression != null && m_to is Vector3) {
			m_to = getVector3ZVar((Vector3)m_to, toZValueExpression, globalVarMap, localVarMap);
		}
		if(apexXValueExpression != null) {
			if(m_apex is int) {
				m_apex = getIntVar((int)m_apex, apexXValueExpression, globalVarMap, localVarMap);
			} else if(m_apex is float) {
				m_apex = getFloatVar((float)m_apex, apexXValueExpression, globalVarMap, localVarMap);
			} else if(m_apex is Vector3) {
				m_apex = getVector3XVar((Vector3)m_apex, apexXValueExpression, globalVarMap, localVarMap);
			}
		}
		if(apexYValueExpression != null && m_apex is Vector3) {
			m_apex = getVector3YVar((Vector3)m_apex, apexYValueExpression, globalVarMap, localVarMap);
		}
		if(apexZValueExpression != null && m_apex is Vector3) {
			m_apex = getVector3ZVar((Vector3)m_apex, apexZValueExpression, globalVarMap, localVarMap);
		}
		// An int result is widened to float, so a duration expression may yield either numeric
		// type.
		if(durationValueExpression != null) {
			duration = getFloatVar(duration, durationValueExpression, globalVarMap, localVarMap);
		}
		if(delayValueExpression != null) {
			delay = getFloatVar(delay, delayValueExpression, globalVarMap, localVarMap);
		}
	}

	/// <summary>
	/// Writes through ref only when the expression yields an int or float variable; any other
	/// result leaves the index as it was. Float results are truncated toward zero, so 2.7 gives 2
	/// and -2.7 gives -2.
	/// </summary>
	protected void updateVar(ref int index, UIExpression expression, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap) {
		UIVariable uiVar = expression.calculate(globalVarMap, localVarMap, -1);
		if(uiVar is UIIntVariable) {
			index = (uiVar as UIIntVariable).value;
		} else if(uiVar is UIFloatVariable) {
			index = (int)(uiVar as UIFloatVariable).value;
		}
	}

	/// <summary>
	/// Returns originVal when the result is neither an int nor a float variable, so an expression
	/// of another type keeps the current value.
	/// </summary>
	protected int getIntVar(int originVal, UIExpression expression, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap) {
		UIVariable uiVar = expression.calculate(globalVarMap, localVarMap, -1);
		if(uiVar is UIIntVariable) {
			return (uiVar as UIIntVariable).value;
		} else if(uiVar is UIFloatVariable) {
			return (int)(uiVar as UIFloatVariable).value;
		}
		return originVal;
	}

	/// <summary>
	/// Same fallback as getIntVar, but an int result is converted to float with no truncation.
	/// </summary>
	protected float getFloatVar(float originVal, UIExpression expression, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap) {
		UIVariable uiVar = expression.calculate(globalVarMap, localVarMap, -1);
		if(uiVar is UIIntVariable) {
			return (uiVar as UIIntVariable).value;
		} else if(uiVar is UIFloatVariable) {
			return (uiVar as UIFloatVariable).value;
		}
		return originVal;
	}

	/// <summary>
	/// Vector3 is a struct, so originVal is a copy. The caller must assign the returned vector
	/// back, as refreshComplexData does with m_from, m_to and m_apex.
	/// </summary>
	protected Vector3 getVector3XVar(Vector3 originVal, UIExpression expression, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap) {
		UIVariable uiVar = expression.calculate(globalVarMap, localVarMap, -1);
		if(uiVar is UIIntVariable) {
			originVal.x = (uiVar as UIIntVariable).value;
		} else if(uiVar is UIFloatVariable) {
			originVal.x = (uiVar as UIFloatVariable).value;
		}
		return originVal;
	}

	protected Vector3 getVector3YVar(Vector3 originVal, UIExpression expression, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap) {
		UIVariable uiVar = expression.calculate(globalVarMap, localVarMap, -1);
		if(uiVar is UIIntVariable) {
			originVal.y = (uiVar as UIIntVariable).value;
		} else if(uiVar is UIFloatVariable) {
			originVal.y = (uiVar as UIFloatVariable).value;
		}
		return originVal;
	}

	protected Vector3 getVector3ZVar(Vector3 originVal, UIExpression expression, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap) {
		UIVariable uiVar = expression.calculate(globalVarMap, localVarMap, -1);
		if(uiVar is UIIntVariable) {
			originVal.z = (uiVar as UIIntVariable).value;
		} else if(uiVar is UIFloatVariable) {
			originVal.z = (uiVar as UIFloatVariable).value;
		}
		return originVal;
	}

	/// <summary>
	/// Stays false until setCanPause is called.
	/// </summary>
	bool m_canPause = false;
	/// <summary>
	/// The endpoints are null until a setter runs. A typed getter called on null throws when
	/// unboxing to the value type.
	/// </summary>
	object m_from;
	object m_to;
	object m_apex;

	public void setCanPause(bool value) {
		m_canPause = value;
	}

	public bool getCanPause() {
		return m_canPause;
	}

	public void setFrom(Vector3 value) {
		m_from = value;
	}

	public void setFrom(Vector2 value) {
		m_from = value;
	}

	public void setFrom(float value) {
		m_from = value;
	}

	public void setFrom(int value) {
		m_from = value;
	}

	public void setTo(Vector3 value) {
		m_to = value;
	}

	public void setTo(Vector2 value) {
		m_to = value;
	}

	public void setTo(float value) {
		m_to = value;
	}

	public void setTo(int value) {
		m_to = value;
	}

	/// <summary>
	/// Only Vector3 and float overloads exist for the apex, and they pair with getVectorApex and
	/// getFloatApex.
	/// </summary>
	public void setApex(Vector3 value) {
		m_apex = value;
	}

	public void setApex(float value) {
		m_apex = value;
	}

	/// <summary>
	/// Unboxing requires the exact stored type: an endpoint set as Vector2 throws
	/// InvalidCastException here instead of converting.
	/// </summary>
	public Vector3 getVectorFrom() {
		return (Vector3)m_from;
	}

	public Vector3 getVectorTo() {
		return (Vector3)m_to;
	}

	public Vector3 getVectorApex() {
		return (Vector3)m_apex;
	}

	public Vector2 getVector2From() {
		return (Vector2)m_from;
	}

	public Vector2 getVector2To() {
		return (Vector2)m_to;
	}

	/// <summary>
	/// A value stored with setFrom(int) is not converted here; the unboxing cast throws
	/// InvalidCastException, so callers must read with the getter that matches the setter they
	/// used.
	/// </summary>
	public float getFloatFrom() {
		return (float)m_from;
	}

	public int getIntFrom() {
		return (int)m_from;
	}

	public float getFloatTo() {
		return (float)m_to;
	}

	/// <summary>
	/// Pairs with setTo(int). An int produced by refreshComplexData's int branch also comes back
	/// through this getter.
	/// </summary>
	public int getIntTo() {
		return (int)m_to;
	}

	public float getFloatApex() {
		return (float)m_apex;
	}
};
