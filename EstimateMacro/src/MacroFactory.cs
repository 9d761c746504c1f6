/*
 * Turns macro text into a compiled macro. ParseMacro runs a regex pass that finds each known
 * keyword followed by a balanced parenthesized argument list and rewrites it. Most calls get each
 * comma-separated argument wrapped in a parameterless delegate; ROUND forms become DoRound
 * delegates, MAC bodies are rewritten recursively, INPUT calls are removed and become MacroParam
 * entries, and MERG and GetQN calls stay as written. The rewritten text goes to QNAdjMacro for
 * compilation, and the collected parameters are attached to the returned ParseResult. The
 * parameter list is a static field that ParseMacro resets and KeyWordRep fills, so all instances
 * share it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using EstimateMacro.Properties;
using System.Reflection;

namespace EstimateMacro
{
    /// <summary>
    /// 宏定义语法解析类工厂，供自定宏调用。
    /// </summary>
    public class MacroFactory
    {
        #region 正则表达式及变量定义
        /// <summary>
        /// Matches one balanced parenthesized group using a .NET balancing group: DEPTH is pushed
        /// on each '(' and popped on each ')', and the final (?(DEPTH)(?!)) fails the match if any
        /// '(' is left open. For example, it matches (a,(b)) as a whole.
        /// </summary>
        private const string REGEX_PAIR_PARENTHESIS = @"\((?>[^()]+|\((?<DEPTH>)|\)(?<-DEPTH>))*(?(DEPTH)(?!))\)";
        /// <summary>
        /// Doubled braces escape string.Format, so the result reads DoRound(delegate() { ... })
        /// with the statements inserted.
        /// </summary>
        private const string DELEGATE_FORMAT = "DoRound(delegate() {{ {0} }})";
        private const string KEY_WORD_L = "L";
        private const string KEY_WORD_M = "M";
        private const string KEY_WORD_P = "P";
        private const string KEY_WORD_ADD = "ADD";
        private const string KEY_WORD_MOD = "MOD";
        private const string KEY_WORD_DEL = "DEL";
        private const string KEY_WORD_REPLACE = "REPLACE";
        private const string KEY_WORD_QN = "QN";
        private const string KEY_WORD_GETQN = "GetQN";
        private const string KEY_WORD_MERGE = "MERG";
        private const string KEY_WORD_Q = "Q";
        private const string KEY_WORD_MAC = "MAC";
        private const string KEY_WORD_INPUT = "INPUT";
        private const string KEY_WORD_ROUND = "ROUND";
        private const string KEY_WORD_ROUNDUP = "ROUNDUP";
        private const string KEY_WORD_ROUNDDOWN = "ROUNDDOWN";
        private const string INPUT_OPTION = "option";
        /// <summary>
        /// Matches a comma, optional whitespace and the shortest double-quoted string after them;
        /// this is how INPUT's prefix, postfix and option list are found.
        /// </summary>
        private const string INPUT_FORMAT = @",\s*("".*?"")";
        //将已知关键字转换为方法
        private static string DEPART_MACRO_FORMAT;
        private static string[] MACRO_FUNC_LIST ;
        /// <summary>
        /// Parameters collected from INPUT calls during the current ParseMacro call, in the order
        /// the INPUT calls appear.
        /// </summary>
        private static List<MacroParam> paramArray;

        #endregion

        #region --宏,table windows,story 编辑器及解析相关方法(暂时保留)--
        /// <summary>
        /// 关键字替换
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        private static string KeyWordRep(Match m)
        {
            // Called by Regex.Replace for each keyword match. m.Value is the keyword plus its
            // whole balanced argument list, and the returned text replaces it in the macro.
            string result = m.Value;
            try
            {
                // The keyword is the text before the first '('; the pattern guarantees one is
                // present.
                string keyword = result.Substring(0, result.IndexOf('('));
                // MERG and GetQN are kept verbatim, so their arguments compile as ordinary
                // expressions, for example MERG(GetQN("X")).
                if (KEY_WORD_MERGE == keyword||KEY_WORD_GETQN == keyword)
                {
                    return result;
                }

                // Takes the argument text between the first '(' and the last ')': for
                // MOD(_q>1,_q*2) this is _q>1,_q*2.
                string express = result.Substring(result.IndexOf('(') + 1, result.LastIndexOf(')') - result.IndexOf('(') - 1);

                if (KEY_WORD_MAC == keyword)
                {
                    // A MAC body can contain keyword calls, so it is rewritten recursively and
                    // then wrapped as the body of one delegate.
                    string tmpExpress = ReplaceKeyWord(express);
                    tmpExpress = " delegate() { " + tmpExpress + "}";
                    result = keyword + "(" + tmpExpress + ");";

                }
                else if (KEY_WORD_INPUT == keyword)
                {
                    // INPUT only declares a parameter: it is recorded in paramArray and removed
                    // from the code to be compiled.
                    DoCreateParams(express);
                    result = "";
                }
                else
                {
                    // Any keyword containing ROUND (ROUND, ROUNDUP, ROUNDDOWN) becomes a single
                    // DoRound expression with no trailing semicolon, so it can sit inside another
                    // expression.
                    if (keyword.Contains(KEY_WORD_ROUND))
                    {
                        return GetRoundDelegate(express,keyword);
                    }
                    // Nested ROUND calls are rewritten first. The DoRound text they become
                    // contains no commas, so the comma split below does not cut them apart.
                    if (express.Contains(KEY_WORD_ROUND))
                    {
                        express = ReplaceKeyWord(express);
                    }
                    // Each argument becomes its own delegate: MOD(_q>1,_q*2) turns into MOD(
                    // delegate() {return _q>1;}, delegate() {return _q*2;});. The handler can then
                    // evaluate conditions and adjustments later, once per detail.
                    string[] exps = express.Split(new char[] { ',' });
                    //格式修改为delegate(){ return 1;}
                    for(int i=0;i<exps.Length;i++)
                    {
                        exps[i] = " delegate() {return " + exps[i] + ";}";
                    }

                    result = keyword + "(" + string.Join(",", exps) + ");";
                }
       

                return result;

            }
            catch (Exception )
            {
                // Any failure, for example a ROUND call with fewer than two arguments or an INPUT
                // error, is reported as a format error that quotes the whole keyword call.
                throw new Exception(string.Format(Resource.WRONG_FORMAT_PARSE, m.Value));
            }
        }

        /// <summary>
        /// 将Round表达式转换为DoRound委托调用
        /// </summary>
        /// <param name="round">round中的表达式</param>
        /// <param name="type">meth type</param>
        /// <returns></returns>
        private static string GetRoundDelegate(string round,string type)
        {
            // Expects two comma-separated arguments, the value and the number of decimals.
            // ROUND(_q,2) becomes DoRound(delegate() { _quantity=_q; _decimalvalue = 2; return
            // Round(); }), which stores both values in handler fields before rounding.
            string[] exps = round.Split(new char[] { ',' });
            string expression = string.Format("_quantity={0}; _decimalvalue = {1}; ", exps[0], exps[1]);
            switch (type)
            {
                case KEY_WORD_ROUND:
                    return string.Format(DELEGATE_FORMAT, expression + "return Round();");
                case KEY_WORD_ROUNDUP:
                    return string.Format(DELEGATE_FORMAT, expression + "return RoundUp();");
                case KEY_WORD_ROUNDDOWN:
                    return string.Format(DELEGATE_FORMAT, expression + "return RoundDown();");

            }
            // Only reached when type is none of the three ROUND keywords.
            return "";
        }
        #endregion

        #region --输入参数MacroPar类创建--

        // 根据XX,XX，。。格式的参数设置创建参数，传递给MacroParam
        #region -- 合成类型 -- 
        // 为 类型 + 默认值 方式
        // 为 Option类型，无类型，直接为 option
        // 为 Option 类型且已注释 option + 默认值 + 前缀 + 后缀 + {listvalue}
        // 为 已注释的 类型或默认值方式 下面的 前缀 + 后缀方式
        #endregion

        #region -- 传入参数设计 -- 

        //  INPUT（option ,value,"prefix","postfix","选项1;选项2"） 
        //  INPUT（类型,value,"prefix","postfix"）
        #endregion
        #endregion

        #region -- AssignValueToParams --
        public static object SetValueAsType(string typeStr,string devalueStr)
        {
            // The type lookup ignores case and throws if the name is unknown.
            Type type = Type.GetType(typeStr, true, true);
            object onjvalue = null;
            // Strings are taken as written. Other types are converted by reflection through their
            // static Parse(string) method, so System.Int32 with 5 gives a boxed 5. If a type has
            // no such Parse method, GetMethod returns null and the Invoke call throws; a Parse
            // failure surfaces as an invocation exception.
            if (typeStr.ToLower() == "system.string")
            {
                onjvalue = devalueStr;
            }
            else
            {
                MethodInfo method = type.GetMethod("Parse", new Type[] { Type.GetType("System.String") });
                onjvalue = method.Invoke(null, new object[] { devalueStr });
            }
            return onjvalue;

        }
        private static void AssignValueToParams(MacroParam par,MatchCollection values)
        {
            // The values are INPUT_FORMAT matches in order: the first sets the prefix and the
            // second the postfix. Any further match, the option list, is left to DoCreateParams.
            bool hasquote = true;
            for (int i = 0; i <values.Count;i++ )
            {
                switch(i)
                {
                         //赋prefix
                    case 0:
                        //去掉字符串标示符""
                        par.Prefix = RemoveStartEndFlag(values[0].Value,ref hasquote);
                        // Each value must be quoted; because INPUT_FORMAT only matches quoted
                        // strings, this normally holds.
                        if(!hasquote)
                        {
                           throw new Exception();
                        }
                        break;
                        //赋postfix
                    case 1:
                        
                        par.Postfix = RemoveStartEndFlag(values[1].Value, ref hasquote);
                        if (!hasquote)
                        {
                            throw new Exception();
                        }
                        break;
                }
            }
        }
        #endregion

        #region --actived performed--
        /// <summary>
        /// delete ','
        /// and remove '"'
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>value after trim</returns>
        private static string RemoveStartEndFlag(string value,ref bool has_quote)
        {
            // Removes every leading comma, since INPUT_FORMAT matches include one.
            if (value.StartsWith(","))
            {
                value = value.TrimStart(new char[] { ',' });
            }
            // A value quoted at both ends after trimming yields the inner text and sets has_quote,
            // so , "kg" gives kg. Otherwise the value is returned with only its leading commas
            // removed, and has_quote is false.
            if(value.Trim().StartsWith("\"") && value.Trim().EndsWith("\""))
            {
                has_quote = true;
                return value.Trim().Substring(1, value.Trim().Length - 2);
            }
            else
            {
                has_quote = false;
                return value;
            }
             
        }


        /// <summary>
        /// 对字符串进行一次表达式分割，取出INPUT的参数
        /// </summary>
        /// <param name="str"></param>
        private static void DoCreateParams(string str)
        {
            // Splits at every comma: mac[0] is the type name or option and mac[1] the default, and
            // any later entries are the quoted prefix, postfix and option list. Commas inside
            // quoted text also split here.
            string[] mac = str.Split(new char[] { ','});
            MacroParam par = null;
            bool hasquote = true;
            bool hasExtra = false;
            MatchCollection matches = null;
            //存在extraValue,可选项入前后缀
            if (mac.Length > 2 && str.IndexOf(',', str.IndexOf(mac[1])) != -1)
            {
                //截取字符串从第二个，开始
                string extra = str.Substring(str.IndexOf(',', str.IndexOf(mac[1])));
                // extra starts at the first comma after the default value. For
                // option,"A","pre","post","A;B" it is ,"pre","post","A;B", which yields three
                // quoted matches.
                hasExtra = true;
                matches = Regex.Matches(extra, INPUT_FORMAT);
                // Every comma-separated entry after the default must be a quoted string; fewer
                // quoted matches than entries rejects the INPUT.
                if (matches.Count < mac.Length - 2)
                {
                    throw new Exception();
                }
            }
            //为option类型
       
            if (RemoveStartEndFlag(mac[0],ref hasquote).ToLower() == INPUT_OPTION)
            {
                //去掉'"'标记
                par = new MacroParam(typeof(OptionType));
                // Option parameters use the OptionType marker as their type and keep the default
                // as plain text with its quotes removed.
                par.Default = RemoveStartEndFlag(mac[1],ref hasquote);
                if (hasExtra)
                {
                    AssignValueToParams(par, matches);
                }
                //listvalue部分，获取后选择
                if (matches != null && matches.Count == 3)
                {
                    //去掉string切割符
                    string tmpValues = RemoveStartEndFlag(matches[2].Value, ref hasquote);
                    // Only a third quoted value supplies the choices, split on ';': "A;B" gives A
                    // and B.
                    par.Options = tmpValues.Split(new char[]{';'});
                }
                //判断默认值是否在选择范围之内，不是则返回错误信息
                if (!par.Options.Contains(par.Default))
                {
                    // Reached when the default is not one of the choices. Without a third quoted
                    // value, Options stays null and the Contains check itself throws. Either way,
                    // KeyWordRep reports a format error.
                    throw new Exception(Resource.OPTION_ERROR);
                }
             
            }
            else      // 普通类型
            {
                // For plain types, both parts are unquoted, and hasquote ends up describing the
                // default value.
                mac[0] = RemoveStartEndFlag(mac[0], ref hasquote);
                mac[1] = RemoveStartEndFlag(mac[1], ref hasquote);
                //无效类型
                if (mac[0].ToLower().Contains("string") && !hasquote) // string type must have ""
                {
                    // A string-typed parameter must have a quoted default, for example
                    // string,"abc".
                    throw new Exception();
                }
                // Any type name containing int, such as int or Int64, is mapped to Int32.
                if (mac[0].ToLower().Contains("int"))
                {
                    mac[0] = "Int32";
                }
                // The name is resolved inside the System namespace ignoring case, so double
                // becomes System.Double; an unknown name throws.
                Type type = Type.GetType("System." + mac[0], true, true);
                par = new MacroParam(type);
                //赋默认值
          
                if (!String.IsNullOrEmpty(mac[1]))
                {
                    // An empty default leaves Default null; otherwise the text is parsed to the
                    // type, so double,2.5 gives 2.5.
                    par.Default = SetValueAsType("System." + mac[0], mac[1]);
                  
                }
                //赋前后缀
                if (hasExtra)
                {
                    AssignValueToParams(par, matches);
                }
            }
            //放入paramArray中

            paramArray.Add(par);
        }
        #endregion

        #region --parse macro function invoke(from 宏编辑器解析方式)--
        /// <summary>
        ///    将宏语句中的关键字替换为对应的方法调用
        /// </summary>
        /// <param name="rulestr"></param>
        /// <returns></returns>
        private static string ReplaceKeyWord(string rulestr)
        {
            // Rewrites every keyword call found by the alternation pattern. KeyWordRep calls this
            // again for MAC bodies and for arguments that contain ROUND, so those inner calls are
            // rewritten before the outer call is wrapped.
            return Regex.Replace(rulestr, DEPART_MACRO_FORMAT, KeyWordRep, RegexOptions.Multiline);

        }
 

        #endregion

        /// <summary>
        /// 解析宏
        /// </summary>
        /// <param name="macroStr">macro string which you want to parse</param>
        /// <returns>parse result</returns>
        public ParseResult ParseMacro(string macroStr)
        {

            try
            {
                // Empty or null text returns null rather than a failed ParseResult, so callers
                // must check for null.
                if (string.IsNullOrEmpty(macroStr))
                {
                    return null;
                }
                // Reset for each parse so INPUT parameters from an earlier macro are not carried
                // over.
                paramArray = new List<MacroParam>();
                // The final statement needs a semicolon because the text is inserted as
                // method-body code.
                if (!macroStr.EndsWith(";"))
                {
                    macroStr = macroStr + ";";
                }
                macroStr = ReplaceKeyWord(macroStr);
                QNAdjMacro qnadjmac = new QNAdjMacro(macroStr);
                ParseResult qnadjmacro = qnadjmac.ParseResult;
                // Parameters are attached even when compilation failed.
                qnadjmacro.Param = paramArray.ToArray();
                return qnadjmacro;
            }
            catch (System.Exception ex)
            {

                // Exceptions from the rewrite, such as INPUT or format errors, become a failed
                // result carrying the message.
                return new ParseResult()
                {
                    IsSuccess = false,
                    Message = ex.Message
                };
            }
        }
        static MacroFactory()
        {
            // Builds DEPART_MACRO_FORMAT as (L<group>)|(M<group>)|... over all keywords. Each
            // alternative needs '(' right after the keyword, so ROUND( and ROUNDUP( cannot be
            // confused.
            MACRO_FUNC_LIST = new string[] { KEY_WORD_L, KEY_WORD_M, KEY_WORD_P, KEY_WORD_ADD, KEY_WORD_MOD, KEY_WORD_DEL, KEY_WORD_REPLACE, KEY_WORD_QN, KEY_WORD_GETQN, KEY_WORD_MERGE, KEY_WORD_Q, KEY_WORD_MAC, KEY_WORD_INPUT,KEY_WORD_ROUND,KEY_WORD_ROUNDUP,KEY_WORD_ROUNDDOWN};
            paramArray = null;
            for (int i = 0; i < MACRO_FUNC_LIST.Length; i++)
            {
                if (i > 0)
                {
                    DEPART_MACRO_FORMAT += "|";
                }
                DEPART_MACRO_FORMAT += string.Format("({0}{1})", MACRO_FUNC_LIST[i], REGEX_PAIR_PARENTHESIS);
            }
        }
    }
}
