/*
 * Parse-error exception that keeps the line and column and also puts them in the message, for
 * example "Bad tag. At (3,7)".
 */
namespace Mono.Xml {
	internal class SmallXmlParserException : System.SystemException {
		private int line;
		private int column;
		
		public SmallXmlParserException (string msg, int line, int column) 
			: base (string.Format ("{0}. At ({1},{2})", msg, line, column))
		{
			this.line = line;
			this.column = column;
		}

		public int Line {
			get { return line; }
		}

		public int Column {
			get { return column; }
		}
	}
}
