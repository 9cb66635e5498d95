/*
 * Holds the key code object and shift value from a KeyUp callback.
 */
using DynamiCubeLib;
namespace AxDynamiCubeLib
{
	public class IDCubeEvents_KeyUpEvent
	{
		
		public ReturnInteger keyCode;
		
		public short shift;
		
		public IDCubeEvents_KeyUpEvent(ReturnInteger keyCode, short shift)
		{
			this.keyCode = keyCode;
			this.shift = shift;
		}
	}
}
