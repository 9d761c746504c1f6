/*
 * Compiles rewritten macro text into an in-memory C# assembly and runs it. The text becomes the
 * body of both Execute overrides of a generated subclass of QNAdjMacroHandler. Compilation happens
 * once, in the constructor, and its outcome is stored in a ParseResult. Each Execute call creates
 * a fresh handler instance from the compiled assembly, hands it the source object, parameters and
 * pool, and returns the same source object, whose details the macro has changed.
 */
using System;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Reflection;

namespace EstimateMacro
{
    #region --public delegate--
    /// <summary>
    /// 宏命令委托体
    /// </summary>
    /// <returns>return double value</returns>
    public delegate double GetDoubleValue(); 
    #endregion

    #region QN调整宏实现类
    class QNAdjMacro : IMacro
    {
        #region --private propertyies\literals
        /// <summary>
        /// Provider name passed to CodeDomProvider.CreateProvider to obtain the C# compiler.
        /// </summary>
        private const string LANGUANGE_FLAG = "CSharp";
        //对c#强关联
        private const string CLASS_EXP = "using EstimateMacro; public class Do_QNAdjMacroHandler : QNAdjMacroHandler{{public override void Execute(IEstObject qn, object[] parms, IEstPool pool){{ _sourceQN=qn; _in = parms;  _pool = pool; {0}; }} public override void Execute(IEstObject qn, IEstObject[] qns, object[] parms, IEstPool pool){{ _sourceQN=qn;  _qnsArray=qns; _in = parms;  _pool = pool; {0}; }}}}";

        /// <summary>
        /// Name of the generated class. CLASS_EXP declares it outside any namespace, so this bare
        /// name is what CreateInstance needs.
        /// </summary>
        private const string NEW_CLASS_HANDLER = "Do_QNAdjMacroHandler";
        private string _macroStr;
        private CompilerResults _complieRes;
        //  在编译是初始化qnadjMacro参数数组
        private ParseResult _parseResult = new ParseResult();
        #endregion

        /// <summary>
        /// 构造函数，初始化qnadj功能
        /// </summary>
        /// <param name="macroStr"></param>
        public QNAdjMacro(string macroStr)
        {
            _macroStr = macroStr;
            //汇编运行宏语句
            this.CompileMacro();
        }

        /// <summary>
        /// 调用编译器编译宏语句
        /// </summary>
        private void CompileMacro()
        {
            CompilerParameters parama = new CompilerParameters();
            // The generated code refers to QNAdjMacroHandler and the estimate interfaces, so the
            // assembly that holds them must be referenced.
            parama.ReferencedAssemblies.Add(Assembly.GetExecutingAssembly().Location);
            parama.GenerateExecutable = false;
            // Nothing is written to disk; the compiled assembly is loaded into the current
            // process.
            parama.GenerateInMemory = true;
            parama.IncludeDebugInformation = false;
            CodeDomProvider prod = CodeDomProvider.CreateProvider(LANGUANGE_FLAG);
            // The macro body fills {0} in both Execute overrides, after _sourceQN, _in, _pool (and
            // _qnsArray in the second) are set, so the body can use them.
            string implFileContent = string.Format(CLASS_EXP, _macroStr);
            _complieRes = prod.CompileAssemblyFromSource(parama, implFileContent);
            // On errors the result carries every compiler error text and no macro.
            if (!_complieRes.Errors.HasErrors)
            {
                _parseResult.IsSuccess = true;
                _parseResult.Macro = this;
            }
            else
            {
                _parseResult.IsSuccess = false;
                _parseResult.Message = GetErrMessage(_complieRes.Errors);
                _parseResult.Macro = null;
            }
        }

        /// <summary>
        /// 获取编译错误提示
        /// </summary>
        /// <param name="collection"></param>
        /// <returns></returns>
        private string GetErrMessage(CompilerErrorCollection collection)
        {
            string errMessage = "";
            foreach (CompilerError err in collection)
            {
                errMessage += err.ErrorText + System.Environment.NewLine;
            }
            return errMessage;
        }

        #region IMacro Members

        public ParseResult ParseResult
        {
            get { return _parseResult; }
        }

        private QNAdjMacroHandler CreateResourceInstance()
        {
            // Gives null if the type is not found or is not a QNAdjMacroHandler.
            return this._complieRes.CompiledAssembly.CreateInstance(NEW_CLASS_HANDLER) as QNAdjMacroHandler;
        }

        /// <summary>
        /// 当不存在referenced数据时调用 
        /// </summary>
        /// <param name="source">源QN</param>
        /// <param name="pool">数据池</param>
        /// <param name="param">参数列表</param>
        /// <returns></returns>
        public IEstObject Execute(IEstObject source, IEstPool pool, object[] param)
        {
            List<object> result = new List<object>();
            // A new handler for each call keeps the lazily built adapters and per-detail fields of
            // one run from reaching the next.
            QNAdjMacroHandler handler = this.CreateResourceInstance();
            handler.Execute(source, param, pool);
            return source;
        }

        public IEstObject Execute(IEstObject source, IEstObject[] calculationbase, IEstPool pool, object[] param)
        {
            List<object> result = new List<object>();
            QNAdjMacroHandler handler = this.CreateResourceInstance();
            handler.Execute(source, calculationbase, param, pool);
            return source;
        }
        #endregion
    }
    #endregion
}
