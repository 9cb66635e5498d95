/*
 * Wraps the Attrib object from a FetchAttributes callback for its handlers.
 */
using DynamiCubeLib;
namespace AxDynamiCubeLib
{
	public class IDCubeEvents_FetchAttributesEvent
	{
		
		public Attrib cellAttrib;
		
		public IDCubeEvents_FetchAttributesEvent(Attrib cellAttrib)
		{
			this.cellAttrib = cellAttrib;
		}
	}
}
