/*
 * Signature for handlers of the Expand event raised by the forwarder.
 */
namespace AxDynamiCubeLib
{
	public delegate void IDCubeEvents_ExpandEventHandler(object sender, IDCubeEvents_ExpandEvent e);
}
