/*
 * Holds string helpers built around one static StringBuilder. The combine overloads concatenate
 * their arguments under a shared lock, and format substitutes numbered placeholders by plain text
 * replacement. The remaining helpers decode two HTML numeric entities and join int lists with a
 * separator. Every combine call empties and reuses the same builder, so its text is copied out
 * with ToString before the lock is released.
 */
using System;
using System.Text;
using System.Collections.Generic;

public class StringUtils{

	/**===============================================*/

	/**
	 * C#里面回车的转义字符是 &#013;
		换行的转义字符是 &#010; 
		空格的转义字符是&#032;
		不间断空格 &#160;
	 * 
	 */
	public const string HTML_NUMBER_SPACE = "&#32;";
	public const string HTML_NUMBER_NONBREAKING_SPACE = "&#160;";
	public const string HTML_NUMBER_CARRIAGE_RETURN = "&#13;";
	public const string HTML_NUMBER_NEW_LINE = "&#10;";

	/**
	 * 分隔线
	 */
	public const string SIGN_UNDERLINE = "_";

	/**===============================================*/

	private static System.Object m_builderLock = new System.Object();
	/// <summary>
	/// Shared by all combine overloads and only touched inside lock(m_builderLock), so concurrent
	/// calls cannot interleave their appends.
	/// </summary>
	private static StringBuilder m_builder = new StringBuilder();

	/**
	 * 字符组合(多个参数)
	 */
	public static string combine(params object[] texts){

		lock(m_builderLock)
		{
			// Drops the text left by the previous call so results never accumulate across calls.
			m_builder.Remove(0, m_builder.Length);
			
			for(int i=0; i<texts.Length; i++){
				m_builder.Append(texts[i]);
			}
			
			return m_builder.ToString(0, m_builder.Length);
		}
	}

	/**
	 * 字符组合(主体+多个参数)
	 */
	public static string combine(string main , params object[] texts){
		lock(m_builderLock)
		{
			m_builder.Remove(0, m_builder.Length);
			m_builder.Append(main);
			
			for(int i=0; i<texts.Length; i++){
				m_builder.Append(texts[i]);
			}
			
			return m_builder.ToString(0, m_builder.Length);
		}
	}

	/**
	 * 字符组合(主体+int)
	 */
	public static string combine(string main , int intParam){
		lock(m_builderLock)
		{
			m_builder.Remove(0, m_builder.Length);
			m_builder.Append(main);
			m_builder.Append( intParam.ToString() );
			
			return m_builder.ToString(0, m_builder.Length);
		}
	}

	/**
	 * 字符组合(主体+float)
	 */
	public static string combine(string main , float floatParam){
		lock(m_builderLock)
		{
			m_builder.Remove(0, m_builder.Length);
			m_builder.Append(main);
			m_builder.Append( floatParam.ToString() );
			
			return m_builder.ToString(0, m_builder.Length);
		}
	}

	/**
	 * {0}格式化
	 */
	public static string format(string template , params object[] paramStrs){
		
		string value = template;
		
		for(int i=0 , l=paramStrs.Length ; i<l ;i++){
			// Each {i} is replaced everywhere, so format("{0}-{1}-{0}", "a", 5) gives "a-5-a". A
			// null argument throws on ToString, and placeholders beyond the argument count stay as
			// written.
			value = value.Replace(  combine("{" , i , "}") , paramStrs[i].ToString() );
		}
		
		return value;
	}

	/**
	 * 对占位符替换
	 */
	public static void convertHtmlChar(ref string txt){
		
		// Only the carriage-return and newline entities are decoded; the space entities declared
		// above are left as they are.
		txt = txt.Replace(StringUtils.HTML_NUMBER_CARRIAGE_RETURN , "\r");
		txt = txt.Replace(StringUtils.HTML_NUMBER_NEW_LINE , "\n");
	}

	/**===============================================*/

	/**
	 * 转为字符内容 
	 */
	public static string toString(object obj){
		// Throws NullReferenceException when obj is null.
		return obj.ToString();
	}
	
	/**
	 * 输出列表内容 用 separator 隔开 
		eg:	StringUtils.toString("|" , new List<int>(){2 , 15} ); //输出 2|15	
	 */
	public static string toString(string separator , List<int> list){
		
		string result = string.Empty;
		
		// A separator is only added once result is non-empty, so a list item turning into an empty
		// string would drop its separator.
		for (int i = 0, imax = list.Count; i < imax; i++){
			
			if( string.IsNullOrEmpty( result ) == false ){
				result = StringUtils.combine ( result , separator );
			}
			
			// For {2, 15} with "|", result goes "2", then "2|", then "2|15".
			result = StringUtils.combine ( result , list[i].ToString () );
		}
		
		return result;
	}

}
