/*
 * Signature for handlers receiving the FetchAttributes event object and sender.
 */
namespace AxDynamiCubeLib
{
	public delegate void IDCubeEvents_FetchAttributesEventHandler(object sender, IDCubeEvents_FetchAttributesEvent e);
}
