/*
 * Tests WindowStyles flags, returning true only when every bit of the required value is also set
 * in the tested value.
 */
namespace QuariNex.Services.Navigator.Wpf.Win
{
    /// <summary>
    /// A handy "structure" for evaluating if a sepcified enumeration contains required value 
    /// </summary>
    static class WindowEnumerationsExtender
    {        
        /// <summary>
        /// Evaluates if an enumeration specified as parameter <paramref name="testedWS"/> contains a 
        /// <paramref name="requiredWS"/> value
        /// </summary>
        /// <param name="testedWS">enumeration to be evaluated</param>
        /// <param name="requiredWS">value the <paramref name="testedWS"/> is checked against</param>
        public static bool Contains(this WindowStyles testedWS, WindowStyles requiredWS)
        {
            // With tested = A|B: required A gives (A|B)&A = A, so true; required A|C gives A,
            // which is not A|C, so false. A zero required value always gives true.
            return (testedWS & requiredWS) == requiredWS;
        }
    }
}
