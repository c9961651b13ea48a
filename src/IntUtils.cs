/*
 * Turns text or a boxed number into an int. parse returns 0 for any text that does not parse.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;



public class IntUtils{

	/**===============================================*/

	/**
	 *  * 将文本转换为整数 
	 *   */
	public static int parse(String value) { 
		int intValue = 0; 
		//是否成功
		if(int.TryParse(value , out intValue)){ 
			return intValue; 
		} 
		return 0; 
	}

	/**
	 *  * 转成整型，如果为小数则丢弃小数点 
		eg:
		int id = IntUtils.toInt(jd["id"]);
	 *   */
	public static int toInt(object value) { 
		// A boxed double such as 3.9 is truncated to 3. Any other value must already be a boxed
		// int, or the cast throws.
		if (value is Double) 
			return (int)(Double)value; 
		else 
			return (int)value; 
	}
	
}
