/*
 * Implements a small typed expression runtime with int, float, string, bool and agent variables. A
 * variable reads its current value from itself when it is a constant, or else from the entry of
 * the same name in a global or local name-to-variable map. calculateWith is called on the left
 * operand and asks the right operand for a value converted to its own type. The left side
 * therefore decides the result type and the conversion rules, and each result is a fresh constant.
 * UIVariablePool owns the global map and hands out numbered local maps that callers request before
 * use and recycle afterwards. Agent variables get their numbers through a handler registered on
 * the pool, and random draws go through TrueUIControllerCenter.instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

/// <summary>
/// 
/// 变量的抽象父类
/// </summary>
public abstract class UIVariable{

	//变量命名
	public string name = string.Empty;
	//变量属性，区分是否全局变量
	public bool isGlobal = false;
	//变量属性，区分是否常量
	public bool isConst = false;
	
	/// <summary>
	/// The parameterless constructor leaves a local, non-constant variable with an empty name;
	/// callers set name, isGlobal or isConst afterwards, as clone and the calculateWith results do.
	/// </summary>
	public UIVariable()
	{
	}
	
	/// <summary>
	/// Naming a variable does not set isGlobal, so a named variable reads from the local map until
	/// isGlobal is set to true.
	/// </summary>
	public UIVariable(string vName)
	{
		name = vName;
	}

	/// <summary>
	/// Used by the single-value constructors of the subclasses to mark literals as constants, which
	/// then return their own value without consulting either map.
	/// </summary>
	public UIVariable(bool vIsConst)
	{
		isConst = vIsConst;
	}
	
	//解析string类型数据并赋予变量
	public virtual void parseValue(string stringVal)
	{
	}

	//指定变量与指定操作符计算
	public virtual UIVariable calculateWith(UIVariable variable, UIOperator.OperatorType optType, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		// Base result for operators a subtype does not handle; null here means the operation is
		// unsupported, not a false or zero value.
		return null;
	}
	
	//获取变量值
	public virtual object getValue(Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		return null;
	}

	//变量值转int类型获取
	public virtual int getIntValue(Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		// Subtypes fall back to these defaults both for missing names and for conversions they do
		// not support; for example a UIStringVariable or UIBoolVariable asked for an int yields 0.
		return 0;
	}

	//变量值转float类型获取
	public virtual float getFloatValue(Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		// A UIStringVariable or UIBoolVariable asked for a float yields 0, so numeric operators
		// applied to those operands see zero.
		return 0f;
	}

	//变量值转string类型获取
	public virtual string getStringValue(Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		// Only UIStringVariable overrides the string getter, so int, float, bool and agent
		// operands read as the empty string in string comparisons and assignments.
		return string.Empty;
	}

	//变量值转bool类型获取
	public virtual bool getBoolValue(Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		// Only UIBoolVariable and UIIntVariable override the bool getter; float, string and agent
		// operands read as false.
		return false;
	}

	//克隆一个新变量
	public virtual UIVariable clone()
	{
		return null;
	}

	//从父变量获取值赋予子变量
	public virtual void copyFrom(UIVariable variable)
	{
	}

	//将当前变量的值赋予另一个子变量
	public virtual void copyTo(UIVariable variable)
	{	
	}

}

/// <summary>
/// int 类型的变量
/// </summary>
public class UIIntVariable : UIVariable{

	/// <summary>
	/// Holds the literal for constants and the stored value for entries kept in the maps; a named
	/// non-constant variable reads the map entry rather than this field.
	/// </summary>
	public int value = 0;
	
	/// <summary>
	/// Used by clone and by calculateWith for results, which set isConst and the other fields
	/// themselves.
	/// </summary>
	public UIIntVariable()
	{
	}

	/// <summary>
	/// Creates an int literal; because it is constant, getIntValue returns it without touching
	/// either map, so the maps may even be null.
	/// </summary>
	public UIIntVariable(int vValue) : base(true)
	{
		value = vValue;
	}
	
	/// <summary>
	/// Creates a named, local, non-constant variable, the form that is stored as an entry in a map.
	/// </summary>
	public UIIntVariable(string vName, int vValue) : base(vName)
	{
		value = vValue;
	}

	public override void parseValue (string stringVal)
	{
		if(string.IsNullOrEmpty(stringVal))
		{
			return;
		}
		// A null, empty or unparsable string leaves value unchanged on empty input, but a failed
		// TryParse resets value to 0.
		int.TryParse(stringVal, out value);
	}

	/// <summary>
	/// Copies the name and scope flags too, so a non-constant clone resolves through the same map
	/// entry as the original instead of acting as an independent value.
	/// </summary>
	public override UIVariable clone()
	{
		UIIntVariable var = new UIIntVariable();
		var.isGlobal = isGlobal;
		var.isConst = isConst;
		var.name = name;
		var.value = value;
		return var;
	}

	/// <summary>
	/// Sources of other types are ignored and leave value unchanged; the source's own field is read
	/// directly, so a named source's map entry is not consulted.
	/// </summary>
	public override void copyFrom(UIVariable variable)
	{
		if(variable is UIIntVariable)
		{
			value = ((UIIntVariable)variable).value;
		}
		else if (variable is UIFloatVariable)
		{
			// The float is truncated toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
			value = (int)((UIFloatVariable)variable).value;
		}
	}
	
	/// <summary>
	/// Writes straight into the target's field; an int 5 copied into a float target becomes 5.0,
	/// and non-numeric targets are left untouched.
	/// </summary>
	public override void copyTo(UIVariable variable)
	{
		if(variable is UIIntVariable)
		{
			((UIIntVariable)variable).value = value;
		}
		else if (variable is UIFloatVariable)
		{
			((UIFloatVariable)variable).value = value;
		}
	}

	/// <summary>
	/// Boxes the resolved int, so callers receive an int object, never a float.
	/// </summary>
	public override object getValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		return getIntValue(globalVarMap, localValMap);
	}
	
	/// <summary>
	/// Constants return their own field; named variables read the live entry from the global or
	/// local map, and a missing name yields 0. The map entry must be a UIIntVariable or the cast
	/// throws.
	/// </summary>
	public override int getIntValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		if(isConst)
		{
			return value;
		}
		// For a non-constant variable the map for its scope must be non-null, since ContainsKey is
		// called on it.
		if(isGlobal)
		{
			if(globalVarMap.ContainsKey(name))
			{
				return ((UIIntVariable)globalVarMap[name]).value;
			}
		}
		else
		{
			if(localValMap.ContainsKey(name))
			{
				return ((UIIntVariable)localValMap[name]).value;
			}
		}
		return base.getIntValue (globalVarMap, localValMap);
	}
	
	/// <summary>
	/// Converts the resolved int to float, which is exact for ordinary sizes; ints above 2^24 in
	/// magnitude can lose their lowest digits.
	/// </summary>
	public override float getFloatValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		return getIntValue(globalVarMap, localValMap);
	}

	public override bool getBoolValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		// Only exactly 1 counts as true; 2 or -1 read as false.
		return (getIntValue(globalVarMap, localValMap) == 1);
	}

	/// <summary>
	/// This variable is the left operand and variable is the right. The right side is always read
	/// through getIntValue, so a float right operand is truncated first: 7 + 2.9 gives 9. Each
	/// result is a new constant, and only Assign modifies a map.
	/// </summary>
	public override UIVariable calculateWith (UIVariable variable, UIOperator.OperatorType optType, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
	{
		switch(optType)
		{
			// Assigning to a constant returns null. Otherwise the right side is converted to int,
			// written into the matching map entry when it exists and has this type, and also
			// returned as a new constant so the result can feed further operations.
			case UIOperator.OperatorType.Assign:
				if(isConst)
				{
					return null;
				}
				UIIntVariable intAssignVar = new UIIntVariable();
				intAssignVar.isConst = true;
				intAssignVar.value = variable.getIntValue(globalVarMap, localVarMap);
				UIIntVariable intAssignTargetVar = null;
				if(isGlobal)
				{
					if(globalVarMap.ContainsKey(name))
					{
						// The as cast makes an entry of another type behave like a missing name:
						// nothing is written, yet the converted constant is still returned.
						intAssignTargetVar =  globalVarMap[name] as UIIntVariable;
					}
				}
				else
				{
					if(localVarMap.ContainsKey(name))
					{
						intAssignTargetVar = localVarMap[name] as UIIntVariable;
					}
				}
				if(intAssignTargetVar == null)
				{
					
				}
				else
				{
					intAssignTargetVar.value = intAssignVar.value;
				}
				return intAssignVar;
			case UIOperator.OperatorType.Divide:
				UIIntVariable intDivVar = new UIIntVariable();
				intDivVar.isConst = true;
				intDivVar.value = variable.getIntValue(globalVarMap, localVarMap);
				// Dividing by zero does not throw: the result stays 0, the divisor's value.
				// Integer division truncates, so 7 / 2 gives 3 and -7 / 2 gives -3.
				if(intDivVar.value != 0)

				{
					intDivVar.value = getIntValue(globalVarMap, localVarMap) / intDivVar.value;
				}
				return intDivVar;
			case UIOperator.OperatorType.Equal:
				// Comparisons return UIBoolVariable constants and read the left operand before the
				// right.
				UIBoolVariable intEqualVar = new UIBoolVariable();
				intEqualVar.isConst = true;
				intEqualVar.value = getIntValue(globalVarMap, localVarMap) == variable.getIntValue(globalVarMap, localVarMap);
				return intEqualVar;
			case UIOperator.OperatorType.Greater:
				UIBoolVariable intGreatVar = new UIBoolVariable();
				intGreatVar.isConst = true;
				intGreatVar.value = getIntValue(globalVarMap, localVarMap) > variable.getIntValue(globalVarMap, localVarMap);
				return intGreatVar;
			case UIOperator.OperatorType.GreaterEqual:
				UIBoolVariable intGreatEqulVar = new UIBoolVariable();
				intGreatEqulVar.isConst = true;
				intGreatEqulVar.value = getIntValue(globalVarMap, localVarMap) >= variable.getIntValue(globalVarMap, localVarMap);
				return intGreatEqulVar;
			case UIOperator.OperatorType.Less:
				UIBoolVariable intLessVar = new UIBoolVariable();
				intLessVar.isConst = true;
				intLessVar.value = getIntValue(globalVarMap, localVarMap) < variable.getIntValue(globalVarMap, localVarMap);
				return intLessVar;
			case UIOperator.OperatorType.LessEqual:
				UIBoolVariable intLessEqualVar = new UIBoolVariable();
				intLessEqualVar.isConst = true;
				intLessEqualVar.value = getIntValue(globalVarMap, localVarMap) <= variable.getIntValue(globalVarMap, localVarMap);
				return intLessEqualVar;
			case UIOperator.OperatorType.Minus:
				UIIntVariable intMinusVar = new UIIntVariable();
				intMinusVar.isConst = true;
				intMinusVar.value = variable.getIntValue(globalVarMap, localVarMap);
				// The right operand is resolved first and then subtracted from the left, so for 10
				// minus 3 the result holds 3 and then 7.
				intMinusVar.value = getIntValue(globalVarMap, localVarMap) - intMinusVar.value;
				return intMinusVar;
			case UIOperator.OperatorType.Mod:
				UIIntVariable intModVar = new UIIntVariable();
				intModVar.isConst = true;
				intModVar.value = variable.getIntValue(globalVarMap, localVarMap);
				// Modulo by zero returns 0 instead of throwing; the sign follows the left side, so
				// -7 % 3 gives -1.
				if(intModVar.value != 0)
				{
					intModVar.value = getIntValue(globalVarMap, localVarMap) % intModVar.value;
				}
				return intModVar;
			case UIOperator.OperatorType.Multiply:
				UIIntVariable intMultiVar = new UIIntVariable();
				intMultiVar.isConst = true;
				intMultiVar.value = variable.getIntValue(globalVarMap, localVarMap);
				// Plus, Minus and Multiply wrap silently on int overflow unless the build is
				// checked.
				intMultiVar.value = getIntValue(globalVarMap, localVarMap) * intMultiVar.value;
				return intMultiVar;
			case UIOperator.OperatorType.NotEqual:
				UIBoolVariable intNotEqualVar = new UIBoolVariable();
				intNotEqualVar.isConst = true;
				intNotEqualVar.value = !(getIntValue(globalVarMap, localVarMap) == variable.getIntValue(globalVarMap, localVarMap));
				return intNotEqualVar;
			case UIOperator.OperatorType.Plus:
				UIIntVariable intPlusVar = new UIIntVariable();
				intPlusVar.isConst = true;
				// Plus reads the right operand before the left, as Minus and Multiply do.
				intPlusVar.value = variable.getIntValue(globalVarMap, localVarMap);
				intPlusVar.value = getIntValue(globalVarMap, localVarMap) + intPlusVar.value;
				return intPlusVar;
			// The right operand and this value form the range, ordered so the smaller bound comes
			// first; for 10 random 3 the call is randomInt(3, 10). Whether the upper bound is
			// included depends on randomInt.
			case UIOperator.OperatorType.Random:
				UIIntVariable intRandVar = new UIIntVariable();
				intRandVar.isConst = true;
				intRandVar.value = variable.getIntValue(globalVarMap, localVarMap);
				int randMax = getIntValue(globalVarMap, localVarMap);
				if(intRandVar.value < randMax)
				{
					// When both operands are equal, the else branch calls randomInt with equal
					// bounds.
					intRandVar.value = TrueUIControllerCenter.instance.randomInt(intRandVar.value, randMax);
				}
				else
				{
					intRandVar.value = TrueUIControllerCenter.instance.randomInt(randMax, intRandVar.value);
				}
				return intRandVar;
		}
		// Operators not listed here return null, so callers must handle a null result.
		return null;
	}
	
}

/// <summary>
/// float 类型变量
/// </summary>
public class UIFloatVariable : UIVariable{
	
	/// <summary>
	/// Stored without scope resolution; getFloatValue decides whether this field or a map entry is
	/// used.
	/// </summary>
	public float value = 0;
	
	public UIFloatVariable()
	{
	}
	
	/// <summary>
	/// Creates a float literal constant that ignores both maps when read.
	/// </summary>
	public UIFloatVariable(float vValue) : base(true)
	{
		value = vValue;
	}
	
	/// <summary>
	/// Creates a named local variable for storage as a map entry.
	/// </summary>
	public UIFloatVariable(string vName, float vValue) : base(vName)
	{
		value = vValue;
	}

	/// <summary>
	/// Parsing is culture-independent: the dot is always the decimal point and a comma is accepted
	/// only as a group separator, so "1,234.5" reads as 1234.5. Exponent forms such as "1e3" are
	/// accepted through NumberStyles.Float.
	/// </summary>
	public override void parseValue (string stringVal)
	{
		if(string.IsNullOrEmpty(stringVal))
		{
			return;
		}
		// A failed parse sets value to 0.
		float.TryParse(stringVal, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>
	/// Copies the name and scope flags, so a non-constant clone still reads its value from the
	/// maps.
	/// </summary>
	public override UIVariable clone()
	{
		UIFloatVariable var = new UIFloatVariable();
		var.isGlobal = isGlobal;
		var.isConst = isConst;
		var.name = name;
		var.value = value;
		return var;
	}

	/// <summary>
	/// Accepts int or float sources, and an int converts exactly for ordinary sizes; other types
	/// leave value unchanged.
	/// </summary>
	public override void copyFrom(UIVariable variable)
	{
		if(variable is UIIntVariable)
		{
			value = ((UIIntVariable)variable).value;
		}
		else if (variable is UIFloatVariable)
		{
			value = ((UIFloatVariable)variable).value;
		}
	}
	
	/// <summary>
	/// Writing into an int target truncates toward zero, so 2.9 becomes 2 and -2.9 becomes -2.
	/// </summary>
	public override void copyTo(UIVariable variable)
	{
		if(variable is UIIntVariable)
		{
			((UIIntVariable)variable).value = (int)value;
		}
		else if (variable is UIFloatVariable)
		{
			((UIFloatVariable)variable).value = value;
		}
	}
	
	/// <summary>
	/// Boxes a float, so a caller expecting an int must convert explicitly.
	/// </summary>
	public override object getValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		return getFloatValue(globalVarMap, localValMap);
	}
	
	public override int getIntValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
	{
		// Truncates toward zero, so 3.7 gives 3.
		float tempVal = getFloatValue(globalVarMap, localVarMap);
		return (int)tempVal;
	}

	/// <summary>
	/// Resolution mirrors UIIntVariable.getIntValue. Constants use the field; otherwise the entry
	/// in the scope's map is read and cast to UIFloatVariable, which throws for an entry of another
	/// type. A missing name yields 0 from the base.
	/// </summary>
	public override float getFloatValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
	{
		if(isConst)
		{
			return value;
		}
		if(isGlobal)
		{
			if(globalVarMap.ContainsKey(name))
			{
				return ((UIFloatVariable)globalVarMap[name]).value;
			}
		}
		else
		{
			if(localVarMap.ContainsKey(name))
			{
				return ((UIFloatVariable)localVarMap[name]).value;
			}
		}
		return base.getFloatValue (globalVarMap, localVarMap);
	}

	/// <summary>
	/// The right operand is read with getFloatValue, so a string or bool right operand reads as 0.
	/// Arithmetic returns float constants and comparisons return bool constants.
	/// </summary>
	public override UIVariable calculateWith (UIVariable variable, UIOperator.OperatorType optType, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
	{
		switch(optType)
		{
			case UIOperator.OperatorType.Assign:
				if(isConst)
				{
					return null;
				}
				UIFloatVariable floatAssignVar = new UIFloatVariable();
				floatAssignVar.isConst = true;
				// The value is converted to float before it is stored, so assigning an int 3
				// stores 3.0; only a UIFloatVariable entry under this name is updated.
				floatAssignVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				UIFloatVariable floatAssignTargetVar = null;
				if(isGlobal)
				{
					if(globalVarMap.ContainsKey(name))
					{
						floatAssignTargetVar =  globalVarMap[name] as UIFloatVariable;
					}
				}
				else
				{
					if(localVarMap.ContainsKey(name))
					{
						floatAssignTargetVar = localVarMap[name] as UIFloatVariable;
					}
				}
				if(floatAssignTargetVar == null)
				{
					
				}
				else
				{
					floatAssignTargetVar.value = floatAssignVar.value;
				}
				return floatAssignVar;
			case UIOperator.OperatorType.Divide:
				UIFloatVariable floatDivVar = new UIFloatVariable();
				floatDivVar.isConst = true;
				floatDivVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				// Dividing by zero returns 0 rather than infinity or NaN.
				if(floatDivVar.value != 0)
				{
					floatDivVar.value = getFloatValue(globalVarMap, localVarMap) / floatDivVar.value;
				}
				return floatDivVar;
			case UIOperator.OperatorType.Equal:
				UIBoolVariable floatEqualVar = new UIBoolVariable();
				floatEqualVar.isConst = true;
				// Equality is exact with no tolerance, and a NaN on either side always compares
				// unequal, which makes NotEqual true.
				floatEqualVar.value = getFloatValue(globalVarMap, localVarMap) == variable.getFloatValue(globalVarMap, localVarMap);
				return floatEqualVar;
			case UIOperator.OperatorType.Greater:
				UIBoolVariable floatGreatVar = new UIBoolVariable();
				floatGreatVar.isConst = true;
				floatGreatVar.value = getFloatValue(globalVarMap, localVarMap) > variable.getFloatValue(globalVarMap, localVarMap);
				return floatGreatVar;
			case UIOperator.OperatorType.GreaterEqual:
				UIBoolVariable floatGreatEqulVar = new UIBoolVariable();
				floatGreatEqulVar.isConst = true;
				floatGreatEqulVar.value = getFloatValue(globalVarMap, localVarMap) >= variable.getFloatValue(globalVarMap, localVarMap);
				return floatGreatEqulVar;
			case UIOperator.OperatorType.Less:
				UIBoolVariable floatLessVar = new UIBoolVariable();
				floatLessVar.isConst = true;
				floatLessVar.value = getFloatValue(globalVarMap, localVarMap) < variable.getFloatValue(globalVarMap, localVarMap);
				return floatLessVar;
			case UIOperator.OperatorType.LessEqual:
				UIBoolVariable floatLessEqualVar = new UIBoolVariable();
				floatLessEqualVar.isConst = true;
				floatLessEqualVar.value = getFloatValue(globalVarMap, localVarMap) <= variable.getFloatValue(globalVarMap, localVarMap);
				return floatLessEqualVar;
			case UIOperator.OperatorType.Minus:
				UIFloatVariable floatMinusVar = new UIFloatVariable();
				floatMinusVar.isConst = true;
				floatMinusVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				// The right operand is resolved first and subtracted from the left.
				floatMinusVar.value = getFloatValue(globalVarMap, localVarMap) - floatMinusVar.value;
				return floatMinusVar;
			case UIOperator.OperatorType.Mod:
				UIFloatVariable floatModVar = new UIFloatVariable();
				floatModVar.isConst = true;
				floatModVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				// Unlike the int version there is no zero check, so x % 0 yields NaN.
				floatModVar.value = getFloatValue(globalVarMap, localVarMap) % floatModVar.value;
				return floatModVar;
			case UIOperator.OperatorType.Multiply:
				UIFloatVariable floatMultiVar = new UIFloatVariable();
				floatMultiVar.isConst = true;
				floatMultiVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				// Float overflow does not throw; a product that is too large becomes infinity.
				floatMultiVar.value = getFloatValue(globalVarMap, localVarMap) * floatMultiVar.value;
				return floatMultiVar;
			case UIOperator.OperatorType.NotEqual:
				UIBoolVariable floatNotEqualVar = new UIBoolVariable();
				floatNotEqualVar.isConst = true;
				floatNotEqualVar.value = !(getFloatValue(globalVarMap, localVarMap) == variable.getFloatValue(globalVarMap, localVarMap));
				return floatNotEqualVar;
			case UIOperator.OperatorType.Plus:
				UIFloatVariable floatPlusVar = new UIFloatVariable();
				floatPlusVar.isConst = true;
				floatPlusVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				floatPlusVar.value = getFloatValue(globalVarMap, localVarMap) + floatPlusVar.value;
				return floatPlusVar;
			// Both bounds are truncated to int before drawing, so the result is always a
			// whole-number UIIntVariable.
			case UIOperator.OperatorType.Random:
				UIIntVariable intRandVar = new UIIntVariable();
				intRandVar.isConst = true;
				float tempVal = variable.getFloatValue(globalVarMap, localVarMap);
				intRandVar.value = (int)tempVal;
				// The left bound comes through getIntValue, which truncates this float toward
				// zero. For 9.8 random 2.5, the right side becomes 2 and randMax becomes 9, so the
				// call is randomInt(2, 9).
				int randMax = getIntValue(globalVarMap, localVarMap);
				if(intRandVar.value < randMax)
				{
					intRandVar.value = TrueUIControllerCenter.instance.randomInt(intRandVar.value, randMax);
				}
				else
				{
					intRandVar.value = TrueUIControllerCenter.instance.randomInt(randMax, intRandVar.value);
				}
				return intRandVar;
		}
		return null;
	}
	
}

/// <summary>
/// string 类型变量
/// </summary>
public class UIStringVariable : UIVariable{
	
	/// <summary>
	/// May hold null, since parseValue and the constructors store their argument unchanged.
	/// </summary>
	public string value = string.Empty;
	
	public UIStringVariable()
	{
	}
	
	/// <summary>
	/// Creates a string literal constant that ignores both maps when read.
	/// </summary>
	public UIStringVariable(string vValue) : base(true)
	{
		value = vValue;
	}
	
	/// <summary>
	/// Creates a named local variable for storage as a map entry.
	/// </summary>
	public UIStringVariable(string vName, string vValue) : base(vName)
	{
		value = vValue;
	}

	public override void parseValue (string stringVal)
	{
		// Stores the text as given, including null or empty, with no trimming.
		value = stringVal;
	}

	/// <summary>
	/// Copies the scope flags as well, so a non-constant clone still resolves through the map.
	/// </summary>
	public override UIVariable clone()
	{
		UIStringVariable var = new UIStringVariable();
		var.isGlobal = isGlobal;
		var.isConst = isConst;
		var.name = name;
		var.value = value;
		return var;
	}

	/// <summary>
	/// Only string sources are copied; numeric or bool sources leave value unchanged, so no
	/// number-to-text conversion happens here.
	/// </summary>
	public override void copyFrom(UIVariable variable)
	{
		if(variable is UIStringVariable)
		{
			value = ((UIStringVariable)variable).value;
		}
	}
	
	/// <summary>
	/// Non-string targets are left untouched.
	/// </summary>
	public override void copyTo(UIVariable variable)
	{
		if(variable is UIStringVariable)
		{
			((UIStringVariable)variable).value = value;
		}
	}
	
	/// <summary>
	/// Boxes the resolved string, which may be null.
	/// </summary>
	public override object getValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		return getStringValue(globalVarMap, localValMap);
	}
	
	/// <summary>
	/// Constants return the field. Named variables read the scope's map and cast the entry to
	/// UIStringVariable, which throws for an entry of another type. A missing name yields the empty
	/// string.
	/// </summary>
	public override string getStringValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		if(isConst)
		{
			return value;
		}
		if(isGlobal)
		{
			if(globalVarMap.ContainsKey(name))
			{
				return ((UIStringVariable)globalVarMap[name]).value;
			}
		}
		else
		{
			if(localValMap.ContainsKey(name))
			{
				return ((UIStringVariable)localValMap[name]).value;
			}
		}
		return base.getStringValue (globalVarMap, localValMap);
	}

	/// <summary>
	/// Strings support only Assign, Equal and NotEqual; any other operator returns null.
	/// </summary>
	public override UIVariable calculateWith (UIVariable variable, UIOperator.OperatorType optType, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
	{
		switch(optType)
		{
			case UIOperator.OperatorType.Assign:
				if(isConst)
				{
					return null;
				}
				UIStringVariable floatAssignVar = new UIStringVariable();
				floatAssignVar.isConst = true;
				// The right side is read with getStringValue, so assigning from an int or float
				// yields the empty string, not its digits.
				floatAssignVar.value = variable.getStringValue(globalVarMap, localVarMap);
				UIStringVariable floatAssignTargetVar = null;
				if(isGlobal)
				{
					if(globalVarMap.ContainsKey(name))
					{
						floatAssignTargetVar =  globalVarMap[name] as UIStringVariable;
					}
				}
				else
				{
					if(localVarMap.ContainsKey(name))
					{
						floatAssignTargetVar = localVarMap[name] as UIStringVariable;
					}
				}
				if(floatAssignTargetVar == null)
				{
					
				}
				else
				{
					floatAssignTargetVar.value = floatAssignVar.value;
				}
				// The returned constant carries the assigned text even when no map entry was
				// updated.
				return floatAssignVar;
			case UIOperator.OperatorType.Equal:
				UIBoolVariable floatEqualVar = new UIBoolVariable();
				floatEqualVar.isConst = true;
				// Equality is ordinal and case-sensitive; a null left value throws here.
				floatEqualVar.value = getStringValue(globalVarMap, localVarMap).Equals(variable.getStringValue(globalVarMap, localVarMap));
				return floatEqualVar;
			case UIOperator.OperatorType.NotEqual:
				UIBoolVariable floatNotEqualVar = new UIBoolVariable();
				floatNotEqualVar.isConst = true;
				// NotEqual is the exact negation of Equal, with the same null and case rules.
				floatNotEqualVar.value = !getStringValue(globalVarMap, localVarMap).Equals(variable.getStringValue(globalVarMap, localVarMap));
				return floatNotEqualVar;
		}
		return null;
	}
	
}

/// <summary>
/// bool 类型变量
/// </summary>
public class UIBoolVariable : UIVariable{
	
	/// <summary>
	/// Stored without scope resolution; getBoolValue chooses between this field and a map entry.
	/// </summary>
	public bool value = false;
	
	public UIBoolVariable()
	{
	}
	
	/// <summary>
	/// Creates a bool literal constant that ignores both maps when read.
	/// </summary>
	public UIBoolVariable(bool vValue) : base(true)
	{
		value = vValue;
	}
	
	/// <summary>
	/// Creates a named local variable for storage as a map entry.
	/// </summary>
	public UIBoolVariable(string vName, bool vValue) : base(vName)
	{
		value = vValue;
	}

	public override void parseValue (string stringVal)
	{
		if(string.IsNullOrEmpty(stringVal))
		{
			return;
		}
		// Only the exact lowercase words change the value; "True" or "1" leave it as it was.
		if(stringVal.Equals("true"))
		{
			value = true;
		}
		else if(stringVal.Equals("false"))
		{
			value = false;
		}
	}

	/// <summary>
	/// Copies the scope flags as well, so a non-constant clone still resolves through the map.
	/// </summary>
	public override UIVariable clone()
	{
		UIBoolVariable var = new UIBoolVariable();
		var.isGlobal = isGlobal;
		var.isConst = isConst;
		var.name = name;
		var.value = value;
		return var;
	}

	/// <summary>
	/// Only bool sources are copied, so an int 1 does not become true here, even though
	/// getBoolValue on an int treats 1 as true.
	/// </summary>
	public override void copyFrom(UIVariable variable)
	{
		if(variable is UIBoolVariable)
		{
			value = ((UIBoolVariable)variable).value;
		}
	}
	
	public override void copyTo(UIVariable variable)
	{
		if(variable is UIBoolVariable)
		{
			((UIBoolVariable)variable).value = value;
		}
	}
	
	/// <summary>
	/// Boxes the resolved bool.
	/// </summary>
	public override object getValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		return getBoolValue(globalVarMap, localValMap);
	}
	
	/// <summary>
	/// Uses the same resolution as the other types: a missing name reads as false, and a non-bool
	/// entry under the name throws on the cast.
	/// </summary>
	public override bool getBoolValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		if(isConst)
		{
			return value;
		}
		if(isGlobal)
		{
			if(globalVarMap.ContainsKey(name))
			{
				return ((UIBoolVariable)globalVarMap[name]).value;
			}
		}
		else
		{
			if(localValMap.ContainsKey(name))
			{
				return ((UIBoolVariable)localValMap[name]).value;
			}
		}
		return base.getBoolValue (globalVarMap, localValMap);
	}

	/// <summary>
	/// Both sides are read through getBoolValue, so an int right operand counts as true only when
	/// it is 1, and float, string or agent operands read as false. Comparing true for equality with
	/// an int 2 therefore gives false.
	/// </summary>
	public override UIVariable calculateWith (UIVariable variable, UIOperator.OperatorType optType, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
	{
		switch(optType)
		{
			case UIOperator.OperatorType.Assign:
				if(isConst)
				{
					return null;
				}
				UIBoolVariable floatAssignVar = new UIBoolVariable();
				floatAssignVar.isConst = true;
				floatAssignVar.value = variable.getBoolValue(globalVarMap, localVarMap);
				UIBoolVariable floatAssignTargetVar = null;
				if(isGlobal)
				{
					if(globalVarMap.ContainsKey(name))
					{
						floatAssignTargetVar =  globalVarMap[name] as UIBoolVariable;
					}
				}
				else
				{
					if(localVarMap.ContainsKey(name))
					{
						floatAssignTargetVar = localVarMap[name] as UIBoolVariable;
					}
				}
				if(floatAssignTargetVar == null)
				{
					
				}
				else
				{
					floatAssignTargetVar.value = floatAssignVar.value;
				}
				return floatAssignVar;
			case UIOperator.OperatorType.Equal:
				UIBoolVariable floatEqualVar = new UIBoolVariable();
				floatEqualVar.isConst = true;
				floatEqualVar.value = getBoolValue(globalVarMap, localVarMap) == variable.getBoolValue(globalVarMap, localVarMap);
				return floatEqualVar;
			case UIOperator.OperatorType.NotEqual:
				UIBoolVariable floatNotEqualVar = new UIBoolVariable();
				floatNotEqualVar.isConst = true;
				floatNotEqualVar.value = !(getBoolValue(globalVarMap, localVarMap) == variable.getBoolValue(globalVarMap, localVarMap));
				return floatNotEqualVar;
		}
		return null;
	}
	
}

/// <summary>
/// 代理参数变量，格式为[(agent+(数字))].child
/// </summary>
public class UIAgentVariable : UIVariable{
	
	/// <summary>
	/// The full text as last parsed; parentValue and childValue are derived from it by parseValue
	/// and are the parts that are actually used.
	/// </summary>
	public string value = string.Empty;
	//表达式中的代理名称不包含括号
	public string parentValue = string.Empty;
	//表达式中代理名称之后的值
	public string childValue = string.Empty;
	
	public UIAgentVariable()
	{
	}
	
	/// <summary>
	/// Creates a constant agent reference and splits it at once. The constant flag only blocks
	/// Assign, because getFloatValue does not check it.
	/// </summary>
	public UIAgentVariable(string vValue) : base(true)
	{
		value = vValue;
		parseValue(vValue);
	}
	
	/// <summary>
	/// Creates a named local agent entry for a map, parsed the same way as the constant form.
	/// </summary>
	public UIAgentVariable(string vName, string vValue) : base(vName)
	{
		value = vValue;
		parseValue(value);
	}

	/// <summary>
	/// Splits at the first dot into parent and child. With "{a}.hp" the parent becomes "a" and the
	/// child "hp"; without a dot the whole text is the parent and the child is empty. A null string
	/// throws.
	/// </summary>
	public override void parseValue (string stringVal)
	{
		value = stringVal;
		int p = value.IndexOf(".");
		if(p == -1)
		{
			parentValue = value;
			childValue = string.Empty;
			
		}
		else
		{
			childValue = value.Substring(p+1);
			parentValue = value.Substring(0, p);
			
			// Braces are stripped only when a dot is present, so "{a}" on its own keeps its braces
			// as the parent.
			p = parentValue.IndexOf("{");
			if(p != -1)
			{
				// If the closing brace is missing, the parent keeps its opening brace unchanged.
				int p2 = parentValue.IndexOf("}");
				if(p2 != -1)
				{
					// The brace is assumed to be the first character, since the substring always
					// starts at index 1.
					parentValue = parentValue.Substring(1,p2-1);
					
				}
			}
		}

	}
	
	/// <summary>
	/// Copies the already split parts instead of parsing value again, so the clone keeps exactly
	/// the same parent and child.
	/// </summary>
	public override UIVariable clone()
	{
		UIAgentVariable var = new UIAgentVariable();
		var.isGlobal = isGlobal;
		var.isConst = isConst;
		var.name = name;
		var.value = value;
		var.parentValue = parentValue;
		var.childValue = childValue;
		return var;
	}
	
	/// <summary>
	/// Only agent sources are copied, and their split parts are taken as they are.
	/// </summary>
	public override void copyFrom(UIVariable variable)
	{
		if(variable is UIAgentVariable)
		{
			value = ((UIAgentVariable)variable).value;
			parentValue = ((UIAgentVariable)variable).parentValue;
			childValue = ((UIAgentVariable)variable).childValue;
		}
	}
	
	public override void copyTo(UIVariable variable)
	{
		if(variable is UIAgentVariable)
		{
			((UIAgentVariable)variable).value = value;
			((UIAgentVariable)variable).parentValue = parentValue;
			((UIAgentVariable)variable).childValue = childValue;
		}
	}
	
	/// <summary>
	/// Returns a boxed float obtained from the agent handler, not the reference text.
	/// </summary>
	public override object getValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		return getFloatValue(globalVarMap, localValMap);
	}
	
	/// <summary>
	/// Truncates the agent's float toward zero, so 4.6 becomes 4.
	/// </summary>
	public override int getIntValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
	{
		float tempVal = getFloatValue(globalVarMap, localVarMap);
		return (int)tempVal;
	}

	//从变量池中查询变量
	public override float getFloatValue (Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localValMap)
	{
		// Unlike the other types, this never returns early on isConst, so the map for its scope is
		// always consulted and must be non-null. A map entry under this name wins over the
		// variable's own parsed parts, and that entry must be a UIAgentVariable or the cast
		// throws.
		bool hadValue = false;
		string agentValue = string.Empty;
		string agentChildValue = string.Empty;
		if(isGlobal)
		{
			if(globalVarMap.ContainsKey(name))
			{
				hadValue = true;
				agentValue = ((UIAgentVariable)globalVarMap[name]).parentValue;
				agentChildValue = ((UIAgentVariable)globalVarMap[name]).childValue;
			}
		}
		else
		{
			if(localValMap.ContainsKey(name))
			{
				hadValue = true;
				agentValue = ((UIAgentVariable)localValMap[name]).parentValue;
				agentChildValue = ((UIAgentVariable)localValMap[name]).childValue;
			}
		}
		if(!hadValue)
		{
			agentValue = parentValue;
			agentChildValue = childValue;
		}
		// Each read calls the pool's handler again, so two reads within one expression can give
		// different numbers if the handler's source changes between them.
		return UIVariablePool.instance.getAgentValue(agentValue, agentChildValue);
	}

	//计算两个变量
	public override UIVariable calculateWith (UIVariable variable, UIOperator.OperatorType optType, Dictionary<string, UIVariable> globalVarMap, Dictionary<string, UIVariable> localVarMap)
	{
		// Follows the float arithmetic: this agent's number is fetched through getFloatValue and
		// the right operand is read as float. The results are plain float or bool constants that
		// no longer refer to the agent.
		switch(optType)
		{
			// The result is a float constant, and only a UIFloatVariable entry under this name is
			// updated; an agent entry of the same name is left unchanged.
			case UIOperator.OperatorType.Assign:
				if(isConst)
				{
					return null;
				}
				UIFloatVariable floatAssignVar = new UIFloatVariable();
				floatAssignVar.isConst = true;
				floatAssignVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				UIFloatVariable floatAssignTargetVar = null;
				if(isGlobal)
				{
					if(globalVarMap.ContainsKey(name))
					{
						floatAssignTargetVar =  globalVarMap[name] as UIFloatVariable;
					}
				}
				else
				{
					if(localVarMap.ContainsKey(name))
					{
						floatAssignTargetVar = localVarMap[name] as UIFloatVariable;
					}
				}
				if(floatAssignTargetVar == null)
				{
					
				}
				else
				{
					floatAssignTargetVar.value = floatAssignVar.value;
				}
				// The returned constant holds the converted float even when no UIFloatVariable
				// entry was found to update.
				return floatAssignVar;
			case UIOperator.OperatorType.Divide:
				UIFloatVariable floatDivVar = new UIFloatVariable();
				floatDivVar.isConst = true;
				floatDivVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				if(floatDivVar.value != 0)
				{
					// Dividing by zero returns 0, as in the float version, instead of infinity.
					floatDivVar.value = getFloatValue(globalVarMap, localVarMap) / floatDivVar.value;
				}
				return floatDivVar;
			case UIOperator.OperatorType.Equal:
				UIBoolVariable floatEqualVar = new UIBoolVariable();
				floatEqualVar.isConst = true;
				floatEqualVar.value = getFloatValue(globalVarMap, localVarMap) == variable.getFloatValue(globalVarMap, localVarMap);
				return floatEqualVar;
			case UIOperator.OperatorType.Greater:
				UIBoolVariable floatGreatVar = new UIBoolVariable();
				floatGreatVar.isConst = true;
				floatGreatVar.value = getFloatValue(globalVarMap, localVarMap) > variable.getFloatValue(globalVarMap, localVarMap);
				return floatGreatVar;
			case UIOperator.OperatorType.GreaterEqual:
				UIBoolVariable floatGreatEqulVar = new UIBoolVariable();
				floatGreatEqulVar.isConst = true;
				floatGreatEqulVar.value = getFloatValue(globalVarMap, localVarMap) >= variable.getFloatValue(globalVarMap, localVarMap);
				return floatGreatEqulVar;
			case UIOperator.OperatorType.Less:
				UIBoolVariable floatLessVar = new UIBoolVariable();
				floatLessVar.isConst = true;
				floatLessVar.value = getFloatValue(globalVarMap, localVarMap) < variable.getFloatValue(globalVarMap, localVarMap);
				return floatLessVar;
			case UIOperator.OperatorType.LessEqual:
				UIBoolVariable floatLessEqualVar = new UIBoolVariable();
				floatLessEqualVar.isConst = true;
				floatLessEqualVar.value = getFloatValue(globalVarMap, localVarMap) <= variable.getFloatValue(globalVarMap, localVarMap);
				return floatLessEqualVar;
			case UIOperator.OperatorType.Minus:
				UIFloatVariable floatMinusVar = new UIFloatVariable();
				floatMinusVar.isConst = true;
				floatMinusVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				floatMinusVar.value = getFloatValue(globalVarMap, localVarMap) - floatMinusVar.value;
				return floatMinusVar;
			case UIOperator.OperatorType.Mod:
				UIFloatVariable floatModVar = new UIFloatVariable();
				floatModVar.isConst = true;
				floatModVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				// No zero check, so modulo by zero yields NaN.
				floatModVar.value = getFloatValue(globalVarMap, localVarMap) % floatModVar.value;
				return floatModVar;
			case UIOperator.OperatorType.Multiply:
				UIFloatVariable floatMultiVar = new UIFloatVariable();
				floatMultiVar.isConst = true;
				floatMultiVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				floatMultiVar.value = getFloatValue(globalVarMap, localVarMap) * floatMultiVar.value;
				return floatMultiVar;
			case UIOperator.OperatorType.NotEqual:
				UIBoolVariable floatNotEqualVar = new UIBoolVariable();
				floatNotEqualVar.isConst = true;
				floatNotEqualVar.value = !(getFloatValue(globalVarMap, localVarMap) == variable.getFloatValue(globalVarMap, localVarMap));
				return floatNotEqualVar;
			case UIOperator.OperatorType.Plus:
				UIFloatVariable floatPlusVar = new UIFloatVariable();
				floatPlusVar.isConst = true;
				floatPlusVar.value = variable.getFloatValue(globalVarMap, localVarMap);
				floatPlusVar.value = getFloatValue(globalVarMap, localVarMap) + floatPlusVar.value;
				return floatPlusVar;
			case UIOperator.OperatorType.Random:
				UIIntVariable intRandVar = new UIIntVariable();
				intRandVar.isConst = true;
				float tempVal = variable.getFloatValue(globalVarMap, localVarMap);
				intRandVar.value = (int)tempVal;
				// The agent's own value is truncated through getIntValue before it serves as a
				// bound.
				int randMax = getIntValue(globalVarMap, localVarMap);
				if(intRandVar.value < randMax)
				{
					intRandVar.value = TrueUIControllerCenter.instance.randomInt(intRandVar.value, randMax);
				}
				else
				{
					intRandVar.value = TrueUIControllerCenter.instance.randomInt(randMax, intRandVar.value);
				}
				return intRandVar;
		}
		return null;
	}


}

/// <summary>
/// 变量池，用于各种变量保存，提供局部变量池给控件使用
/// </summary>
public class UIVariablePool{
	private static UIVariablePool m_instance;
	//key为局部map池管理的ID（一次性的，使用后回收）
	private Dictionary<int, Dictionary<string,UIVariable>> m_localMaps = null;
	/// <summary>
	/// Returned by reference from getGlobalMap, so a caller that adds or changes entries changes
	/// them for every holder.
	/// </summary>
	private Dictionary<string,UIVariable> m_globalMap = new Dictionary<string, UIVariable>();
	/// <summary>
	/// Last issued local map key; starting from 0, the first request returns 1.
	/// </summary>
	private int m_localMapCounter = 0;
	
	/// <summary>
	/// Set through setAgentValueHandler and read on every agent lookup.
	/// </summary>
	private AgentValueGetDelegate m_agentValueHandler;

	public static UIVariablePool instance
	{
		get
		{
			// Lazy singleton without locking; it assumes access from a single thread such as
			// Unity's main thread.
			if(m_instance == null)
			{
				m_instance = new UIVariablePool();
			}
			return m_instance;
		}
	}

	/// <summary>
	/// Replaces any earlier handler, and passing null removes it.
	/// </summary>
	public void setAgentValueHandler(AgentValueGetDelegate handler)
	{
		m_agentValueHandler = handler;
	}
	
	//释放全局map
	public void clearGlobalMap()
	{
		// Entries are removed but not reset, so a variable still held elsewhere keeps its field;
		// named global variables then resolve as missing and read 0, empty or false.
		m_globalMap.Clear();
	}
	
	//获取全局map
	public Dictionary<string,UIVariable> getGlobalMap()
	{
		// The live dictionary is returned, not a copy.
		return m_globalMap;
	}
	
	//根据索引获取局部map
	public Dictionary<string,UIVariable> getLocalMap(int key)
	{
		// Returns null both before the first request and for a key that has been recycled, so
		// callers must check the result before passing it as a local map.
		if(m_localMaps != null && m_localMaps.ContainsKey(key))
		{
			return m_localMaps[key];
		}
		return null;
	}

	//申请存储局部变量的字典（使用完需要释放）
	public int requestLocalMap()
	{
		// Keys only grow and are never reused, so a recycled key stays invalid; after int.MaxValue
		// requests the counter wraps to negative numbers.
		++m_localMapCounter;
		// The outer dictionary is created on the first request, which is why getLocalMap and
		// recycleLocalMap check it for null.
		if(m_localMaps == null)
		{
			m_localMaps = new Dictionary<int, Dictionary<string, UIVariable>>();
		}
		// Each request gets its own empty dictionary; pair every call with recycleLocalMap, or the
		// map stays held in m_localMaps.
		m_localMaps.Add(m_localMapCounter, new Dictionary<string, UIVariable>());
		return m_localMapCounter;
	}

	//释放指定的局部变量字典
	public void recycleLocalMap(int key)
	{
		// Recycling an unknown or already recycled key does nothing, so a second call with the
		// same key has no effect.
		if(m_localMaps == null)
		{
			return;
		}
		if(!m_localMaps.ContainsKey(key))
		{
			return;
		}
		// Clearing before removal empties the dictionary for any holder that kept a reference to
		// it.
		m_localMaps[key].Clear();
		m_localMaps.Remove(key);
	}

	//从变量池中查询变量（代理变量）
	public float getAgentValue(string agentName, string childName)
	{
		// The handler receives the agent and child names exactly as UIAgentVariable parsed them,
		// without braces when they were stripped.
		if(m_agentValueHandler != null)
		{
			return m_agentValueHandler(agentName, childName);
		}
		// Without a registered handler every agent reads as 0.
		return 0;
	}

	/// <summary>
	/// Signature of the lookup that turns an agent name and a child name into a number.
	/// </summary>
	public delegate float AgentValueGetDelegate(string agentName, string childName);
	
}
