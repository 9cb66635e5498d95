/*
 * Signature for BeforeQuery handlers, which may reassign e.sql to change the query.
 */
namespace AxDynamiCubeLib
{
	public delegate void IDCubeEvents_BeforeQueryEventHandler(object sender, IDCubeEvents_BeforeQueryEvent e);
}
