/*
 * Wraps UnityEngine.Random so that a reversed or empty range returns min instead of a random
 * value.
 */
using System;

using UnityEngine;

public class RandomUtils{

	#region 随机数
	
	/**
	 * 返回随机数
	 */
	public static int randomInt(int min, int max){
			
		if(max <= min){
			return min;
		}

		// Unity's int Range excludes its upper bound, so adding 1 makes max reachable:
		// randomInt(1, 3) yields 1, 2 or 3.
		return UnityEngine.Random.Range(min, max + 1);
	}
	
	/**
	 * 返回随机数
	 */
	public static float randomNumber(float min , float max){
		
		if( max <= min){
			return min;
		}
		
		return UnityEngine.Random.Range(min , max);

	}
	
	/**
	 * 返回随机数
	 */
	public static float randomNumber(Vector2 range){

		return randomNumber(range.x , range.y);
	}
	
	#endregion
	
}
