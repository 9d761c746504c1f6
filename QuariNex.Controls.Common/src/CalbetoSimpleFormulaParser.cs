#pragma warning disable 168, 219
#pragma warning disable 162

using Antlr.Runtime;
using Antlr.Runtime.Tree;


	/**
	 * @brief   Parser for grammar specification.
	 *
	 * Syntactic grammar definition for simple formulas
	 */
	public class CalbetoSimpleFormulaParser : Parser
	{
	    public static readonly string[] tokenNames = new string[] {
	        "<invalid>", 
			"<EOR>", 
			"<DOWN>", 
			"<UP>", 
			"LPAREN", 
			"RPAREN", 
			"PLUS", 
			"MINUS", 
			"MULT", 
			"DIV", 
			"WHITESPACE", 
			"NEWLINE", 
			"NUMBER", 
			"OPERAND", 
			"SEPERATOR"
	    };
	    public const int RPAREN = 5;
	    public const int NEWLINE = 11;
	    public const int OPERAND = 13;
	    public const int NUMBER = 12;
	    public const int WHITESPACE = 10;
	    public const int PLUS = 6;
	    public const int DIV = 9;
	    public const int MULT = 8;
	    public const int MINUS = 7;
	    public const int EOF=-1;
	    public const int SEPERATOR = 14;
	    public const int LPAREN = 4;

	    protected DFA8 dfa8;
		protected DFA13 dfa13;
		public CalbetoSimpleFormulaParser(ITokenStream input)
			: this(input, new RecognizerSharedState()) {
		}

		protected ITreeAdaptor adaptor = new CommonTreeAdaptor();


		public CalbetoSimpleFormulaParser(ITokenStream input, RecognizerSharedState state)
			: base(input, state) {
			InitializeCyclicDFAs();
		}

		public ITreeAdaptor TreeAdaptor
		{
			get { return this.adaptor; }
			set {
			    this.adaptor = value;
			}
		}
		public override string[] TokenNames {
			get { return CalbetoSimpleFormulaParser.tokenNames; }
		}

		public override string GrammarFileName {
			get { return "D:\\CALBETO\\Framework\\Development\\Controls\\Wpf\\Controls.Wpf.DataGrid\\SimpleFormulaGrammar\\CalbetoSimpleFormula.g"; }
		}


	    public class prog_return : ParserRuleReturnScope<IToken>
	    {
	        public double value;
	        private CommonTree tree;
	        public object Tree
	        {
	            get { return tree; }
	            set { tree = (CommonTree) value; }
	        }
	    };

	    // $ANTLR start "prog"
	    public CalbetoSimpleFormulaParser.prog_return prog() // throws RecognitionException [1]
	    {   
	        CalbetoSimpleFormulaParser.prog_return retval = new CalbetoSimpleFormulaParser.prog_return();
	        retval.Start = input.LT(1);
	        CommonTree root_0 = null;

	        IToken WHITESPACE1 = null;
	        IToken NEWLINE2 = null;
	        IToken WHITESPACE4 = null;
	        IToken NEWLINE5 = null;
	        CalbetoSimpleFormulaParser.term_return term3 = default(CalbetoSimpleFormulaParser.term_return);


	        CommonTree WHITESPACE1_tree=null;
	        CommonTree NEWLINE2_tree=null;
	        CommonTree WHITESPACE4_tree=null;
	        CommonTree NEWLINE5_tree=null;
	        
	        try 
	    	{
	            {
	            	root_0 = (CommonTree)adaptor.Nil();
	            	// ( WHITESPACE | NEWLINE )*
	            	bool loop1 = true;
	            	do 
	            	{
	            	    int alt1 = 3;
	            	    int LA1_0 = input.LA(1);
	            	    if ( (LA1_0 == WHITESPACE) )
	            	    {
	            	        alt1 = 1;
	            	    }
	            	    else if ( (LA1_0 == NEWLINE) )
	            	    {
	            	        alt1 = 2;
	            	    }
	            	    
	            	    switch (alt1) 
	            		{
	            			case 1 :
	            			    {
	            			    	WHITESPACE1=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_prog96);
	            			    	WHITESPACE1_tree = (CommonTree)adaptor.Create(WHITESPACE1);
	            			    	adaptor.AddChild(root_0, WHITESPACE1_tree);
	            			    }
	            			    break;
	            			case 2 :
	            			    {
	            			    	NEWLINE2=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_prog102);
	            			    	NEWLINE2_tree = (CommonTree)adaptor.Create(NEWLINE2);
	            			    	adaptor.AddChild(root_0, NEWLINE2_tree);
	            			    }
	            			    break;

	            			default:
	            			    loop1 = false;
	            			    break;
	            	    }
	            	} while (loop1);

	            	PushFollow(FOLLOW_term_in_prog109);
	            	term3 = term();
	            	state._fsp--;
	            	adaptor.AddChild(root_0, term3.Tree);
	            	retval.value =  (term3 != null ? term3.value : 0);
	            	// ( WHITESPACE | NEWLINE )*
	            	bool loop3 = true;
	            	do 
	            	{
	            	    int alt3 = 3;
	            	    int LA3_0 = input.LA(1);
	            	    if ( (LA3_0 == WHITESPACE) )
	            	    {
	            	        alt3 = 1;
	            	    }
	            	    else if ( (LA3_0 == NEWLINE) )
	            	    {
	            	        alt3 = 2;
	            	    }
	            	    
	            	    switch (alt3) 
	            		{
	            			case 1 :
	            			    {
	            			    	WHITESPACE4=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_prog115);
	            			    	WHITESPACE4_tree = (CommonTree)adaptor.Create(WHITESPACE4);
	            			    	adaptor.AddChild(root_0, WHITESPACE4_tree);
	            			    }
	            			    break;
	            			case 2 :
	            			    {
	            			    	NEWLINE5=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_prog121);
	            			    	NEWLINE5_tree = (CommonTree)adaptor.Create(NEWLINE5);
	            			    	adaptor.AddChild(root_0, NEWLINE5_tree);
	            			    }
	            			    break;

	            			default:
	            			    loop3 = false;
	            			    break;
	            	    }
	            	} while (loop3);

	            }

	            retval.Stop = input.LT(-1);

	    		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
	    		adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
	        }
	        
	        catch (RecognitionException e)
	    	{
	            ReportError(e);
	            Recover(input,e);
	    	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
	        }
	        
	        return retval;
	    }
	    // $ANTLR end "prog"

	    public class term_return : ParserRuleReturnScope<IToken>
	    {
	        public double value;
	        private CommonTree tree;
	        public object Tree
	        {
	            get { return tree; }
	            set { tree = (CommonTree) value; }
	        }
	    };

	    // $ANTLR start "term"
	    public CalbetoSimpleFormulaParser.term_return term() // throws RecognitionException [1]
	    {   
	        CalbetoSimpleFormulaParser.term_return retval = new CalbetoSimpleFormulaParser.term_return();
	        retval.Start = input.LT(1);
	        CommonTree root_0 = null;

	        IToken MINUS6 = null;
	        IToken WHITESPACE8 = null;
	        IToken NEWLINE9 = null;
	        IToken PLUS10 = null;
	        IToken WHITESPACE11 = null;
	        IToken NEWLINE12 = null;
	        IToken MINUS13 = null;
	        IToken WHITESPACE14 = null;
	        IToken NEWLINE15 = null;
	        CalbetoSimpleFormulaParser.multExpr_return b = default(CalbetoSimpleFormulaParser.multExpr_return);

	        CalbetoSimpleFormulaParser.multExpr_return multExpr7 = default(CalbetoSimpleFormulaParser.multExpr_return);

	        CalbetoSimpleFormulaParser.multExpr_return multExpr16 = default(CalbetoSimpleFormulaParser.multExpr_return);


	        CommonTree MINUS6_tree=null;
	        CommonTree WHITESPACE8_tree=null;
	        CommonTree NEWLINE9_tree=null;
	        CommonTree PLUS10_tree=null;
	        CommonTree WHITESPACE11_tree=null;
	        CommonTree NEWLINE12_tree=null;
	        CommonTree MINUS13_tree=null;
	        CommonTree WHITESPACE14_tree=null;
	        CommonTree NEWLINE15_tree=null;
	        
	        try 
	    	{
	            {
	            	root_0 = (CommonTree)adaptor.Nil();
	            	// ( MINUS multExpr | multExpr )
	            	int alt5 = 2;
	            	int LA5_0 = input.LA(1);
	            	if ( (LA5_0 == MINUS) )
	            	{
	            	    alt5 = 1;
	            	}
	            	else if ( (LA5_0 == LPAREN || (LA5_0 >= NUMBER && LA5_0 <= OPERAND)) )
	            	{
	            	    alt5 = 2;
	            	}
	            	else 
	            	{
	            	    NoViableAltException nvae_d3s0 =
	            	        new NoViableAltException("", 3, 0, input);

	            	    throw nvae_d3s0;
	            	}
	            	switch (alt5) 
	            	{
	            	    case 1 :
	            	        {
	            	        	MINUS6=(IToken)Match(input,MINUS,FOLLOW_MINUS_in_term139);
	            	        	MINUS6_tree = (CommonTree)adaptor.Create(MINUS6);
	            	        	adaptor.AddChild(root_0, MINUS6_tree);
	            	        	PushFollow(FOLLOW_multExpr_in_term143);
	            	        	multExpr7 = multExpr();
	            	        	state._fsp--;
	            	        	adaptor.AddChild(root_0, multExpr7.Tree);
	            	        	retval.value =  -((multExpr7 != null ? multExpr7.value : 0));

	            	        }
	            	        break;
	            	    case 2 :
	            	        {
	            	        	PushFollow(FOLLOW_multExpr_in_term153);
	            	        	multExpr16 = multExpr();
	            	        	state._fsp--;
	            	        	adaptor.AddChild(root_0, multExpr16.Tree);
	            	        	retval.value =  (multExpr16 != null ? multExpr16.value : 0);

	            	        }
	            	        break;

	            	}

	            	// ( ( WHITESPACE | NEWLINE )* ( PLUS ( WHITESPACE | NEWLINE )* b= multExpr | MINUS ( WHITESPACE | NEWLINE )* b= multExpr ) )*
	            	bool loop10 = true;
	            	do 
	            	{
	            	    int alt10 = 2;
	            	    alt10 = dfa8.Predict(input);
	            	    switch (alt10) 
	            		{
	            			case 1 :
	            			    {
	            			    	// ( WHITESPACE | NEWLINE )*
	            			    	bool loop6 = true;
	            			    	do 
	            			    	{
	            			    	    int alt6 = 3;
	            			    	    int LA6_0 = input.LA(1);
	            			    	    if ( (LA6_0 == WHITESPACE) )
	            			    	    {
	            			    	        alt6 = 1;
	            			    	    }
	            			    	    else if ( (LA6_0 == NEWLINE) )
	            			    	    {
	            			    	        alt6 = 2;
	            			    	    }
	            			    	    
	            			    	    switch (alt6) 
	            			    		{
	            			    			case 1 :
	            			    			    {
	            			    			    	WHITESPACE8=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_term162);
	            			    			    	WHITESPACE8_tree = (CommonTree)adaptor.Create(WHITESPACE8);
	            			    			    	adaptor.AddChild(root_0, WHITESPACE8_tree);
	            			    			    }
	            			    			    break;
	            			    			case 2 :
	            			    			    {
	            			    			    	NEWLINE9=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_term168);
	            			    			    	NEWLINE9_tree = (CommonTree)adaptor.Create(NEWLINE9);
	            			    			    	adaptor.AddChild(root_0, NEWLINE9_tree);
	            			    			    }
	            			    			    break;

	            			    			default:
	            			    			    loop6 = false;
	            			    			    break;
	            			    	    }
	            			    	} while (loop6);

	            			    	// ( PLUS ( WHITESPACE | NEWLINE )* b= multExpr | MINUS ( WHITESPACE | NEWLINE )* b= multExpr )
	            			    	int alt11 = 2;
	            			    	int LA11_0 = input.LA(1);
	            			    	if ( (LA11_0 == PLUS) )
	            			    	{
	            			    	    alt11 = 1;
	            			    	}
	            			    	else if ( (LA11_0 == MINUS) )
	            			    	{
	            			    	    alt11 = 2;
	            			    	}
	            			    	else 
	            			    	{
	            			    	    NoViableAltException nvae_d7s0 =
	            			    	        new NoViableAltException("", 7, 0, input);

	            			    	    throw nvae_d7s0;
	            			    	}
	            			    	switch (alt11) 
	            			    	{
	            			    	    case 1 :
	            			    	        {
	            			    	        	PLUS10=(IToken)Match(input,PLUS,FOLLOW_PLUS_in_term174);
	            			    	        	PLUS10_tree = (CommonTree)adaptor.Create(PLUS10);
	            			    	        	adaptor.AddChild(root_0, PLUS10_tree);
	            			    	        	// ( WHITESPACE | NEWLINE )*
	            			    	        	bool loop8 = true;
	            			    	        	do 
	            			    	        	{
	            			    	        	    int alt8 = 3;
	            			    	        	    int LA8_0 = input.LA(1);
	            			    	        	    if ( (LA8_0 == WHITESPACE) )
	            			    	        	    {
	            			    	        	        alt8 = 1;
	            			    	        	    }
	            			    	        	    else if ( (LA8_0 == NEWLINE) )
	            			    	        	    {
	            			    	        	        alt8 = 2;
	            			    	        	    }
	            			    	        	    
	            			    	        	    switch (alt8) 
	            			    	        		{
	            			    	        			case 1 :
	            			    	        			    {
	            			    	        			    	WHITESPACE11=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_term178);
	            			    	        			    	WHITESPACE11_tree = (CommonTree)adaptor.Create(WHITESPACE11);
	            			    	        			    	adaptor.AddChild(root_0, WHITESPACE11_tree);
	            			    	        			    }
	            			    	        			    break;
	            			    	        			case 2 :
	            			    	        			    {
	            			    	        			    	NEWLINE12=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_term184);
	            			    	        			    	NEWLINE12_tree = (CommonTree)adaptor.Create(NEWLINE12);
	            			    	        			    	adaptor.AddChild(root_0, NEWLINE12_tree);
	            			    	        			    }
	            			    	        			    break;

	            			    	        			default:
	            			    	        			    loop8 = false;
	            			    	        			    break;
	            			    	        	    }
	            			    	        	} while (loop8);

	            			    	        	PushFollow(FOLLOW_multExpr_in_term191);
	            			    	        	b = multExpr();
	            			    	        	state._fsp--;
	            			    	        	adaptor.AddChild(root_0, b.Tree);
	            			    	        	retval.value = retval.value + (b != null ? b.value : 0);

	            			    	        }
	            			    	        break;
	            			    	    case 2 :
	            			    	        {
	            			    	        	MINUS13=(IToken)Match(input,MINUS,FOLLOW_MINUS_in_term197);
	            			    	        	MINUS13_tree = (CommonTree)adaptor.Create(MINUS13);
	            			    	        	adaptor.AddChild(root_0, MINUS13_tree);
	            			    	        	// ( WHITESPACE | NEWLINE )*
	            			    	        	bool loop12 = true;
	            			    	        	do 
	            			    	        	{
	            			    	        	    int alt12 = 3;
	            			    	        	    int LA12_0 = input.LA(1);
	            			    	        	    if ( (LA12_0 == WHITESPACE) )
	            			    	        	    {
	            			    	        	        alt12 = 1;
	            			    	        	    }
	            			    	        	    else if ( (LA12_0 == NEWLINE) )
	            			    	        	    {
	            			    	        	        alt12 = 2;
	            			    	        	    }
	            			    	        	    
	            			    	        	    switch (alt12) 
	            			    	        		{
	            			    	        			case 1 :
	            			    	        			    {
	            			    	        			    	WHITESPACE14=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_term201);
	            			    	        			    	WHITESPACE14_tree = (CommonTree)adaptor.Create(WHITESPACE14);
	            			    	        			    	adaptor.AddChild(root_0, WHITESPACE14_tree);
	            			    	        			    }
	            			    	        			    break;
	            			    	        			case 2 :
	            			    	        			    {
	            			    	        			    	NEWLINE15=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_term207);
	            			    	        			    	NEWLINE15_tree = (CommonTree)adaptor.Create(NEWLINE15);
	            			    	        			    	adaptor.AddChild(root_0, NEWLINE15_tree);
	            			    	        			    }
	            			    	        			    break;

	            			    	        			default:
	            			    	        			    loop12 = false;
	            			    	        			    break;
	            			    	        	    }
	            			    	        	} while (loop12);

	            			    	        	PushFollow(FOLLOW_multExpr_in_term214);
	            			    	        	b = multExpr();
	            			    	        	state._fsp--;
	            			    	        	adaptor.AddChild(root_0, b.Tree);
	            			    	        	retval.value = retval.value - (b != null ? b.value : 0);

	            			    	        }
	            			    	        break;

	            			    	}

	            			    }
	            			    break;

	            			default:
	            			    loop10 = false;
	            			    break;
	            	    }
	            	} while (loop10);

	            }

	            retval.Stop = input.LT(-1);

	    		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
	    		adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
	        }
	        
	        catch (RecognitionException e)
	    	{
	            ReportError(e);
	            Recover(input,e);
	    	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
	        }
	        
	        return retval;
	    }
	    // $ANTLR end "term"

	    public class multExpr_return : ParserRuleReturnScope<IToken>
	    {
	        public double value;
	        private CommonTree tree;
	        public object Tree
	        {
	            get { return tree; }
	            set { tree = (CommonTree) value; }
	        }
	    };

	    // $ANTLR start "multExpr"
	    public CalbetoSimpleFormulaParser.multExpr_return multExpr() // throws RecognitionException [1]
	    {   
	        CalbetoSimpleFormulaParser.multExpr_return retval = new CalbetoSimpleFormulaParser.multExpr_return();
	        retval.Start = input.LT(1);
	        CommonTree root_0 = null;

	        IToken WHITESPACE17 = null;
	        IToken NEWLINE18 = null;
	        IToken MULT19 = null;
	        IToken WHITESPACE20 = null;
	        IToken NEWLINE21 = null;
	        IToken DIV23 = null;
	        IToken WHITESPACE24 = null;
	        IToken NEWLINE25 = null;
	        CalbetoSimpleFormulaParser.atom_return b = default(CalbetoSimpleFormulaParser.atom_return);

	        CalbetoSimpleFormulaParser.atom_return atom16 = default(CalbetoSimpleFormulaParser.atom_return);


	        CommonTree WHITESPACE17_tree=null;
	        CommonTree NEWLINE18_tree=null;
	        CommonTree MULT19_tree=null;
	        CommonTree WHITESPACE20_tree=null;
	        CommonTree NEWLINE21_tree=null;
	        CommonTree DIV23_tree=null;
	        CommonTree WHITESPACE24_tree=null;
	        CommonTree NEWLINE25_tree=null;
	        
	        try 
	    	{
	            {
	            	root_0 = (CommonTree)adaptor.Nil();
	            	PushFollow(FOLLOW_atom_in_multExpr232);
	            	atom16 = atom();
	            	state._fsp--;
	            	adaptor.AddChild(root_0, atom16.Tree);
	            	retval.value =  (atom16 != null ? atom16.value : 0);
	            	// ( ( WHITESPACE | NEWLINE )* ( MULT ( WHITESPACE | NEWLINE )* b= atom | DIV ( WHITESPACE | NEWLINE )* b= atom ) )*
	            	bool loop18 = true;
	            	do 
	            	{
	            	    int alt18 = 2;
	            	    alt18 = dfa13.Predict(input);
	            	    switch (alt18) 
	            		{
	            			case 1 :
	            			    {
	            			    	// ( WHITESPACE | NEWLINE )*
	            			    	bool loop14 = true;
	            			    	do 
	            			    	{
	            			    	    int alt14 = 3;
	            			    	    int LA14_0 = input.LA(1);
	            			    	    if ( (LA14_0 == WHITESPACE) )
	            			    	    {
	            			    	        alt14 = 1;
	            			    	    }
	            			    	    else if ( (LA14_0 == NEWLINE) )
	            			    	    {
	            			    	        alt14 = 2;
	            			    	    }
	            			    	    
	            			    	    switch (alt14) 
	            			    		{
	            			    			case 1 :
	            			    			    {
	            			    			    	WHITESPACE17=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_multExpr239);
	            			    			    	WHITESPACE17_tree = (CommonTree)adaptor.Create(WHITESPACE17);
	            			    			    	adaptor.AddChild(root_0, WHITESPACE17_tree);
	            			    			    }
	            			    			    break;
	            			    			case 2 :
	            			    			    {
	            			    			    	NEWLINE18=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_multExpr245);
	            			    			    	NEWLINE18_tree = (CommonTree)adaptor.Create(NEWLINE18);
	            			    			    	adaptor.AddChild(root_0, NEWLINE18_tree);
	            			    			    }
	            			    			    break;

	            			    			default:
	            			    			    loop14 = false;
	            			    			    break;
	            			    	    }
	            			    	} while (loop14);

	            			    	// ( MULT ( WHITESPACE | NEWLINE )* b= atom | DIV ( WHITESPACE | NEWLINE )* b= atom )
	            			    	int alt19 = 2;
	            			    	int LA19_0 = input.LA(1);
	            			    	if ( (LA19_0 == MULT) )
	            			    	{
	            			    	    alt19 = 1;
	            			    	}
	            			    	else if ( (LA19_0 == DIV) )
	            			    	{
	            			    	    alt19 = 2;
	            			    	}
	            			    	else 
	            			    	{
	            			    	    NoViableAltException nvae_d12s0 =
	            			    	        new NoViableAltException("", 12, 0, input);

	            			    	    throw nvae_d12s0;
	            			    	}
	            			    	switch (alt19) 
	            			    	{
	            			    	    case 1 :
	            			    	        {
	            			    	        	MULT19=(IToken)Match(input,MULT,FOLLOW_MULT_in_multExpr251);
	            			    	        	MULT19_tree = (CommonTree)adaptor.Create(MULT19);
	            			    	        	adaptor.AddChild(root_0, MULT19_tree);
	            			    	        	// ( WHITESPACE | NEWLINE )*
	            			    	        	bool loop16 = true;
	            			    	        	do 
	            			    	        	{
	            			    	        	    int alt16 = 3;
	            			    	        	    int LA16_0 = input.LA(1);
	            			    	        	    if ( (LA16_0 == WHITESPACE) )
	            			    	        	    {
	            			    	        	        alt16 = 1;
	            			    	        	    }
	            			    	        	    else if ( (LA16_0 == NEWLINE) )
	            			    	        	    {
	            			    	        	        alt16 = 2;
	            			    	        	    }
	            			    	        	    
	            			    	        	    switch (alt16) 
	            			    	        		{
	            			    	        			case 1 :
	            			    	        			    {
	            			    	        			    	WHITESPACE20=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_multExpr255);
	            			    	        			    	WHITESPACE20_tree = (CommonTree)adaptor.Create(WHITESPACE20);
	            			    	        			    	adaptor.AddChild(root_0, WHITESPACE20_tree);
	            			    	        			    }
	            			    	        			    break;
	            			    	        			case 2 :
	            			    	        			    {
	            			    	        			    	NEWLINE21=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_multExpr261);
	            			    	        			    	NEWLINE21_tree = (CommonTree)adaptor.Create(NEWLINE21);
	            			    	        			    	adaptor.AddChild(root_0, NEWLINE21_tree);
	            			    	        			    }
	            			    	        			    break;

	            			    	        			default:
	            			    	        			    loop16 = false;
	            			    	        			    break;
	            			    	        	    }
	            			    	        	} while (loop16);

	            			    	        	PushFollow(FOLLOW_atom_in_multExpr268);
	            			    	        	b = atom();
	            			    	        	state._fsp--;
	            			    	        	adaptor.AddChild(root_0, b.Tree);
	            			    	        	retval.value = retval.value * (b != null ? b.value : 0);

	            			    	        }
	            			    	        break;
	            			    	    case 2 :
	            			    	        {
	            			    	        	DIV23=(IToken)Match(input,DIV,FOLLOW_DIV_in_multExpr274);
	            			    	        	DIV23_tree = (CommonTree)adaptor.Create(DIV23);
	            			    	        	adaptor.AddChild(root_0, DIV23_tree);
	            			    	        	// ( WHITESPACE | NEWLINE )*
	            			    	        	bool loop20 = true;
	            			    	        	do 
	            			    	        	{
	            			    	        	    int alt20 = 3;
	            			    	        	    int LA20_0 = input.LA(1);
	            			    	        	    if ( (LA20_0 == WHITESPACE) )
	            			    	        	    {
	            			    	        	        alt20 = 1;
	            			    	        	    }
	            			    	        	    else if ( (LA20_0 == NEWLINE) )
	            			    	        	    {
	            			    	        	        alt20 = 2;
	            			    	        	    }
	            			    	        	    
	            			    	        	    switch (alt20) 
	            			    	        		{
	            			    	        			case 1 :
	            			    	        			    {
	            			    	        			    	WHITESPACE24=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_multExpr278);
	            			    	        			    	WHITESPACE24_tree = (CommonTree)adaptor.Create(WHITESPACE24);
	            			    	        			    	adaptor.AddChild(root_0, WHITESPACE24_tree);
	            			    	        			    }
	            			    	        			    break;
	            			    	        			case 2 :
	            			    	        			    {
	            			    	        			    	NEWLINE25=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_multExpr284);
	            			    	        			    	NEWLINE25_tree = (CommonTree)adaptor.Create(NEWLINE25);
	            			    	        			    	adaptor.AddChild(root_0, NEWLINE25_tree);
	            			    	        			    }
	            			    	        			    break;

	            			    	        			default:
	            			    	        			    loop20 = false;
	            			    	        			    break;
	            			    	        	    }
	            			    	        	} while (loop20);

	            			    	        	PushFollow(FOLLOW_atom_in_multExpr291);
	            			    	        	b = atom();
	            			    	        	state._fsp--;
	            			    	        	adaptor.AddChild(root_0, b.Tree);
	            			    	        	retval.value = retval.value / (b != null ? b.value : 0);

	            			    	        }
	            			    	        break;

	            			    	}

	            			    }
	            			    break;

	            			default:
	            			    loop18 = false;
	            			    break;
	            	    }
	            	} while (loop18);

	            }

	            retval.Stop = input.LT(-1);

	    		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
	    		adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
	        }
	        
	        catch (RecognitionException e)
	    	{
	            ReportError(e);
	            Recover(input,e);
	    	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
	        }
	        
	        return retval;
	    }
	    // $ANTLR end "multExpr"

	    public class atom_return : ParserRuleReturnScope<IToken>
	    {
	        public double value;
	        private CommonTree tree;
	        public object Tree
	        {
	            get { return tree; }
	            set { tree = (CommonTree) value; }
	        }
	    };

	    // $ANTLR start "atom"
	    public CalbetoSimpleFormulaParser.atom_return atom() // throws RecognitionException [1]
	    {   
	        CalbetoSimpleFormulaParser.atom_return retval = new CalbetoSimpleFormulaParser.atom_return();
	        retval.Start = input.LT(1);
	        CommonTree root_0 = null;

	        IToken NUMBER26 = null;
	        IToken OPERAND27 = null;
	        IToken LPAREN28 = null;
	        IToken WHITESPACE29 = null;
	        IToken NEWLINE30 = null;
	        IToken WHITESPACE32 = null;
	        IToken NEWLINE33 = null;
	        IToken RPAREN34 = null;
	        CalbetoSimpleFormulaParser.term_return term31 = default(CalbetoSimpleFormulaParser.term_return);


	        CommonTree NUMBER26_tree=null;
	        CommonTree OPERAND27_tree=null;
	        CommonTree LPAREN28_tree=null;
	        CommonTree WHITESPACE29_tree=null;
	        CommonTree NEWLINE30_tree=null;
	        CommonTree WHITESPACE32_tree=null;
	        CommonTree NEWLINE33_tree=null;
	        CommonTree RPAREN34_tree=null;
	        
	        try 
	    	{
	            // ( NUMBER | OPERAND | LPAREN ( WHITESPACE | NEWLINE )* term ( WHITESPACE | NEWLINE )* RPAREN )
	            int alt26 = 3;
	            switch ( input.LA(1) ) 
	            {
	            case NUMBER:
	            	{
	                alt26 = 1;
	                }
	                break;
	            case OPERAND:
	            	{
	                alt26 = 2;
	                }
	                break;
	            case LPAREN:
	            	{
	                alt26 = 3;
	                }
	                break;
	            	default:
	            	    NoViableAltException nvae_d16s0 =
	            	        new NoViableAltException("", 16, 0, input);

	            	    throw nvae_d16s0;
	            }

	            switch (alt26) 
	            {
	                case 1 :
	                    {
	                    	root_0 = (CommonTree)adaptor.Nil();
	                    	NUMBER26=(IToken)Match(input,NUMBER,FOLLOW_NUMBER_in_atom307);
	                    	NUMBER26_tree = (CommonTree)adaptor.Create(NUMBER26);
	                    	adaptor.AddChild(root_0, NUMBER26_tree);
	                    	retval.value =  double.Parse((NUMBER26 != null ? NUMBER26.Text : null), System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

	                    }
	                    break;
	                case 2 :
	                    {
	                    	root_0 = (CommonTree)adaptor.Nil();
	                    	OPERAND27=(IToken)Match(input,OPERAND,FOLLOW_OPERAND_in_atom313);
	                    	OPERAND27_tree = (CommonTree)adaptor.Create(OPERAND27);
	                    	adaptor.AddChild(root_0, OPERAND27_tree);
	                    	retval.value = 0;

	                    }
	                    break;
	                case 3 :
	                    {
	                    	root_0 = (CommonTree)adaptor.Nil();
	                    	LPAREN28=(IToken)Match(input,LPAREN,FOLLOW_LPAREN_in_atom318);
	                    	LPAREN28_tree = (CommonTree)adaptor.Create(LPAREN28);
	                    	adaptor.AddChild(root_0, LPAREN28_tree);
	                    	// ( WHITESPACE | NEWLINE )*
	                    	bool loop22 = true;
	                    	do 
	                    	{
	                    	    int alt22 = 3;
	                    	    int LA22_0 = input.LA(1);
	                    	    if ( (LA22_0 == WHITESPACE) )
	                    	    {
	                    	        alt22 = 1;
	                    	    }
	                    	    else if ( (LA22_0 == NEWLINE) )
	                    	    {
	                    	        alt22 = 2;
	                    	    }
	                    	    
	                    	    switch (alt22) 
	                    		{
	                    			case 1 :
	                    			    {
	                    			    	WHITESPACE29=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_atom322);
	                    			    	WHITESPACE29_tree = (CommonTree)adaptor.Create(WHITESPACE29);
	                    			    	adaptor.AddChild(root_0, WHITESPACE29_tree);
	                    			    }
	                    			    break;
	                    			case 2 :
	                    			    {
	                    			    	NEWLINE30=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_atom328);
	                    			    	NEWLINE30_tree = (CommonTree)adaptor.Create(NEWLINE30);
	                    			    	adaptor.AddChild(root_0, NEWLINE30_tree);
	                    			    }
	                    			    break;

	                    			default:
	                    			    loop22 = false;
	                    			    break;
	                    	    }
	                    	} while (loop22);

	                    	PushFollow(FOLLOW_term_in_atom333);
	                    	term31 = term();
	                    	state._fsp--;
	                    	adaptor.AddChild(root_0, term31.Tree);
	                    	// ( WHITESPACE | NEWLINE )*
	                    	bool loop24 = true;
	                    	do 
	                    	{
	                    	    int alt24 = 3;
	                    	    int LA24_0 = input.LA(1);
	                    	    if ( (LA24_0 == WHITESPACE) )
	                    	    {
	                    	        alt24 = 1;
	                    	    }
	                    	    else if ( (LA24_0 == NEWLINE) )
	                    	    {
	                    	        alt24 = 2;
	                    	    }
	                    	    
	                    	    switch (alt24) 
	                    		{
	                    			case 1 :
	                    			    {
	                    			    	WHITESPACE32=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_atom337);
	                    			    	WHITESPACE32_tree = (CommonTree)adaptor.Create(WHITESPACE32);
	                    			    	adaptor.AddChild(root_0, WHITESPACE32_tree);
	                    			    }
	                    			    break;
	                    			case 2 :
	                    			    {
	                    			    	NEWLINE33=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_atom343);
	                    			    	NEWLINE33_tree = (CommonTree)adaptor.Create(NEWLINE33);
	                    			    	adaptor.AddChild(root_0, NEWLINE33_tree);
	                    			    }
	                    			    break;

	                    			default:
	                    			    loop24 = false;
	                    			    break;
	                    	    }
	                    	} while (loop24);

	                    	RPAREN34=(IToken)Match(input,RPAREN,FOLLOW_RPAREN_in_atom348);
	                    	RPAREN34_tree = (CommonTree)adaptor.Create(RPAREN34);
	                    	adaptor.AddChild(root_0, RPAREN34_tree);
	                    	retval.value = (term31 != null ? term31.value : 0);

	                    }
	                    break;

	            }
	            retval.Stop = input.LT(-1);

	    		retval.Tree = (CommonTree)adaptor.RulePostProcessing(root_0);
	    		adaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);
	        }
	        
	        catch (RecognitionException e)
	    	{
	            ReportError(e);
	            Recover(input,e);
	    	    retval.Tree = (CommonTree)adaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), e);
	        }
	        
	        return retval;
	    }
	    // $ANTLR end "atom"

	    private void InitializeCyclicDFAs()
	    {
	        this.dfa8 = new DFA8(this);
	        this.dfa13 = new DFA13(this);
	    }

	    #region DFA
		protected class DFA8 : DFA
		{
	        public DFA8(BaseRecognizer recognizer) 
	        {
	            this.recognizer = recognizer;
				this.decisionNumber = 8;
				this.eot = DFA8_eot;
				this.eof = DFA8_eof;
				this.min = DFA8_min;
				this.max = DFA8_max;
				this.accept = DFA8_accept;
				this.special = DFA8_special;
				this.transition = DFA8_transition;
	        }


			public override string Description { get { return "()* loopback of 28:83: ( ( ( WHITESPACE ) | ( NEWLINE ) )* ( PLUS ( ( WHITESPACE ) | ( NEWLINE ) )* b= multExpr | MINUS ( ( WHITESPACE ) | ( NEWLINE ) )* b= multExpr ) )*"; } }

	       
	    }
		protected class DFA13 : DFA
		{
	        public DFA13(BaseRecognizer recognizer) 
	        {
	            this.recognizer = recognizer;
				this.decisionNumber = 13;
				this.eot = DFA13_eot;
				this.eof = DFA13_eof;
				this.min = DFA13_min;
				this.max = DFA13_max;
				this.accept = DFA13_accept;
				this.special = DFA13_special;
				this.transition = DFA13_transition;
	        }


			public override string Description { get { return "()* loopback of 30:30: ( ( ( WHITESPACE ) | ( NEWLINE ) )* ( MULT ( ( WHITESPACE ) | ( NEWLINE ) )* b= atom | DIV ( ( WHITESPACE ) | ( NEWLINE ) )* b= atom ) )*"; } }

	       
	    }
		#endregion


		#region DFA tables
		private const string DFA8_eotS =
	        "\u0004\uffff";

    	private const string DFA8_eofS =
        	"\u0002\u0002\u0002\uffff";

		private const string DFA8_minS =
			"\u0002\u0005\u0002\uffff";

		private const string DFA8_maxS =
			"\u0002\u000b\u0002\uffff";

		private const string DFA8_acceptS =
			"\u0002\uffff\u0001\u0002\u0001\u0001";

		private const string DFA8_specialS =
			"\u0004\uffff}>";
		static readonly string[] DFA8_transitionS = {
				"\u0001\u0002\u0002\u0003\u0002\uffff\u0002\u0001",
				"\u0001\u0002\u0002\u0003\u0002\uffff\u0002\u0001",
				"",
				"",
				""
		};

		static readonly short[] DFA8_eot = DFA.UnpackEncodedString(DFA8_eotS);
		static readonly short[] DFA8_eof = DFA.UnpackEncodedString(DFA8_eofS);
		static readonly char[] DFA8_min = DFA.UnpackEncodedStringToUnsignedChars(DFA8_minS);
		static readonly char[] DFA8_max = DFA.UnpackEncodedStringToUnsignedChars(DFA8_maxS);
		static readonly short[] DFA8_accept = DFA.UnpackEncodedString(DFA8_acceptS);
		static readonly short[] DFA8_special = DFA.UnpackEncodedString(DFA8_specialS);
		static readonly short[][] DFA8_transition = System.Array.ConvertAll(DFA8_transitionS, DFA.UnpackEncodedString);

		private const string DFA13_eotS =
	        "\u0004\uffff";

    	private const string DFA13_eofS =
        	"\u0002\u0002\u0002\uffff";

		private const string DFA13_minS =
			"\u0002\u0005\u0002\uffff";

		private const string DFA13_maxS =
			"\u0002\u000b\u0002\uffff";

		private const string DFA13_acceptS =
			"\u0002\uffff\u0001\u0002\u0001\u0001";

		private const string DFA13_specialS =
			"\u0004\uffff}>";
		static readonly string[] DFA13_transitionS = {
				"\u0003\u0002\u0002\u0003\u0002\u0001",
				"\u0003\u0002\u0002\u0003\u0002\u0001",
				"",
				"",
				""
		};

		static readonly short[] DFA13_eot = DFA.UnpackEncodedString(DFA13_eotS);
		static readonly short[] DFA13_eof = DFA.UnpackEncodedString(DFA13_eofS);
		static readonly char[] DFA13_min = DFA.UnpackEncodedStringToUnsignedChars(DFA13_minS);
		static readonly char[] DFA13_max = DFA.UnpackEncodedStringToUnsignedChars(DFA13_maxS);
		static readonly short[] DFA13_accept = DFA.UnpackEncodedString(DFA13_acceptS);
		static readonly short[] DFA13_special = DFA.UnpackEncodedString(DFA13_specialS);
		static readonly short[][] DFA13_transition = System.Array.ConvertAll(DFA13_transitionS, DFA.UnpackEncodedString);

		#endregion


		#region Follow sets
		public static readonly BitSet FOLLOW_WHITESPACE_in_prog96 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_NEWLINE_in_prog102 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_term_in_prog109 = new BitSet(new ulong[]{0x0000000000000c02UL});
		public static readonly BitSet FOLLOW_WHITESPACE_in_prog115 = new BitSet(new ulong[]{0x0000000000000c02UL});
		public static readonly BitSet FOLLOW_NEWLINE_in_prog121 = new BitSet(new ulong[]{0x0000000000000c02UL});
		public static readonly BitSet FOLLOW_MINUS_in_term139 = new BitSet(new ulong[]{0x0000000000003090UL});
		public static readonly BitSet FOLLOW_multExpr_in_term143 = new BitSet(new ulong[]{0x0000000000000cc2UL});
		public static readonly BitSet FOLLOW_multExpr_in_term153 = new BitSet(new ulong[]{0x0000000000000cc2UL});
		public static readonly BitSet FOLLOW_WHITESPACE_in_term162 = new BitSet(new ulong[]{0x0000000000000cc0UL});
		public static readonly BitSet FOLLOW_NEWLINE_in_term168 = new BitSet(new ulong[]{0x0000000000000cc0UL});
		public static readonly BitSet FOLLOW_PLUS_in_term174 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_WHITESPACE_in_term178 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_NEWLINE_in_term184 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_multExpr_in_term191 = new BitSet(new ulong[]{0x0000000000000cc2UL});
		public static readonly BitSet FOLLOW_MINUS_in_term197 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_WHITESPACE_in_term201 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_NEWLINE_in_term207 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_multExpr_in_term214 = new BitSet(new ulong[]{0x0000000000000cc2UL});
		public static readonly BitSet FOLLOW_atom_in_multExpr232 = new BitSet(new ulong[]{0x0000000000000f02UL});
		public static readonly BitSet FOLLOW_WHITESPACE_in_multExpr239 = new BitSet(new ulong[]{0x0000000000000f00UL});
		public static readonly BitSet FOLLOW_NEWLINE_in_multExpr245 = new BitSet(new ulong[]{0x0000000000000f00UL});
		public static readonly BitSet FOLLOW_MULT_in_multExpr251 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_WHITESPACE_in_multExpr255 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_NEWLINE_in_multExpr261 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_atom_in_multExpr268 = new BitSet(new ulong[]{0x0000000000000f02UL});
		public static readonly BitSet FOLLOW_DIV_in_multExpr274 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_WHITESPACE_in_multExpr278 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_NEWLINE_in_multExpr284 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_atom_in_multExpr291 = new BitSet(new ulong[]{0x0000000000000f02UL});
		public static readonly BitSet FOLLOW_NUMBER_in_atom307 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet FOLLOW_OPERAND_in_atom313 = new BitSet(new ulong[]{0x0000000000000002UL});
		public static readonly BitSet FOLLOW_LPAREN_in_atom318 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_WHITESPACE_in_atom322 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_NEWLINE_in_atom328 = new BitSet(new ulong[]{0x0000000000003c90UL});
		public static readonly BitSet FOLLOW_term_in_atom333 = new BitSet(new ulong[]{0x0000000000000c20UL});
		public static readonly BitSet FOLLOW_WHITESPACE_in_atom337 = new BitSet(new ulong[]{0x0000000000000c20UL});
		public static readonly BitSet FOLLOW_NEWLINE_in_atom343 = new BitSet(new ulong[]{0x0000000000000c20UL});
		public static readonly BitSet FOLLOW_RPAREN_in_atom348 = new BitSet(new ulong[]{0x0000000000000002UL});
		#endregion
	}
