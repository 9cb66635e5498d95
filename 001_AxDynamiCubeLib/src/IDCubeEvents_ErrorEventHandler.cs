/*
 * Signature for Error handlers, given the sender and its event object.
 */
namespace AxDynamiCubeLib
{
	public delegate void IDCubeEvents_ErrorEventHandler(object sender, IDCubeEvents_ErrorEvent e);
}
