using Antlr.Runtime;
using Antlr.Runtime.Tree;

namespace  QuariNex.Platform.Common
{
public class  SimpleFormulaParser : Antlr.Runtime.Parser 
{
    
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
    public const int RPAREN = 5;
    public const int NEWLINE = 11;
    public const int OPERAND = 13;
    public const int NUMBER = 12;
    public const int WHITESPACE = 10;
    public const int PLUS = 6;
    public const int DIV = 9;
    public const int MULT = 8;
    public const int MINUS = 7;
    public const int EOF = -1;
    public const int SEPERATOR = 14;
    public const int LPAREN = 4;

    protected SimpleFormulaParserDFA8 dfa8;
	protected SimpleFormulaParserDFA13 dfa13;

	
    public SimpleFormulaParser( ITokenStream  input )
    	: this(input, new RecognizerSharedState()) {
    }
    
    private ITreeAdaptor _treeAdaptor = new CommonTreeAdaptor();
    public SimpleFormulaParser( ITokenStream  input, RecognizerSharedState  state )
       : base(input, state)
    	{
		InitializeCyclicDFAs();
        }
	

    public ITreeAdaptor TreeAdaptor {
        get { return _treeAdaptor; }
        set { this._treeAdaptor = value; }
    }

    public override string[] TokenNames {
		get { return _tokenNames; }
    }

    public override string GrammarFileName {
		get { return "D:\\CALBETO\\Framework\\Development\\Platform\\Common\\SimpleFormulaGrammar\\CalbetoSimpleFormula.g";  }
    }

    
    public class SimpleFormulaProgReturn : ParserRuleReturnScope<IToken> 
    {
        private CommonTree _tree;
        public double Value { get; set; }
        public object Tree 
        {
            get { return _tree; }
            set { _tree = (CommonTree) value; }
        }
    };

    public class SimpleFormulaTermReturn : ParserRuleReturnScope<IToken> 
    {
        public double value;
        private CommonTree tree;
        public object Tree 
        {
            get { return tree; }
            set { tree = (CommonTree) value; }
        }
    };

    public class SimpleFormulaExprReturn : ParserRuleReturnScope<IToken> 
    {
        public double value;
        private CommonTree tree;
        public object Tree 
        {
            get { return tree; }
            set { tree = (CommonTree) value; }
        }
    };

    public class SimpleFormulaAtomReturn : ParserRuleReturnScope<IToken> 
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
    public SimpleFormulaParser.SimpleFormulaProgReturn prog()
    {   
        SimpleFormulaParser.SimpleFormulaProgReturn retval = new SimpleFormulaParser.SimpleFormulaProgReturn();
        retval.Start = input.LT(1);
        
        CommonTree root_0 = null;

        IToken WHITESPACE1 = null;
        IToken NEWLINE2 = null;
        IToken WHITESPACE4 = null;
        IToken NEWLINE5 = null;
        SimpleFormulaParser.SimpleFormulaTermReturn term3 = default(SimpleFormulaParser.SimpleFormulaTermReturn);

        CommonTree WHITESPACE1_tree=null;
        CommonTree NEWLINE2_tree=null;
        CommonTree WHITESPACE4_tree=null;
        CommonTree NEWLINE5_tree=null;

        try 
    	{
            {
            	root_0 = (CommonTree)_treeAdaptor.Nil();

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
            			    		WHITESPACE1_tree = (CommonTree)_treeAdaptor.Create(WHITESPACE1);
            			    		_treeAdaptor.AddChild(root_0, WHITESPACE1_tree);
            			    	

            			    }
            			    break;
            			case 2 :
            			    {
            			    	NEWLINE2=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_prog102); 
            			    		NEWLINE2_tree = (CommonTree)_treeAdaptor.Create(NEWLINE2);
            			    		_treeAdaptor.AddChild(root_0, NEWLINE2_tree);
            			    	

            			    }
            			    break;

            			default:
            			    goto loop1;
            	    }
            	} while (true);

            	loop1:
            		;	// Stops C# compiler whinging that label 'loop1' has no statements

            	PushFollow(FOLLOW_term_in_prog109);
            	term3 = term();
            	state._fsp--;

            	_treeAdaptor.AddChild(root_0, term3.Tree);
            	retval.Value = term3 != null ? term3.value : default(double); 
            	do 
            	{
            	    int alt2 = 3;
            	    int LA2_0 = input.LA(1);
            	    
            	    if ( (LA2_0 == WHITESPACE) )
            	    {
            	        alt2 = 1;
            	    }
            	    else if ( (LA2_0 == NEWLINE) )
            	    {
            	        alt2 = 2;
            	    }
            	    

            	    switch (alt2) 
            		{
            			case 1 :
            			    {
            			    	WHITESPACE4=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_prog115); 
            			    		WHITESPACE4_tree = (CommonTree)_treeAdaptor.Create(WHITESPACE4);
            			    		_treeAdaptor.AddChild(root_0, WHITESPACE4_tree);
            			    	

            			    }
            			    break;
            			case 2 :
            			    {
            			    	NEWLINE5=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_prog121); 
            			    		NEWLINE5_tree = (CommonTree)_treeAdaptor.Create(NEWLINE5);
            			    		_treeAdaptor.AddChild(root_0, NEWLINE5_tree);
            			    	

            			    }
            			    break;

            			default:
            			    goto loop2;
            	    }
            	} while (true);

            	loop2:
            		;	// Stops C# compiler whinging that label 'loop2' has no statements



            }

            retval.Stop = input.LT(-1);

            	retval.Tree = (CommonTree)_treeAdaptor.RulePostProcessing(root_0);
            	_treeAdaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);

        }

        catch (RecognitionException re)
        {
            ReportError(re);
            Recover(input,re);
	    retval.Tree = (CommonTree)_treeAdaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);	
        }
        return retval;
    }
    // $ANTLR end "prog"

    // $ANTLR start "term"
    public SimpleFormulaParser.SimpleFormulaTermReturn term()
    {   
        SimpleFormulaParser.SimpleFormulaTermReturn retval = new SimpleFormulaParser.SimpleFormulaTermReturn();
        retval.Start = input.LT(1);
        
        CommonTree root_0 = null;

        IToken MINUS6 = null;
        IToken WHITESPACE12 = null;
        IToken NEWLINE13 = null;
        IToken PLUS14 = null;
        IToken WHITESPACE15 = null;
        IToken NEWLINE16 = null;
        IToken MINUS17 = null;
        IToken WHITESPACE18 = null;
        IToken NEWLINE19 = null;
        SimpleFormulaParser.SimpleFormulaExprReturn b = default(SimpleFormulaParser.SimpleFormulaExprReturn);

        CommonTree MINUS6_tree=null;
        CommonTree WHITESPACE12_tree=null;
        CommonTree NEWLINE13_tree=null;
        CommonTree PLUS14_tree=null;
        CommonTree WHITESPACE15_tree=null;
        CommonTree NEWLINE16_tree=null;
        CommonTree MINUS17_tree=null;
        CommonTree WHITESPACE18_tree=null;
        CommonTree NEWLINE19_tree=null;

        try 
    	{
            {
            	root_0 = (CommonTree)_treeAdaptor.Nil();

            	int alt3 = 2;
            	int LA3_0 = input.LA(1);

            	if ( (LA3_0 == MINUS) )
            	{
            	    alt3 = 1;
            	}
            	else if ( (LA3_0 == LPAREN || (LA3_0 >= NUMBER && LA3_0 <= OPERAND)) )
            	{
            	    alt3 = 2;
            	}
            	else 
            	{
            	    NoViableAltException nvae_d3s0 =
            	        new NoViableAltException("", 3, 0, input);

            	    throw nvae_d3s0;
            	}
            	switch (alt3) 
            	{
            	    case 1 :
            	        {
            	        	MINUS6=(IToken)Match(input,MINUS,FOLLOW_MINUS_in_term139); 
            	        		MINUS6_tree = (CommonTree)_treeAdaptor.Create(MINUS6);
            	        		_treeAdaptor.AddChild(root_0, MINUS6_tree);

            	        	PushFollow(FOLLOW_multExpr_in_term143);
            	        	b = multExpr();
            	        	state._fsp--;

            	        	_treeAdaptor.AddChild(root_0, b.Tree);
            	        	retval.value = -(b != null ? b.value : default(double)); 

            	        }
            	        break;
            	    case 2 :
            	        {
            	        	PushFollow(FOLLOW_multExpr_in_term153);
            	        	b = multExpr();
            	        	state._fsp--;

            	        	_treeAdaptor.AddChild(root_0, b.Tree);
            	        	retval.value = b != null ? b.value : default(double); 

            	        }
            	        break;
            	}

            	do 
            	{
            	    int alt8 = 2;
            	    alt8 = dfa8.Predict(input);
            	    switch (alt8) 
            		{
            			case 1 :
            			    {
            			    	do 
            			    	{
            			    	    int alt4 = 3;
            			    	    int LA4_0 = input.LA(1);
            			    	    
            			    	    if ( (LA4_0 == WHITESPACE) )
            			    	    {
            			    	        alt4 = 1;
            			    	    }
            			    	    else if ( (LA4_0 == NEWLINE) )
            			    	    {
            			    	        alt4 = 2;
            			    	    }
            			    	    

            			    	    switch (alt4) 
            			    		{
            			    			case 1 :
            			    			    {
            			    			    	WHITESPACE12=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_term162); 
            			    			    		WHITESPACE12_tree = (CommonTree)_treeAdaptor.Create(WHITESPACE12);
            			    			    		_treeAdaptor.AddChild(root_0, WHITESPACE12_tree);
            			    			    	

            			    			    }
            			    			    break;
            			    			case 2 :
            			    			    {
            			    			    	NEWLINE13=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_term168); 
            			    			    		NEWLINE13_tree = (CommonTree)_treeAdaptor.Create(NEWLINE13);
            			    			    		_treeAdaptor.AddChild(root_0, NEWLINE13_tree);
            			    			    	

            			    			    }
            			    			    break;

            			    			default:
            			    			    goto loop4;
            			    	    }
            			    	} while (true);

            			    	loop4:
            			    		;	// Stops C# compiler whinging that label 'loop4' has no statements

            			    	int alt7 = 2;
            			    	int LA7_0 = input.LA(1);
            			    	
            			    	if ( (LA7_0 == PLUS) )
            			    	{
            			    	    alt7 = 1;
            			    	}
            			    	else if ( (LA7_0 == MINUS) )
            			    	{
            			    	    alt7 = 2;
            			    	}
            			    	else 
            			    	{
            			    	    NoViableAltException nvae_d7s0 =
            			    	        new NoViableAltException("", 7, 0, input);

            			    	    throw nvae_d7s0;
            			    	}
            			    	switch (alt7) 
            			    	{
            			    	    case 1 :
            			    	        {
            			    	        	PLUS14=(IToken)Match(input,PLUS,FOLLOW_PLUS_in_term174); 
            			    	        		PLUS14_tree = (CommonTree)_treeAdaptor.Create(PLUS14);
            			    	        		_treeAdaptor.AddChild(root_0, PLUS14_tree);
            			    	        	do 
            			    	        	{
            			    	        	    int alt5 = 3;
            			    	        	    int LA5_0 = input.LA(1);
            			    	        	    
            			    	        	    if ( (LA5_0 == WHITESPACE) )
            			    	        	    {
            			    	        	        alt5 = 1;
            			    	        	    }
            			    	        	    else if ( (LA5_0 == NEWLINE) )
            			    	        	    {
            			    	        	        alt5 = 2;
            			    	        	    }
            			    	        	    

            			    	        	    switch (alt5) 
            			    	        		{
            			    	        			case 1 :
            			    	        			    {
            			    	        			    	WHITESPACE15=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_term178); 
            			    	        			    		WHITESPACE15_tree = (CommonTree)_treeAdaptor.Create(WHITESPACE15);
            			    	        			    		_treeAdaptor.AddChild(root_0, WHITESPACE15_tree);
            			    	        			    	

            			    	        			    }
            			    	        			    break;
            			    	        			case 2 :
            			    	        			    {
            			    	        			    	NEWLINE16=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_term184); 
            			    	        			    		NEWLINE16_tree = (CommonTree)_treeAdaptor.Create(NEWLINE16);
            			    	        			    		_treeAdaptor.AddChild(root_0, NEWLINE16_tree);
            			    	        			    	

            			    	        			    }
            			    	        			    break;

            			    	        			default:
            			    	        			    goto loop5;
            			    	        	    }
            			    	        	} while (true);

            			    	        	loop5:
            			    	        		;	// Stops C# compiler whinging that label 'loop5' has no statements

            			    	        	PushFollow(FOLLOW_multExpr_in_term191);
            			    	        	b = multExpr();
            			    	        	state._fsp--;

            			    	        	_treeAdaptor.AddChild(root_0, b.Tree);
            			    	        	retval.value += b != null ? b.value : default(double); 

            			    	        }
            			    	        break;
            			    	    case 2 :
            			    	        {
            			    	        	MINUS17=(IToken)Match(input,MINUS,FOLLOW_MINUS_in_term197); 
            			    	        		MINUS17_tree = (CommonTree)_treeAdaptor.Create(MINUS17);
            			    	        		_treeAdaptor.AddChild(root_0, MINUS17_tree);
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
            			    	        			    	WHITESPACE18=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_term201); 
            			    	        			    		WHITESPACE18_tree = (CommonTree)_treeAdaptor.Create(WHITESPACE18);
            			    	        			    		_treeAdaptor.AddChild(root_0, WHITESPACE18_tree);
            			    	        			    	

            			    	        			    }
            			    	        			    break;
            			    	        			case 2 :
            			    	        			    {
            			    	        			    	NEWLINE19=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_term207); 
            			    	        			    		NEWLINE19_tree = (CommonTree)_treeAdaptor.Create(NEWLINE19);
            			    	        			    		_treeAdaptor.AddChild(root_0, NEWLINE19_tree);
            			    	        			    	

            			    	        			    }
            			    	        			    break;

            			    	        			default:
            			    	        			    goto loop6;
            			    	        	    }
            			    	        	} while (true);

            			    	        	loop6:
            			    	        		;	// Stops C# compiler whinging that label 'loop6' has no statements

            			    	        	PushFollow(FOLLOW_multExpr_in_term214);
            			    	        	b = multExpr();
            			    	        	state._fsp--;

            			    	        	_treeAdaptor.AddChild(root_0, b.Tree);
            			    	        	retval.value -= b != null ? b.value : default(double); 

            			    	        }
            			    	        break;

            			    	}


            			    }
            			    break;

            			default:
            			    goto loop8;
            	    }
            	} while (true);

            	loop8:
            		;	// Stops C# compiler whinging that label 'loop8' has no statements



            }

            retval.Stop = input.LT(-1);

            	retval.Tree = (CommonTree)_treeAdaptor.RulePostProcessing(root_0);
            	_treeAdaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);

        }

        catch (RecognitionException re)
        {
            ReportError(re);
            Recover(input,re);
	    retval.Tree = (CommonTree)_treeAdaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);	
        }
        return retval;
    }
    // $ANTLR end "term"

    // $ANTLR start "multExpr"
    public SimpleFormulaParser.SimpleFormulaExprReturn multExpr()
    {   
        SimpleFormulaParser.SimpleFormulaExprReturn retval = new SimpleFormulaParser.SimpleFormulaExprReturn();
        retval.Start = input.LT(1);
        
        CommonTree root_0 = null;

        IToken WHITESPACE20 = null;
        IToken NEWLINE21 = null;
        IToken MULT22 = null;
        IToken WHITESPACE23 = null;
        IToken NEWLINE24 = null;
        IToken DIV27 = null;
        IToken WHITESPACE28 = null;
        IToken NEWLINE29 = null;
        SimpleFormulaParser.SimpleFormulaAtomReturn b = default(SimpleFormulaParser.SimpleFormulaAtomReturn);

        CommonTree WHITESPACE20_tree=null;
        CommonTree NEWLINE21_tree=null;
        CommonTree MULT22_tree=null;
        CommonTree WHITESPACE23_tree=null;
        CommonTree NEWLINE24_tree=null;
        CommonTree DIV27_tree=null;
        CommonTree WHITESPACE28_tree=null;
        CommonTree NEWLINE29_tree=null;

        try 
    	{
            {
            	root_0 = (CommonTree)_treeAdaptor.Nil();

            	PushFollow(FOLLOW_atom_in_multExpr232);
            	b = atom();
            	state._fsp--;

            	_treeAdaptor.AddChild(root_0, b.Tree);
            	retval.value = b != null ? b.value : default(double); 
            	do 
            	{
            	    int alt13 = 2;
            	    alt13 = dfa13.Predict(input);
            	    switch (alt13) 
            		{
            			case 1 :
            			    {
            			    	do 
            			    	{
            			    	    int alt9 = 3;
            			    	    int LA9_0 = input.LA(1);
            			    	    
            			    	    if ( (LA9_0 == WHITESPACE) )
            			    	    {
            			    	        alt9 = 1;
            			    	    }
            			    	    else if ( (LA9_0 == NEWLINE) )
            			    	    {
            			    	        alt9 = 2;
            			    	    }
            			    	    

            			    	    switch (alt9) 
            			    		{
            			    			case 1 :
            			    			    {
            			    			    	WHITESPACE20=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_multExpr239); 
            			    			    		WHITESPACE20_tree = (CommonTree)_treeAdaptor.Create(WHITESPACE20);
            			    			    		_treeAdaptor.AddChild(root_0, WHITESPACE20_tree);
            			    			    	

            			    			    }
            			    			    break;
            			    			case 2 :
            			    			    {
            			    			    	NEWLINE21=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_multExpr245); 
            			    			    		NEWLINE21_tree = (CommonTree)_treeAdaptor.Create(NEWLINE21);
            			    			    		_treeAdaptor.AddChild(root_0, NEWLINE21_tree);
            			    			    	

            			    			    }
            			    			    break;

            			    			default:
            			    			    goto loop9;
            			    	    }
            			    	} while (true);

            			    	loop9:
            			    		;	// Stops C# compiler whinging that label 'loop9' has no statements

            			    	int alt12 = 2;
            			    	int LA12_0 = input.LA(1);
            			    	
            			    	if ( (LA12_0 == MULT) )
            			    	{
            			    	    alt12 = 1;
            			    	}
            			    	else if ( (LA12_0 == DIV) )
            			    	{
            			    	    alt12 = 2;
            			    	}
            			    	else 
            			    	{
            			    	    NoViableAltException nvae_d12s0 =
            			    	        new NoViableAltException("", 12, 0, input);

            			    	    throw nvae_d12s0;
            			    	}
            			    	switch (alt12) 
            			    	{
            			    	    case 1 :
            			    	        {
            			    	        	MULT22=(IToken)Match(input,MULT,FOLLOW_MULT_in_multExpr251); 
            			    	        		MULT22_tree = (CommonTree)_treeAdaptor.Create(MULT22);
            			    	        		_treeAdaptor.AddChild(root_0, MULT22_tree);
            			    	        	do 
            			    	        	{
            			    	        	    int alt10 = 3;
            			    	        	    int LA10_0 = input.LA(1);
            			    	        	    
            			    	        	    if ( (LA10_0 == WHITESPACE) )
            			    	        	    {
            			    	        	        alt10 = 1;
            			    	        	    }
            			    	        	    else if ( (LA10_0 == NEWLINE) )
            			    	        	    {
            			    	        	        alt10 = 2;
            			    	        	    }
            			    	        	    

            			    	        	    switch (alt10) 
            			    	        		{
            			    	        			case 1 :
            			    	        			    {
            			    	        			    	WHITESPACE23=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_multExpr255); 
            			    	        			    		WHITESPACE23_tree = (CommonTree)_treeAdaptor.Create(WHITESPACE23);
            			    	        			    		_treeAdaptor.AddChild(root_0, WHITESPACE23_tree);
            			    	        			    	

            			    	        			    }
            			    	        			    break;
            			    	        			case 2 :
            			    	        			    {
            			    	        			    	NEWLINE24=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_multExpr261); 
            			    	        			    		NEWLINE24_tree = (CommonTree)_treeAdaptor.Create(NEWLINE24);
            			    	        			    		_treeAdaptor.AddChild(root_0, NEWLINE24_tree);
            			    	        			    	

            			    	        			    }
            			    	        			    break;

            			    	        			default:
            			    	        			    goto loop10;
            			    	        	    }
            			    	        	} while (true);

            			    	        	loop10:
            			    	        		;	// Stops C# compiler whinging that label 'loop10' has no statements

            			    	        	PushFollow(FOLLOW_atom_in_multExpr268);
            			    	        	b = atom();
            			    	        	state._fsp--;

            			    	        	_treeAdaptor.AddChild(root_0, b.Tree);
            			    	        	retval.value *= b != null ? b.value : default(double); 

            			    	        }
            			    	        break;
            			    	    case 2 :
            			    	        {
            			    	        	DIV27=(IToken)Match(input,DIV,FOLLOW_DIV_in_multExpr274); 
            			    	        		DIV27_tree = (CommonTree)_treeAdaptor.Create(DIV27);
            			    	        		_treeAdaptor.AddChild(root_0, DIV27_tree);
            			    	        	do 
            			    	        	{
            			    	        	    int alt11 = 3;
            			    	        	    int LA11_0 = input.LA(1);
            			    	        	    
            			    	        	    if ( (LA11_0 == WHITESPACE) )
            			    	        	    {
            			    	        	        alt11 = 1;
            			    	        	    }
            			    	        	    else if ( (LA11_0 == NEWLINE) )
            			    	        	    {
            			    	        	        alt11 = 2;
            			    	        	    }
            			    	        	    

            			    	        	    switch (alt11) 
            			    	        		{
            			    	        			case 1 :
            			    	        			    {
            			    	        			    	WHITESPACE28=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_multExpr278); 
            			    	        			    		WHITESPACE28_tree = (CommonTree)_treeAdaptor.Create(WHITESPACE28);
            			    	        			    		_treeAdaptor.AddChild(root_0, WHITESPACE28_tree);
            			    	        			    	

            			    	        			    }
            			    	        			    break;
            			    	        			case 2 :
            			    	        			    {
            			    	        			    	NEWLINE29=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_multExpr284); 
            			    	        			    		NEWLINE29_tree = (CommonTree)_treeAdaptor.Create(NEWLINE29);
            			    	        			    		_treeAdaptor.AddChild(root_0, NEWLINE29_tree);
            			    	        			    	

            			    	        			    }
            			    	        			    break;

            			    	        			default:
            			    	        			    goto loop11;
            			    	        	    }
            			    	        	} while (true);

            			    	        	loop11:
            			    	        		;	// Stops C# compiler whinging that label 'loop11' has no statements

            			    	        	PushFollow(FOLLOW_atom_in_multExpr291);
            			    	        	b = atom();
            			    	        	state._fsp--;

            			    	        	_treeAdaptor.AddChild(root_0, b.Tree);
            			    	        	retval.value /= b != null ? b.value : default(double); 

            			    	        }
            			    	        break;

            			    	}


            			    }
            			    break;

            			default:
            			    goto loop13;
            	    }
            	} while (true);

            	loop13:
            		;	// Stops C# compiler whinging that label 'loop13' has no statements



            }

            retval.Stop = input.LT(-1);

            	retval.Tree = (CommonTree)_treeAdaptor.RulePostProcessing(root_0);
            	_treeAdaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);

        }

        catch (RecognitionException re)
        {
            ReportError(re);
            Recover(input,re);
	    retval.Tree = (CommonTree)_treeAdaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);	
        }
        return retval;
    }
    // $ANTLR end "multExpr"

    // $ANTLR start "atom"
    public SimpleFormulaParser.SimpleFormulaAtomReturn atom()
    {   
        SimpleFormulaParser.SimpleFormulaAtomReturn retval = new SimpleFormulaParser.SimpleFormulaAtomReturn();
        retval.Start = input.LT(1);
        
        CommonTree root_0 = null;

        IToken NUMBER31 = null;
        IToken OPERAND32 = null;
        IToken LPAREN33 = null;
        IToken WHITESPACE34 = null;
        IToken NEWLINE35 = null;
        IToken WHITESPACE37 = null;
        IToken NEWLINE38 = null;
        IToken RPAREN39 = null;
        SimpleFormulaParser.SimpleFormulaTermReturn term36 = default(SimpleFormulaParser.SimpleFormulaTermReturn);

        CommonTree NUMBER31_tree=null;
        CommonTree OPERAND32_tree=null;
        CommonTree LPAREN33_tree=null;
        CommonTree WHITESPACE34_tree=null;
        CommonTree NEWLINE35_tree=null;
        CommonTree WHITESPACE37_tree=null;
        CommonTree NEWLINE38_tree=null;
        CommonTree RPAREN39_tree=null;

        try 
    	{
            int alt18 = 3;
            switch (input.LA(1)) 
            {
            case NUMBER:
            	{
                alt18 = 1;
                }
                break;
            case OPERAND:
            	{
                alt18 = 2;
                }
                break;
            case LPAREN:
            	{
                alt18 = 3;
                }
                break;
            	default:
            	    {
            	        NoViableAltException nvae_d16s0 =
            	            new NoViableAltException("", 16, 0, input);

            	        throw nvae_d16s0;
            }

            }

            switch (alt18) 
            {
                case 1 :
                    {
                    	root_0 = (CommonTree)_treeAdaptor.Nil();

                    	NUMBER31=(IToken)Match(input,NUMBER,FOLLOW_NUMBER_in_atom307); 
                    		NUMBER31_tree = (CommonTree)_treeAdaptor.Create(NUMBER31);
                    		_treeAdaptor.AddChild(root_0, NUMBER31_tree);
                    	 retval.value = double.Parse(NUMBER31 != null ? NUMBER31.Text : null, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);

                    }
                    break;
                case 2 :
                    {
                    	root_0 = (CommonTree)_treeAdaptor.Nil();

                    	OPERAND32=(IToken)Match(input,OPERAND,FOLLOW_OPERAND_in_atom313); 
                    		OPERAND32_tree = (CommonTree)_treeAdaptor.Create(OPERAND32);
                    		_treeAdaptor.AddChild(root_0, OPERAND32_tree);
                    	 retval.value = 0.0; 

                    }
                    break;
                case 3 :
                    {
                    	root_0 = (CommonTree)_treeAdaptor.Nil();

                    	LPAREN33=(IToken)Match(input,LPAREN,FOLLOW_LPAREN_in_atom318); 
                    		LPAREN33_tree = (CommonTree)_treeAdaptor.Create(LPAREN33);
                    		_treeAdaptor.AddChild(root_0, LPAREN33_tree);
                    	do 
                    	{
                    	    int alt15 = 3;
                    	    int LA15_0 = input.LA(1);
                    	    
                    	    if ( (LA15_0 == WHITESPACE) )
                    	    {
                    	        alt15 = 1;
                    	    }
                    	    else if ( (LA15_0 == NEWLINE) )
                    	    {
                    	        alt15 = 2;
                    	    }
                    	    

                    	    switch (alt15) 
                    		{
                    			case 1 :
                    			    {
                    			    	WHITESPACE34=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_atom322); 
                    			    		WHITESPACE34_tree = (CommonTree)_treeAdaptor.Create(WHITESPACE34);
                    			    		_treeAdaptor.AddChild(root_0, WHITESPACE34_tree);
                    			    	

                    			    }
                    			    break;
                    			case 2 :
                    			    {
                    			    	NEWLINE35=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_atom328); 
                    			    		NEWLINE35_tree = (CommonTree)_treeAdaptor.Create(NEWLINE35);
                    			    		_treeAdaptor.AddChild(root_0, NEWLINE35_tree);
                    			    	

                    			    }
                    			    break;

                    			default:
                    			    goto loop15;
                    	    }
                    	} while (true);

                    	loop15:
                    		;	// Stops C# compiler whinging that label 'loop15' has no statements

                    	PushFollow(FOLLOW_term_in_atom333);
                    	term36 = term();
                    	state._fsp--;

                    	_treeAdaptor.AddChild(root_0, term36.Tree);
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
                    			    	WHITESPACE37=(IToken)Match(input,WHITESPACE,FOLLOW_WHITESPACE_in_atom337); 
                    			    		WHITESPACE37_tree = (CommonTree)_treeAdaptor.Create(WHITESPACE37);
                    			    		_treeAdaptor.AddChild(root_0, WHITESPACE37_tree);
                    			    	

                    			    }
                    			    break;
                    			case 2 :
                    			    {
                    			    	NEWLINE38=(IToken)Match(input,NEWLINE,FOLLOW_NEWLINE_in_atom343); 
                    			    		NEWLINE38_tree = (CommonTree)_treeAdaptor.Create(NEWLINE38);
                    			    		_treeAdaptor.AddChild(root_0, NEWLINE38_tree);
                    			    	

                    			    }
                    			    break;

                    			default:
                    			    goto loop16;
                    	    }
                    	} while (true);

                    	loop16:
                    		;	// Stops C# compiler whinging that label 'loop16' has no statements

                    	RPAREN39=(IToken)Match(input,RPAREN,FOLLOW_RPAREN_in_atom348); 
                    		RPAREN39_tree = (CommonTree)_treeAdaptor.Create(RPAREN39);
                    		_treeAdaptor.AddChild(root_0, RPAREN39_tree);
                    	 retval.value = term36 != null ? term36.value : default(double);  

                    }
                    break;

            }
            retval.Stop = input.LT(-1);

            	retval.Tree = (CommonTree)_treeAdaptor.RulePostProcessing(root_0);
            	_treeAdaptor.SetTokenBoundaries(retval.Tree, (IToken) retval.Start, (IToken) retval.Stop);

        }

        catch (RecognitionException re)
        {
            ReportError(re);
            Recover(input,re);
	    retval.Tree = (CommonTree)_treeAdaptor.ErrorNode(input, (IToken) retval.Start, input.LT(-1), re);	
        }
        return retval;
    }
    // $ANTLR end "atom"

    private void InitializeCyclicDFAs()
    {
    	this.dfa8 = new SimpleFormulaParserDFA8(this);
	    this.dfa13 = new SimpleFormulaParserDFA13(this);
    }

    #region DFA
    protected class SimpleFormulaParserDFA8 : DFA
    {
        public SimpleFormulaParserDFA8(BaseRecognizer recognizer)
        {
            this.recognizer = recognizer;
            this.decisionNumber = 8;
            this.eot = SimpleFormulaParser.DFA8_eot;
            this.eof = SimpleFormulaParser.DFA8_eof;
            this.min = SimpleFormulaParser.DFA8_min;
            this.max = SimpleFormulaParser.DFA8_max;
            this.accept = SimpleFormulaParser.DFA8_accept;
            this.special = SimpleFormulaParser.DFA8_special;
            this.transition = SimpleFormulaParser.DFA8_transition;
        }

        public override string Description
        {
            get { return "()* loopback of 28:83: ( ( ( WHITESPACE ) | ( NEWLINE ) )* ( PLUS ( ( WHITESPACE ) | ( NEWLINE ) )* b= multExpr | MINUS ( ( WHITESPACE ) | ( NEWLINE ) )* b= multExpr ) )*"; }
        }

    }

    protected class SimpleFormulaParserDFA13 : DFA
    {
        public SimpleFormulaParserDFA13(BaseRecognizer recognizer)
        {
            this.recognizer = recognizer;
            this.decisionNumber = 13;
            this.eot = SimpleFormulaParser.DFA13_eot;
            this.eof = SimpleFormulaParser.DFA13_eof;
            this.min = SimpleFormulaParser.DFA13_min;
            this.max = SimpleFormulaParser.DFA13_max;
            this.accept = SimpleFormulaParser.DFA13_accept;
            this.special = SimpleFormulaParser.DFA13_special;
            this.transition = SimpleFormulaParser.DFA13_transition;
        }

        public override string Description
        {
            get { return "()* loopback of 30:30: ( ( ( WHITESPACE ) | ( NEWLINE ) )* ( MULT ( ( WHITESPACE ) | ( NEWLINE ) )* b= atom | DIV ( ( WHITESPACE ) | ( NEWLINE ) )* b= atom ) )*"; }
        }

    }

	private static readonly string[] _tokenNames = new string[]
		{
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
    private static readonly string[] DFA8_transitionS = new string[]
	    {
	        "\u0001\u0002\u0002\u0003\u0002\uffff\u0002\u0001",
	        "\u0001\u0002\u0002\u0003\u0002\uffff\u0002\u0001",
	        "",
	        "",
	        ""
	    };

	private static readonly short[] DFA8_eot = DFA.UnpackEncodedString(DFA8_eotS);
	private static readonly short[] DFA8_eof = DFA.UnpackEncodedString(DFA8_eofS);
	private static readonly char[] DFA8_min = DFA.UnpackEncodedStringToUnsignedChars(DFA8_minS);
	private static readonly char[] DFA8_max = DFA.UnpackEncodedStringToUnsignedChars(DFA8_maxS);
	private static readonly short[] DFA8_accept = DFA.UnpackEncodedString(DFA8_acceptS);
	private static readonly short[] DFA8_special = DFA.UnpackEncodedString(DFA8_specialS);
	private static readonly short[][] DFA8_transition = System.Array.ConvertAll(DFA8_transitionS, DFA.UnpackEncodedString);
    private static readonly string[] DFA13_transitionS = new string[]
	    {
	        "\u0003\u0002\u0002\u0003\u0002\u0001",
	        "\u0003\u0002\u0002\u0003\u0002\u0001",
	        "",
	        "",
	        ""
	    };

	private static readonly short[] DFA13_eot = DFA.UnpackEncodedString(DFA13_eotS);
	private static readonly short[] DFA13_eof = DFA.UnpackEncodedString(DFA13_eofS);
	private static readonly char[] DFA13_min = DFA.UnpackEncodedStringToUnsignedChars(DFA13_minS);
	private static readonly char[] DFA13_max = DFA.UnpackEncodedStringToUnsignedChars(DFA13_maxS);
	private static readonly short[] DFA13_accept = DFA.UnpackEncodedString(DFA13_acceptS);
	private static readonly short[] DFA13_special = DFA.UnpackEncodedString(DFA13_specialS);
	private static readonly short[][] DFA13_transition = System.Array.ConvertAll(DFA13_transitionS, DFA.UnpackEncodedString);
    #endregion
 


	private static readonly BitSet FOLLOW_WHITESPACE_in_prog96 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_NEWLINE_in_prog102 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_term_in_prog109 = new BitSet(new ulong[]{0x0000000000000C02UL});
	private static readonly BitSet FOLLOW_WHITESPACE_in_prog115 = new BitSet(new ulong[]{0x0000000000000C02UL});
	private static readonly BitSet FOLLOW_NEWLINE_in_prog121 = new BitSet(new ulong[]{0x0000000000000C02UL});
	private static readonly BitSet FOLLOW_MINUS_in_term139 = new BitSet(new ulong[]{0x0000000000003090UL});
	private static readonly BitSet FOLLOW_multExpr_in_term143 = new BitSet(new ulong[]{0x0000000000000CC2UL});
	private static readonly BitSet FOLLOW_multExpr_in_term153 = new BitSet(new ulong[]{0x0000000000000CC2UL});
	private static readonly BitSet FOLLOW_WHITESPACE_in_term162 = new BitSet(new ulong[]{0x0000000000000CC0UL});
	private static readonly BitSet FOLLOW_NEWLINE_in_term168 = new BitSet(new ulong[]{0x0000000000000CC0UL});
	private static readonly BitSet FOLLOW_PLUS_in_term174 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_WHITESPACE_in_term178 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_NEWLINE_in_term184 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_multExpr_in_term191 = new BitSet(new ulong[]{0x0000000000000CC2UL});
	private static readonly BitSet FOLLOW_MINUS_in_term197 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_WHITESPACE_in_term201 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_NEWLINE_in_term207 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_multExpr_in_term214 = new BitSet(new ulong[]{0x0000000000000CC2UL});
	private static readonly BitSet FOLLOW_atom_in_multExpr232 = new BitSet(new ulong[]{0x0000000000000F02UL});
	private static readonly BitSet FOLLOW_WHITESPACE_in_multExpr239 = new BitSet(new ulong[]{0x0000000000000F00UL});
	private static readonly BitSet FOLLOW_NEWLINE_in_multExpr245 = new BitSet(new ulong[]{0x0000000000000F00UL});
	private static readonly BitSet FOLLOW_MULT_in_multExpr251 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_WHITESPACE_in_multExpr255 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_NEWLINE_in_multExpr261 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_atom_in_multExpr268 = new BitSet(new ulong[]{0x0000000000000F02UL});
	private static readonly BitSet FOLLOW_DIV_in_multExpr274 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_WHITESPACE_in_multExpr278 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_NEWLINE_in_multExpr284 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_atom_in_multExpr291 = new BitSet(new ulong[]{0x0000000000000F02UL});
	private static readonly BitSet FOLLOW_NUMBER_in_atom307 = new BitSet(new ulong[]{0x0000000000000002UL});
	private static readonly BitSet FOLLOW_OPERAND_in_atom313 = new BitSet(new ulong[]{0x0000000000000002UL});
	private static readonly BitSet FOLLOW_LPAREN_in_atom318 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_WHITESPACE_in_atom322 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_NEWLINE_in_atom328 = new BitSet(new ulong[]{0x0000000000003C90UL});
	private static readonly BitSet FOLLOW_term_in_atom333 = new BitSet(new ulong[]{0x0000000000000C20UL});
	private static readonly BitSet FOLLOW_WHITESPACE_in_atom337 = new BitSet(new ulong[]{0x0000000000000C20UL});
	private static readonly BitSet FOLLOW_NEWLINE_in_atom343 = new BitSet(new ulong[]{0x0000000000000C20UL});
	private static readonly BitSet FOLLOW_RPAREN_in_atom348 = new BitSet(new ulong[]{0x0000000000000002UL});
}
}
