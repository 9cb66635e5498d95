/*
 * Signature for handlers receiving the MouseUp event object and sender.
 */
namespace AxDynamiCubeLib
{
	public delegate void IDCubeEvents_MouseUpEventHandler(object sender, IDCubeEvents_MouseUpEvent e);
}
