/*
 * Signature for handlers receiving the KeyDown event object and sender.
 */
namespace AxDynamiCubeLib
{
	public delegate void IDCubeEvents_KeyDownEventHandler(object sender, IDCubeEvents_KeyDownEvent e);
}
