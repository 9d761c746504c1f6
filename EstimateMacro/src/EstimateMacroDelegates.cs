/*
 * Parameterless callback types returning a double, string, bool, int or nothing.
 */
namespace EstimateMacro
{
	public delegate double QuantityAdjAction();
	public delegate string StringMacro();
	public delegate void macroDelegate();	
	public delegate bool MacroCondition();	
	public delegate int MacroDecimals();
}
