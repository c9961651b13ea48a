/*
 * Turns a tween script into a tree of tween data. Block comments are stripped first, and each
 * remaining line becomes one step of a top-level ordered queue. Within a line, '|' splits the line
 * into branches that play together, and '*' splits a branch into single tweens that play in
 * sequence. The serializer decodes each single tween. A line starting with "common" is decoded
 * once and passed as shared defaults to every line after it, so it only affects lines that follow
 * it.
 */
using UnityEngine;

/// <summary>
/// 解析tween脚本的类
/// 脚本解析规则:
/// ‘,'代表元素间
/// ’;'代表属性间
/// '*'代表属性内
/// '|'代表同时播放
/// 例如:
/// 元素间        例如：depth:100,    例如：fromTo:0.2533333;1,   
/// 属性间        例如：style:linear;	例如：when:|xy|x|y,	        例如：from:300,0;250,650
/// 属性内        例如：play*1;pause*1;
/// 同时播放      例如：play;0.45610593;scale:0,0,0;1,1,1;|alpha:0;0|x:0;-1500|y:0;-1500 
/// </summary>
public class UITweenParser{
	public UITweenParser(){
	}
	
	/// <summary>
	/// Created on first access to instance; the constructor is public, so separate parsers can also
	/// be made.
	/// </summary>
	private static UITweenParser m_instance = null;
	public static UITweenParser instance{
		get{
			if(m_instance == null){
				m_instance = new UITweenParser();
			}
			return m_instance;
		}
	}

	public const string DESCRIPTION_START = "/*";
	public const string DESCRIPTION_END = "*/";
	
	public UITweenDataQueue parseTweenScript(string script, bool worldSpace, bool ignoreTimeScale, GameObject extendTarget, bool canPause){
		return parseTweenScript(script, worldSpace, ignoreTimeScale, extendTarget, canPause, false, 0);
	}

	/// <summary>
	/// complex and varMapId are not used here; they are passed unchanged down to the serializer.
	/// </summary>
	public UITweenDataQueue parseTweenScript(string script, bool worldSpace, bool ignoreTimeScale, GameObject extendTarget, bool canPause, bool complex, int varMapId){
		script = script.Trim();
		trimTweenScript(ref script);
		if(string.IsNullOrEmpty(script)){
			return null;
		}
		string[] scripts = script.Split('\n');
		if(scripts != null && scripts.Length > 0){
			UITweenDataQueue ret = new UITweenDataQueue();
			ret.setQueueType(UITweenDataQueue.QueueType.Order);
			ret.setCanPause(canPause);
			int count = scripts.Length;
			UITweenData commonData = null;
			for(int i = 0 ; i < count; i ++){
				// The match needs "common" at the very start of the raw line, so leading
				// whitespace makes it an ordinary tween line. If there are several common lines,
				// each later line uses the most recent one.
				if(scripts[i].IndexOf("common") == 0){
					commonData = parseTweenScriptSingle(scripts[i], null, worldSpace, ignoreTimeScale, extendTarget, canPause, complex, varMapId);
				}else{
					// A blank line makes parseTweenScriptAbreast return null, and that null is
					// still passed to addData.
					ret.addData(parseTweenScriptAbreast(scripts[i], commonData, worldSpace, ignoreTimeScale, extendTarget, canPause, complex, varMapId));
				}
			}
			// The queue's style comes from the last common line; without one, the queue plays
			// once.
			if(commonData != null){
				ret.setStyle(commonData.style);
			}else{
				ret.setStyle(UITweener.Style.Once);
			}
			return ret;
		}
		return null;
	}

	/// <summary>
	/// 清理掉description
	/// </summary>
	/// <returns>The tween script.</returns>
	/// <param name="script">Script.</param>
	public void trimTweenScript(ref string script){
		int indexStart = script.IndexOf(DESCRIPTION_START);
		if(indexStart == -1){
			return;
		}
		int indexEnd = script.IndexOf(DESCRIPTION_END, indexStart + DESCRIPTION_START.Length);
		if(indexEnd == -1){
			script = script.Substring(0, indexStart);
		}else{
			string description = script.Substring(0, indexStart);
			description = string.Format("{0}{1}", description, script.Substring(indexEnd + DESCRIPTION_END.Length));
			script = description;
			trimTweenScript(ref script);
		}
	}


	/// <summary>
	/// 这个方法解释单一类型的tween脚本
	/// </summary>
	/// <returns>The tween script abreast.</returns>
	/// <param name="script">Script.</param>
	public IUITweenData parseTweenScriptAbreast(string script, UITweenData commonData, bool worldSpace, bool ignoreTimeScale, GameObject extendTarget, bool canPause, bool complex, int varMapId){
		script = script.Trim();
		if(string.IsNullOrEmpty(script)){
			return null;
		}
		string[] scripts = script.Split('|');
		if(scripts != null && scripts.Length > 0){
			// A line with no '|' returns its single branch directly, without a wrapping queue.
			if(scripts.Length <= 1){
				return parseTweenScriptInnerOrder(scripts[0], commonData, worldSpace, ignoreTimeScale, extendTarget, canPause, complex, varMapId);
			}else{
				UITweenDataQueue ret = new UITweenDataQueue();
				ret.setQueueType(UITweenDataQueue.QueueType.Abreast);
				int count = scripts.Length;
				for(int i = 0; i < count; i ++){
					// Empty branches, as in "a||b", add null entries here, unlike the '*' level,
					// which skips them.
					ret.addData(parseTweenScriptInnerOrder(scripts[i], commonData, worldSpace, ignoreTimeScale, extendTarget, canPause, complex, varMapId));
				}
				return ret;
			}
		}
		return null;
	}

	public IUITweenData parseTweenScriptInnerOrder(string script, UITweenData commonData, bool worldSpace, bool ignoreTimeScale, GameObject extendTarget, bool canPause, bool complex, int varMapId){
		script = script.Trim();
		if(string.IsNullOrEmpty(script)){
			return null;
		}
		string[] scripts = script.Split('*');
		if(scripts != null && scripts.Length > 0){
			if(scripts.Length > 1){
				UITweenDataQueue ret = new UITweenDataQueue();
				ret.setQueueType(UITweenDataQueue.QueueType.Order);
				int count = scripts.Length;
				UITweenData temp = null;
				for(int i = 0 ; i < count; i ++){
					temp = parseTweenScriptSingle(scripts[i], commonData, worldSpace, ignoreTimeScale, extendTarget, canPause, complex, varMapId);
					// Pieces that decode to null, such as empty text between '*' marks, are left
					// out of the ordered queue.
					if(temp != null){
						ret.addData(temp);
					}
				}
				return ret;
			}else{
				return parseTweenScriptSingle(scripts[0], commonData, worldSpace, ignoreTimeScale, extendTarget, canPause, complex, varMapId);
			}
		}
		return null;
	}

	/// <summary>
	/// 单一类型数据方法——You can use the function alone
	/// </summary>
	/// <returns>The tween script.</returns>
	/// <param name="script">Script.</param>
	public UITweenData parseTweenScriptSingle(string script, UITweenData commonData, bool worldSpace, bool ignoreTimeScale, GameObject extendTarget, bool canPause, bool complex, int varMapId){
		// commonData is null when the common line itself is decoded.
		return UITweenSerializer.instance.decodeTweenScript(script, commonData, worldSpace, ignoreTimeScale, extendTarget, canPause, complex, varMapId);
	}
}
