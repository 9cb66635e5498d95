/*
 * Holds the record index and cancel object from a LoadProgress callback; the forwarder reads
 * nothing back.
 */
using DynamiCubeLib;
namespace AxDynamiCubeLib
{
	public class IDCubeEvents_LoadProgressEvent
	{
		
		public int recordIndex;
		
		public ReturnBool cancelLoad;
		
		public IDCubeEvents_LoadProgressEvent(int recordIndex, ReturnBool cancelLoad)
		{
			this.recordIndex = recordIndex;
			this.cancelLoad = cancelLoad;
		}
	}
}
