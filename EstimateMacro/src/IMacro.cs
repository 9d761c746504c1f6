/*
 * A macro executes on a source object with a pool and extra arguments, returning an estimate
 * object; one overload also takes calculation-base objects.
 */
namespace EstimateMacro
{
	public interface IMacro
	{
		IEstObject Execute(IEstObject source , IEstPool pool , params object[] param);
		IEstObject Execute(IEstObject source, IEstObject[] calculationbase , IEstPool pool , params object[] param);
	}
}
