/*
 * Holds the two flags from an Expand callback, passed on unchanged.
 */
namespace AxDynamiCubeLib
{
	public class IDCubeEvents_ExpandEvent
	{
		
		public bool isExpanding;
		
		public bool isRow;
		
		public IDCubeEvents_ExpandEvent(bool isExpanding, bool isRow)
		{
			this.isExpanding = isExpanding;
			this.isRow = isRow;
		}
	}
}
