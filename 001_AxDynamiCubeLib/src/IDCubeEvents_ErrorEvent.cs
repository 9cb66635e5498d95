using DynamiCubeLib;
namespace AxDynamiCubeLib
{
	/// <summary>
	/// Reports a control error; description and cancelDisplay are return objects the control reads
	/// back after the handlers.
	/// </summary>
	public class IDCubeEvents_ErrorEvent
	{
		
		public short number;
		
		public ReturnString description;
		
		public int scode;
		
		public string source;
		
		public string helpFile;
		
		public int helpContext;
		
		public ReturnBool cancelDisplay;
		
		public IDCubeEvents_ErrorEvent(short number, ReturnString description, int scode, string source, string helpFile, int helpContext, ReturnBool cancelDisplay)
		{
			this.number = number;
			this.description = description;
			this.scode = scode;
			this.source = source;
			this.helpFile = helpFile;
			this.helpContext = helpContext;
			this.cancelDisplay = cancelDisplay;
		}
	}
}
