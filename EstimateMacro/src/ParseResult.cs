/*
 * Carries the outcome of MacroFactory.ParseMacro: a success flag, the error message, the compiled
 * macro on success and the INPUT parameters in order.
 */
namespace EstimateMacro
{
    public class ParseResult
    {
        private MacroParam[] _params;
        
        public bool IsSuccess
        {
            get;
            set;
        }

        public MacroParam[] Param
        {
            get { return _params; }
            set { _params = value; }
        }

        public IMacro Macro
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }
    }
}
