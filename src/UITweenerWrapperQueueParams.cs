/*
 * Collects the arguments for one run of tweener queues: the queues, compare key/value pairs,
 * flags, a delay, notification names and their parameters, per-step parameters and per-key tweener
 * properties. The per-step lists and the property map begin as null and are created on their first
 * write. Reads of a step index never throw and return null when nothing is stored there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UITweenerWrapperQueueParams
{
	public List<IUITweenerWrapperQueue> queues;
	/// <summary>
	/// compareKeys and compareValues are parallel lists. addCompareKeyValue keeps them at the same
	/// index and appends duplicate keys rather than replacing them.
	/// </summary>
	public List<string> compareKeys = new List<string>();
	public List<object> compareValues = new List<object>();
	public bool ignoreCompares;
	public object publicParam;
	public float delaySecs;
	public bool ignoreUILock;
	
	public string dynamicStartNotification = string.Empty;
	public object dynamicStartNotificationParam;
	
	public string dynamicEndNotification = string.Empty;
	public object dynamicEndNotificationParam;
	
	public object staticStartNotificationParam;
	public object staticEndNotificationParam;
	
	public List<object> staticStepEndNotificationParam;
	public List<object> staticStepOptionalNotificationParam;
	
	public Dictionary<string,Dictionary<string,object>> tweenerProperties = null;
	public UITweenerWrapperQueueParams()
	{
	}
	public void addCompareKeyValue(string key,object value)
	{
		compareKeys.Add(key);
		compareValues.Add(value);
	}
	/// <summary>
	/// Pads the list with nulls up to stepIndex. For example, index 3 on an empty list adds four
	/// nulls and then sets slot 3. A negative index skips the padding and makes the indexer throw.
	/// </summary>
	public void addStaticStepEndNotificationParam(int stepIndex,object value)
	{
		if(staticStepEndNotificationParam == null)
			staticStepEndNotificationParam = new List<object>();
		while(stepIndex >= staticStepEndNotificationParam.Count)
			staticStepEndNotificationParam.Add(null);
		staticStepEndNotificationParam[stepIndex] = value;
	}
	/// <summary>
	/// Returns null when the list is missing, when the index is out of range, or when the slot only
	/// holds padding, so these cases look the same as a stored null.
	/// </summary>
	public object getStaticStepEndNotificationParam(int stepIndex)
	{
		if(staticStepEndNotificationParam == null)
			return null;
		if(stepIndex < 0 || stepIndex >= staticStepEndNotificationParam.Count)
			return null;
		return staticStepEndNotificationParam[stepIndex];
	}
	/// <summary>
	/// Uses the same null padding as the end-step parameters, so steps can be set in any order.
	/// </summary>
	public void addStaticStepOptionalNotificationParam(int stepIndex,object value)
	{
		if(staticStepOptionalNotificationParam == null)
			staticStepOptionalNotificationParam = new List<object>();
		while(stepIndex >= staticStepOptionalNotificationParam.Count)
			staticStepOptionalNotificationParam.Add(null);
		staticStepOptionalNotificationParam[stepIndex] = value;
	}
	public object getStaticStepOptionalNotificationParam(int stepIndex)
	{
		if(staticStepOptionalNotificationParam == null)
			return null;
		if(stepIndex < 0 || stepIndex >= staticStepOptionalNotificationParam.Count)
			return null;
		return staticStepOptionalNotificationParam[stepIndex];
	}
	/// <summary>
	/// Creates the outer map and the inner map for each key when they are first needed. Setting an
	/// existing property overwrites it, so the last write wins.
	/// </summary>
	public void setTweenerProperty(string key,string property,object value)
	{
		if(tweenerProperties == null)
			tweenerProperties = new Dictionary<string, Dictionary<string, object>>();
		if(!tweenerProperties.ContainsKey(key))
		{
			tweenerProperties.Add(key,new Dictionary<string,object>());
		}
		if(!tweenerProperties[key].ContainsKey(property))
			tweenerProperties[key].Add(property,value);
		else
			tweenerProperties[key][property] = value;
	}
}
