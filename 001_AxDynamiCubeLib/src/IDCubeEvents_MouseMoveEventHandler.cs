/*
 * Signature for handlers receiving the MouseMove event object and sender.
 */
namespace AxDynamiCubeLib
{
	public delegate void IDCubeEvents_MouseMoveEventHandler(object sender, IDCubeEvents_MouseMoveEvent e);
}
