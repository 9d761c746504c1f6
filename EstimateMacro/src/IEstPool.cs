/*
 * Lookup contract that finds estimate objects and details by their string IDs.
 */
namespace EstimateMacro
{	
	public interface IEstPool
	{
		IEstObject GetEstObjectByID(string id);		
		IEstDetail GetEstDetailByID(string id);
	}
}
