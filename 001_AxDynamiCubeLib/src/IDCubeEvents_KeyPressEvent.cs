/*
 * Wraps the keyAscii object from a KeyPress callback for its handlers.
 */
using DynamiCubeLib;
namespace AxDynamiCubeLib
{
	public class IDCubeEvents_KeyPressEvent
	{
		
		public ReturnInteger keyAscii;
		
		public IDCubeEvents_KeyPressEvent(ReturnInteger keyAscii)
		{
			this.keyAscii = keyAscii;
		}
	}
}
