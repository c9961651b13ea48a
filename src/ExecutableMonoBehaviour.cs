/*
 * Base component that also runs in edit mode. Awake and OnDestroy forward only to the overridable
 * in-game hooks.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ExecutableMonoBehaviour : MonoBehaviour
{
	void Awake()
	{
		onAwakeInGame();
	}
	void OnDestroy()
	{
		onDestroyInGame();
	}
	
	protected virtual void onAwakeInEditor()
	{
		
	}
	
	protected virtual void onAwakeInGame()
	{
		
	}
	
	protected virtual void onDestroyInEditor()
	{
	}
	
	protected virtual void onDestroyInGame()
	{
	}
}
