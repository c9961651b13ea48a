/*
 * Maps an item quality level to a display name, a Color and a bracketed hex color tag. Names come
 * from the LanguageConfig common strings 1 to 6, and colors come from ConfigDataUtility.
 * getColorChineseNameHtml joins a name with its tag through ConfigDataUtility.getColorText.
 */
using UnityEngine;

namespace CyviDor
{
	public class QualityDefine
	{
		public const int QUALITY_1 = 1;
		public const int QUALITY_2 = 2;
		public const int QUALITY_3 = 3;
		public const int QUALITY_4 = 4;
		public const int QUALITY_5 = 5;
		public const int QUALITY_6 = 6;
		public const int QUALITY_7 = 7;
		
		public QualityDefine ()
		{
			
		}
		
		/// <summary>
		/// Quality n from 1 to 6 uses common string n. Any other value, including QUALITY_7, gives
		/// an empty string.
		/// </summary>
		public static string getColorChineseName(int quality)
		{
			string retStr = string.Empty;
			switch (quality){
			case 1:
				retStr = LanguageConfig.instance.getCommonString(1);
				break;
			case 2:
				retStr = LanguageConfig.instance.getCommonString(2);
				break;	
			case 3:
				retStr = LanguageConfig.instance.getCommonString(3);
				break;	
			case 4:
				retStr = LanguageConfig.instance.getCommonString(4);
				break;	
			case 5:
				retStr = LanguageConfig.instance.getCommonString(5);
				break;	
			case 6:
				retStr = LanguageConfig.instance.getCommonString(6);
				break;	
			}
			return retStr;
		}
		
		/// <summary>
		/// Any quality outside 1 to 6, QUALITY_7 included, falls back to (255,255,255), the same
		/// color as quality 1.
		/// </summary>
		public static Color getQualityColor32(int quality)
		{
			Color retColor;
			if(quality == QUALITY_1){
				retColor = ConfigDataUtility.getTextRGBColor(255,255,255);
			}else if(quality == QUALITY_2){
				retColor = ConfigDataUtility.getTextRGBColor(0,255,0); 
			}else if(quality == QUALITY_3){
				retColor = ConfigDataUtility.getTextRGBColor(12,100,182);
			}else if(quality == QUALITY_4){
				retColor = ConfigDataUtility.getTextRGBColor(241,74,251); 
			}else if(quality == QUALITY_5){
				retColor = ConfigDataUtility.getTextRGBColor(255,171,82);
			}else if(quality == QUALITY_6){
				retColor = ConfigDataUtility.getTextRGBColor(255,240,0); 
			}else{
				retColor = ConfigDataUtility.getTextRGBColor(255,255,255);
			}
			return retColor;
		}

		/// <summary>
		/// Uses the same name lookup as getColorChineseName, then wraps the name with the tag from
		/// getQualityColorTap. Quality 7 therefore gets an empty name but still the [fff100] tag.
		/// </summary>
		public static string getColorChineseNameHtml(int quality) {
			string retStr = string.Empty;
			switch (quality){
			case 1:
				retStr = LanguageConfig.instance.getCommonString(1);
				break;
			case 2:
				retStr = LanguageConfig.instance.getCommonString(2);
				break;	
			case 3:
				retStr = LanguageConfig.instance.getCommonString(3);
				break;	
			case 4:
				retStr = LanguageConfig.instance.getCommonString(4);
				break;	
			case 5:
				retStr = LanguageConfig.instance.getCommonString(5);
				break;	
			case 6:
				retStr = LanguageConfig.instance.getCommonString(6);
				break;	
			}
			string tapStr = getQualityColorTap(quality);
			return ConfigDataUtility.getColorText(retStr,tapStr);
		}

		/// <summary>
		/// Tags use a six-digit hex code in square brackets. Quality 7 shares quality 6's tag, and
		/// values outside 1 to 7 get [ffffff].
		/// </summary>
		public static string getQualityColorTap(int quality) {
			string qualityColor = "[ffffff]";
			switch (quality){
			case 1:
				qualityColor = "[ffffff]";
				break;
			case 2:
				qualityColor = "[00ff00]";
				break;	
			case 3:
				qualityColor = "[00ccff]";
				break;	
			case 4:
				qualityColor = "[cc00ff]";
				break;	
			case 5:
				qualityColor = "[ff9900]";
				break;	
			case 6:
				qualityColor = "[fff100]";
				break;	
			case 7:
				qualityColor = "[fff100]";
				break;	
			}
			return qualityColor;
		}

		
	}
}
