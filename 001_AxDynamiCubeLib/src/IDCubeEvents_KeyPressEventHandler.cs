/*
 * Signature for handlers receiving the KeyPress event object and sender.
 */
namespace AxDynamiCubeLib
{
	public delegate void IDCubeEvents_KeyPressEventHandler(object sender, IDCubeEvents_KeyPressEvent e);
}
