/*
 * Signature for handlers receiving the LoadProgress event object and sender.
 */
namespace AxDynamiCubeLib
{
	public delegate void IDCubeEvents_LoadProgressEventHandler(object sender, IDCubeEvents_LoadProgressEvent e);
}
