/*
 * Carries the SQL text to BeforeQuery handlers, which may reassign it.
 */
namespace AxDynamiCubeLib
{
	public class IDCubeEvents_BeforeQueryEvent
	{
		
		public string sql;
		
		public IDCubeEvents_BeforeQueryEvent(string sql)
		{
			this.sql = sql;
		}
	}
}
