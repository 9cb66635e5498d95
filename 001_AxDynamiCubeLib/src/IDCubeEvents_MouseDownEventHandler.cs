/*
 * Signature for handlers receiving the MouseDown event object and sender.
 */
namespace AxDynamiCubeLib
{
	public delegate void IDCubeEvents_MouseDownEventHandler(object sender, IDCubeEvents_MouseDownEvent e);
}
