/*
 * Manipulates path strings by first turning every backslash into a forward slash, then cutting at
 * the last slash or dot, or joining with a single slash. combine hands the final join to
 * StringUtils.combine, and getFileExtension and isImageFile build on getFile. The getters and
 * ConvertFilePath return null or empty input unchanged. ConvertFilePath converts the other way, to
 * backslashes, and randomURL edits a URL in place.
 */
using System;

public class PathUtils{

	/**===============================================*/

	/**
	 * 返回 path/file
	 */
	public static string combine(string path , string file){
		
		if( string.IsNullOrEmpty(path) ){
			return file;
		}
		
		if( string.IsNullOrEmpty(file) ){
			return path;
		}
		
		int index = 0;
		
		index = path.IndexOf("\\");
		if( index != -1 ){
			path = path.Replace( "\\" , "/" );
		}

		index = file.IndexOf("\\");
		if( index != -1 ){
			file = file.Replace( "\\" , "/" );
		}
		
		// Only one trailing slash on path and one leading slash on file are dropped. For example,
		// "a\b\" and "/c.png" become "a/b" and "c.png", which are joined as "a/b/c.png".
		if( path.LastIndexOf("/") == ( path.Length-1 )  ){
			path = path.Substring ( 0 , path.Length-1 );
		}
		if( file.IndexOf("/") == 0 ){
			file = file.Substring ( 1 , file.Length-1 );
		}
		
		return StringUtils.combine( path , "/" , file );
		
	}
	
	/**
	 * 返回 path/midPath/file
	 */
	public static string combine(string path , string midPath , string file){

		path = combine(path, midPath);
		return combine(path, file);

	}

	
	/**
	 * 返回文件名(包括后缀)
	 */
	public static string getFile(string path){
		
		if( string.IsNullOrEmpty(path) ){
			return path;
		}
		
		int index = 0;
		
		index = path.IndexOf("\\");
		if( index != -1 ){
			path = path.Replace( "\\" , "/" );
		}
		
		index = path.LastIndexOf("/");
		if (index == -1)
		{
			return path;
		}
		
		if( index >= ( path.Length-1 ) ){
			return string.Empty;
		}

		
		// Takes everything after the last slash: "a/b/c.png" has it at index 3, so Substring(4, 5)
		// gives "c.png".
		return path.Substring( index + 1 , path.Length -1-index );
		
	}
	
	/**
	 * 返回文件名(不包括后缀)
	 */
	public static string getFileName(string path){
		
		if( string.IsNullOrEmpty(path) ){
			return path;
		}
		
		int index = 0;
		
		index = path.IndexOf("\\");
		if( index != -1 ){
			path = path.Replace( "\\" , "/" );
		}

		// The extension is cut off before the folders, so "a/b/c.tar.gz" becomes "a/b/c.tar" and
		// then "c.tar".
		index = path.LastIndexOf(".");
		if (index != -1)
		{
			path = path.Substring(0 , index);
		}
		
		index = path.LastIndexOf("/");
		if (index == -1)
		{
			return path;
		}
		
		if( index >= ( path.Length-1 ) ){
			return string.Empty;
		}

		
		return path.Substring( index + 1 , path.Length -1-index );
		
	}
	
	/**
	 * 返回文件名的后缀
	 */
	public static string getFileExtension(string path){
		
		if( string.IsNullOrEmpty(path) ){
			return path;
		}
		
		string file = getFile(path);
		
		// The first dot of the file name starts the extension, so "c.tar.gz" gives "tar.gz" and a
		// name without a dot gives an empty string.
		int index = file.IndexOf('.');

		if (index == -1)
		{
			return string.Empty;
		}
		
		return file.Substring( index + 1 );
	}

	/**
	 * 返回文件路径
	 */
	public static string getFilePath(string path){
		
		if( string.IsNullOrEmpty(path) ){
			return path;
		}

		int index = 0;
		
		index = path.IndexOf("\\");
		if( index != -1 ){
			path = path.Replace( "\\" , "/" );
		}
		
		index = path.LastIndexOf("/");
		if (index == -1)
		{
			return path;
		}
		
		// Everything before the last slash: "a/b/c.png" gives "a/b". A path with no slash comes
		// back whole.
		return path.Substring( 0 , index) ;
		
	}

	
	/**
	 * 文件路径格式化("/" 转为 "\\")
	 */
	public static string ConvertFilePath(string path){

		if( string.IsNullOrEmpty(path) ){
			return path;
		}
		
		path = path.Replace("/" , "\\");

		return path;
	}

	/**
	 * 是否是图片文件
	 */
	public static bool isImageFile(string path){
		
		string extension = getFileExtension(path);
		
		if( string.IsNullOrEmpty( extension ) ){
			return false;
		}
		
		// The comparison ignores case, so "PNG" matches. Multi-part extensions such as "tar.gz"
		// never match.
		extension = extension.ToLower();
		
		if( extension.Equals("png")){
			return true;
		}
		
		if( extension.Equals("jpg")){
			return true;
		}
		
		if( extension.Equals("jpeg")){
			return true;
		}
		
		
		if( extension.Equals("bmp")){
			return true;
		}
		
		
		if( extension.Equals("gif")){
			return true;
		}
		
		if( extension.Equals("tga")){
			return true;
		}
		
		if( extension.Equals("dds")){
			return true;
		}
		
		return false;
	}

	/**
	 * url地址零时时间格式化
	 */
	public static void randomURL( ref string url ){

		if( url.StartsWith("file://") ){
			return;
		}
		
		// URLs that already carry a query stay unchanged. Otherwise "x.json" becomes "x.json?t="
		// plus a twelve-digit local timestamp, which differs from one second to the next.
		if( url.IndexOf("?") == -1){
			
			string time = System.DateTime.Now.ToString("yyMMddHHmmss");
			
			url = string.Format( "{0}?t={1}" , url , time);
			
			return;
		}

	}
	
}
