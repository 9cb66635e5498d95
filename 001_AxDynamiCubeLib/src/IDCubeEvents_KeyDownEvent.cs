/*
 * Holds the key code object and shift value from a KeyDown callback.
 */
using DynamiCubeLib;
namespace AxDynamiCubeLib
{
	public class IDCubeEvents_KeyDownEvent
	{
		
		public ReturnInteger keyCode;
		
		public short shift;
		
		public IDCubeEvents_KeyDownEvent(ReturnInteger keyCode, short shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}
}
