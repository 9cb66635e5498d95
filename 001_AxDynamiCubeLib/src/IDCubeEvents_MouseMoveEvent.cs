/*
 * Holds button, shift, x and y exactly as the MouseMove callback passed them, with no conversion.
 */
namespace AxDynamiCubeLib
{
	public class IDCubeEvents_MouseMoveEvent
	{
		
		public short button;
		
		public short shift;
		
		public int x;
		
		public int y;
		
		public IDCubeEvents_MouseMoveEvent(short button, short shift, int x, int y)
		{
			this.button = button;
			this.shift = shift;
			this.x = x;
			this.y = y;
		}
	}
}
