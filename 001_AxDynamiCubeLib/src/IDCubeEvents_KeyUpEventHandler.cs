/*
 * Signature for handlers receiving the KeyUp event object and sender.
 */
namespace AxDynamiCubeLib
{
	public delegate void IDCubeEvents_KeyUpEventHandler(object sender, IDCubeEvents_KeyUpEvent e);
}
