// $ANTLR 3.4 D:\\Antlr\\TestCaculate\\Feature.g 2016-10-08 10:12:38

#pragma warning disable 168, 219
#pragma warning disable 162

using System.Collections.Generic;
using System;
using Antlr.Runtime;
using Stack = System.Collections.Generic.Stack<object>;
using List = System.Collections.IList;
using ArrayList = System.Collections.Generic.List<object>;
using Map = System.Collections.IDictionary;
using Antlr.Runtime.Tree;

namespace QuariNex.Controls.WpfEditors
{
[System.CodeDom.Compiler.GeneratedCode("ANTLR", "3.4")]
[System.CLSCompliant(false)]
 
public class FeatureParser : Parser
{
	public static readonly string[] tokenNames = new string[]
	{
		"<invalid>", "<EOR>", "<DOWN>", "<UP>", "BOOLS", "COMPARES", "LPAREN", 
		"RPAREN", "WS", "NUMBER", "DATETIME", "BOOLEAN", "VAR", "STRING"
	};
	public const int EOF=-1;
	public const int RPAREN=7;
	public const int BOOLEAN=11;
	public const int WS=8;
	public const int BOOLS=4;
	public const int DATETIME=10;
	public const int NUMBER=9;
	public const int VAR=12;
	public const int COMPARES=5;
	public const int LPAREN=6;
	public const int STRING=13;

	
	    /** Adaptor for building trees in teh output tree. */
		protected ITreeAdaptor adaptor = new CommonTreeAdaptor();
        public FeatureParser(ITokenStream input)
        	: this(input, new RecognizerSharedState()) {

        }
        public FeatureParser(ITokenStream input, RecognizerSharedState state)
			: base(input, state) {
            InitializeCyclicDFAs();
        }
        public ITreeAdaptor TreeAdaptor
        {
            get {
				return adaptor;
			}
            set {
            	this.adaptor = value;
            }
        }
        public override string[] TokenNames {
			get {
				return tokenNames;
            }
        }

        public override string GrammarFileName {
			get {
				return "D:\\Antlr\\TestCaculate\\Feature.g";
			}
		}

    // $ANTLR start "imulticondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:76:1: imulticondition returns [Condition con] : ( icondition | ipcondition ) ( BOOLS (st2= icondition | st2= ipcondition ) )* ;
    public FeatureParser.imulticondition_return imulticondition() // throws RecognitionException [1]
    {   
        FeatureParser.imulticondition_return retval = new FeatureParser.imulticondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken op12 = null;
        FeatureParser.icondition_return st1 = default(FeatureParser.icondition_return);

        FeatureParser.ipcondition_return st =default(FeatureParser.ipcondition_return);

        FeatureParser.icondition_return st2 =default(FeatureParser.icondition_return);

        FeatureParser.ipcondition_return st3 =default(FeatureParser.ipcondition_return);


        object op12_tree=null;

        MultiCondition con = null;
        MultiCondition mcon=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:77:5: ( ( icondition | ipcondition ) ( BOOLS (st2= icondition | st2= ipcondition ) )* )
            // D:\\Antlr\\TestCaculate\\Feature.g:77:7: ( icondition | ipcondition ) ( BOOLS (st2= icondition | st2= ipcondition ) )*
            {
            	root_0 = (object)adaptor.Nil();

            	// D:\\Antlr\\TestCaculate\\Feature.g:77:7: ( icondition | ipcondition )
            	int alt1 = 2;
            	int LA1_0 = input.LA(1);

            	if ( (LA1_0 == NUMBER || LA1_0 == VAR) )
            	{
            	    alt1 = 1;
            	}
            	else if ( (LA1_0 == LPAREN) )
            	{
            	    alt1 = 2;
            	}
            	else 
            	{
            	    NoViableAltException nvae_d1s0 =
            	        new NoViableAltException("", 1, 0, input);

            	    throw nvae_d1s0;
            	}
            	switch (alt1) 
            	{
            	    case 1 :
            	        // D:\\Antlr\\TestCaculate\\Feature.g:77:9: icondition
            	        {
            	        	PushFollow(FOLLOW_icondition_in_imulticondition274);
            	        	st1 = icondition();
            	        	state._fsp--;

            	        	adaptor.AddChild(root_0, st1.Tree);
            	        	 con = new MultiCondition((st1!=null?st1.con:default(Condition)), null, String.Empty);
            	        				     mcon=con;
            	        		

            	        }
            	        break;
            	    case 2 :
            	        // D:\\Antlr\\TestCaculate\\Feature.g:80:9: ipcondition
            	        {
            	        	PushFollow(FOLLOW_ipcondition_in_imulticondition282);
            	        	st = ipcondition();
            	        	state._fsp--;

            	        	adaptor.AddChild(root_0, st.Tree);
            	        	 con = new MultiCondition((st!=null?st.con:default(Condition)), null, String.Empty);
            	        				     mcon=con;
            	        		

            	        }
            	        break;

            	}

            	// D:\\Antlr\\TestCaculate\\Feature.g:83:7: ( BOOLS (st2= icondition | st2= ipcondition ) )*
            	for ( ; ; )
            	{
            	    int alt3 = 2;
            	    int LA3_0 = input.LA(1);

            	    if ( (LA3_0 == BOOLS) )
            	    {
            	        alt3 = 1;
            	    }


            	    switch (alt3) 
            		{
            			case 1 :
            			    // D:\\Antlr\\TestCaculate\\Feature.g:83:9: BOOLS (st2= icondition | st2= ipcondition )
            			    {
            			    	op12=(Antlr.Runtime.IToken)Match(input,BOOLS,FOLLOW_BOOLS_in_imulticondition289); 
            			    		op12_tree = (object)adaptor.Create(op12);
            			    		root_0 = (object)adaptor.BecomeRoot(op12_tree, root_0);

            			    	// D:\\Antlr\\TestCaculate\\Feature.g:83:16: (st2= icondition | st2= ipcondition )
            			    	int alt2 = 2;
            			    	int LA2_0 = input.LA(1);

            			    	if ( (LA2_0 == NUMBER || LA2_0 == VAR) )
            			    	{
            			    	    alt2 = 1;
            			    	}
            			    	else if ( (LA2_0 == LPAREN) )
            			    	{
            			    	    alt2 = 2;
            			    	}
            			    	else 
            			    	{
            			    	    NoViableAltException nvae_d2s0 =
            			    	        new NoViableAltException("", 2, 0, input);

            			    	    throw nvae_d2s0;
            			    	}
            			    	switch (alt2) 
            			    	{
            			    	    case 1 :
            			    	        // D:\\Antlr\\TestCaculate\\Feature.g:83:18: st2= icondition
            			    	        {
            			    	        	PushFollow(FOLLOW_icondition_in_imulticondition295);
            			    	        	st2 = icondition();
            			    	        	state._fsp--;

            			    	        	adaptor.AddChild(root_0, st2.Tree);
            			    	        	 
            			    	        	        	mcon = new MultiCondition((st2!=null?st2.con:default(Condition)), null, String.Empty);
            			    	        	            con = new MultiCondition(con, mcon, (op12!=null?op12.Text:null));
            			    	        	            mcon = con;
            			    	        	        

            			    	        }
            			    	        break;
            			    	    case 2 :
            			    	        // D:\\Antlr\\TestCaculate\\Feature.g:86:11: st2= ipcondition
            			    	        {
            			    	        	PushFollow(FOLLOW_ipcondition_in_imulticondition302);
            			    	        	st3 = ipcondition();
            			    	        	state._fsp--;

            			    	        	adaptor.AddChild(root_0, st3.Tree);
            			    	        	 
            			    	        	        	mcon = new MultiCondition((st3!=null?st3.con:default(Condition)), null, String.Empty);
            			    	        	            con = new MultiCondition(con, mcon, (op12!=null?op12.Text:null));
            			    	        	            mcon = con;
            			    	        	        

            			    	        }
            			    	        break;

            			    	}


            			    }
            			    break;

            			default:
            			    goto loop3;
            	    }
            	}

            	loop3:
            		;	// Stops C# compiler whinging that label 'loop3' has no statements

            	 retval.con = mcon; 

            }

            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "imulticondition"

    public class imulticondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "ipcondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:92:1: ipcondition returns [Condition con] : LPAREN st= icondition ( BOOLS st=icondition )* RPAREN ;
    public FeatureParser.ipcondition_return ipcondition() // throws RecognitionException [1]
    {   
        FeatureParser.ipcondition_return retval = new FeatureParser.ipcondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken LPAREN13 = null;
        Antlr.Runtime.IToken BOOLS14 = null;
        Antlr.Runtime.IToken RPAREN15 = null;
        FeatureParser.icondition_return st = default(FeatureParser.icondition_return);

        FeatureParser.icondition_return st2 =default(FeatureParser.icondition_return);


        object LPAREN13_tree=null;
        object BOOLS14_tree=null;
        object RPAREN15_tree=null;

        MultiCondition con=null;
        MultiCondition mcon=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:93:5: ( LPAREN st= icondition ( BOOLS st=icondition )* RPAREN )
            // D:\\Antlr\\TestCaculate\\Feature.g:93:7: LPAREN st= icondition ( BOOLS st=icondition )* RPAREN
            {
            	root_0 = (object)adaptor.Nil();

            	LPAREN13=(Antlr.Runtime.IToken)Match(input,LPAREN,FOLLOW_LPAREN_in_ipcondition326); 
            	PushFollow(FOLLOW_icondition_in_ipcondition331);
            	st = icondition();
            	state._fsp--;

            	adaptor.AddChild(root_0, st.Tree);
            	 con = new MultiCondition((st!=null?st.con:default(Condition)), null, String.Empty);
            				     mcon=con;
            		// D:\\Antlr\\TestCaculate\\Feature.g:96:7: ( BOOLS st=icondition )*
            		for ( ; ; )
            		{
            		    int alt4 = 2;
            		    int LA4_0 = input.LA(1);

            		    if ( (LA4_0 == BOOLS) )
            		    {
            		        alt4 = 1;
            		    }


            		    switch (alt4) 
            			{
            				case 1 :
            				    // D:\\Antlr\\TestCaculate\\Feature.g:96:9: BOOLS st=icondition
            				    {
            				    	BOOLS14=(Antlr.Runtime.IToken)Match(input,BOOLS,FOLLOW_BOOLS_in_ipcondition338); 
            				    		BOOLS14_tree = (object)adaptor.Create(BOOLS14);
            				    		root_0 = (object)adaptor.BecomeRoot(BOOLS14_tree, root_0);

            				    	PushFollow(FOLLOW_icondition_in_ipcondition345);
            				    	st2 = icondition();
            				    	state._fsp--;

            				    	adaptor.AddChild(root_0, st2.Tree);
            				    	 
            				    	        	mcon = new MultiCondition((st2!=null?st2.con:default(Condition)), null, String.Empty);
            				    	            con = new MultiCondition(con, mcon, (BOOLS14!=null?BOOLS14.Text:null));
            				    	            mcon = con;
            				    	        

            				    }
            				    break;

            				default:
            				    goto loop4;
            		    }
            		}

            		loop4:
            			;	// Stops C# compiler whinging that label 'loop4' has no statements

            		RPAREN15=(Antlr.Runtime.IToken)Match(input,RPAREN,FOLLOW_RPAREN_in_ipcondition350); 
            		mcon.IsPrimary = true;
            		 retval.con = mcon; 

            }

            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "ipcondition"

    public class ipcondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "icondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:101:1: icondition returns [Condition con] : ( VAR COMPARES NUMBER | NUMBER COMPARES VAR );
    public FeatureParser.icondition_return icondition() // throws RecognitionException [1]
    {   
        FeatureParser.icondition_return retval = new FeatureParser.icondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken VAR16 = null;
        Antlr.Runtime.IToken COMPARES17 = null;
        Antlr.Runtime.IToken NUMBER18 = null;
        Antlr.Runtime.IToken NUMBER19 = null;
        Antlr.Runtime.IToken COMPARES20 = null;
        Antlr.Runtime.IToken VAR21 = null;

        object VAR16_tree=null;
        object COMPARES17_tree=null;
        object NUMBER18_tree=null;
        object NUMBER19_tree=null;
        object COMPARES20_tree=null;
        object VAR21_tree=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:102:5: ( VAR COMPARES NUMBER | NUMBER COMPARES VAR )
            int alt5 = 2;
            int LA5_0 = input.LA(1);

            if ( (LA5_0 == VAR) )
            {
                alt5 = 1;
            }
            else if ( (LA5_0 == NUMBER) )
            {
                alt5 = 2;
            }
            else 
            {
                NoViableAltException nvae_d5s0 =
                    new NoViableAltException("", 5, 0, input);

                throw nvae_d5s0;
            }
            switch (alt5) 
            {
                case 1 :
                    // D:\\Antlr\\TestCaculate\\Feature.g:102:7: VAR COMPARES NUMBER
                    {
                    	root_0 = (object)adaptor.Nil();

                    	VAR16=(Antlr.Runtime.IToken)Match(input,VAR,FOLLOW_VAR_in_icondition372); 
                    		VAR16_tree = (object)adaptor.Create(VAR16);
                    		adaptor.AddChild(root_0, VAR16_tree);

                    	COMPARES17=(Antlr.Runtime.IToken)Match(input,COMPARES,FOLLOW_COMPARES_in_icondition374); 
                    		COMPARES17_tree = (object)adaptor.Create(COMPARES17);
                    		root_0 = (object)adaptor.BecomeRoot(COMPARES17_tree, root_0);

                    	NUMBER18=(Antlr.Runtime.IToken)Match(input,NUMBER,FOLLOW_NUMBER_in_icondition377); 
                    		NUMBER18_tree = (object)adaptor.Create(NUMBER18);
                    		adaptor.AddChild(root_0, NUMBER18_tree);

                    	 retval.con = new IntCondition((VAR16!=null?VAR16.Text:null), (COMPARES17!=null?COMPARES17.Text:null), (NUMBER18!=null?NUMBER18.Text:null), true); 

                    }
                    break;
                case 2 :
                    // D:\\Antlr\\TestCaculate\\Feature.g:103:7: NUMBER COMPARES VAR
                    {
                    	root_0 = (object)adaptor.Nil();

                    	NUMBER19=(Antlr.Runtime.IToken)Match(input,NUMBER,FOLLOW_NUMBER_in_icondition386); 
                    		NUMBER19_tree = (object)adaptor.Create(NUMBER19);
                    		adaptor.AddChild(root_0, NUMBER19_tree);

                    	COMPARES20=(Antlr.Runtime.IToken)Match(input,COMPARES,FOLLOW_COMPARES_in_icondition388); 
                    		COMPARES20_tree = (object)adaptor.Create(COMPARES20);
                    		root_0 = (object)adaptor.BecomeRoot(COMPARES20_tree, root_0);

                    	VAR21=(Antlr.Runtime.IToken)Match(input,VAR,FOLLOW_VAR_in_icondition391); 
                    		VAR21_tree = (object)adaptor.Create(VAR21);
                    		adaptor.AddChild(root_0, VAR21_tree);

                    	 retval.con = new IntCondition((VAR21!=null?VAR21.Text:null), (COMPARES20!=null?COMPARES20.Text:null), (NUMBER19!=null?NUMBER19.Text:null), false); 

                    }
                    break;

            }
            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "icondition"

    public class icondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "smulticondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:111:1: smulticondition returns [Condition con] : ( scondition | spcondition ) ( BOOLS (st2= scondition | st2= spcondition ) )* ;
    public FeatureParser.smulticondition_return smulticondition() // throws RecognitionException [1]
    {   
        FeatureParser.smulticondition_return retval = new FeatureParser.smulticondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken BOOLS22 = null;
        FeatureParser.scondition_return st1 = default(FeatureParser.scondition_return);

        FeatureParser.spcondition_return st =default(FeatureParser.spcondition_return);

        FeatureParser.scondition_return st2 =default(FeatureParser.scondition_return);

        FeatureParser.spcondition_return st3 =default(FeatureParser.spcondition_return);


        object BOOLS22_tree=null;

        MultiCondition con = null;
        MultiCondition mcon=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:112:5: ( ( scondition | spcondition ) ( BOOLS (st2= scondition | st2= spcondition ) )* )
            // D:\\Antlr\\TestCaculate\\Feature.g:112:7: ( scondition | spcondition ) ( BOOLS (st2= scondition | st2= spcondition ) )*
            {
            	root_0 = (object)adaptor.Nil();

            	// D:\\Antlr\\TestCaculate\\Feature.g:112:7: ( scondition | spcondition )
            	int alt6 = 2;
            	int LA6_0 = input.LA(1);

            	if ( ((LA6_0 >= VAR && LA6_0 <= STRING)) )
            	{
            	    alt6 = 1;
            	}
            	else if ( (LA6_0 == LPAREN) )
            	{
            	    alt6 = 2;
            	}
            	else 
            	{
            	    NoViableAltException nvae_d6s0 =
            	        new NoViableAltException("", 6, 0, input);

            	    throw nvae_d6s0;
            	}
            	switch (alt6) 
            	{
            	    case 1 :
            	        // D:\\Antlr\\TestCaculate\\Feature.g:112:9: scondition
            	        {
            	        	PushFollow(FOLLOW_scondition_in_smulticondition420);
            	        	st1 = scondition();
            	        	state._fsp--;

            	        	adaptor.AddChild(root_0, st1.Tree);
            	        	 con = new MultiCondition((st1!=null?st1.con:default(Condition)), null, String.Empty);
            	        				     mcon=con;
            	        		

            	        }
            	        break;
            	    case 2 :
            	        // D:\\Antlr\\TestCaculate\\Feature.g:115:9: spcondition
            	        {
            	        	PushFollow(FOLLOW_spcondition_in_smulticondition428);
            	        	st = spcondition();
            	        	state._fsp--;

            	        	adaptor.AddChild(root_0, st.Tree);
            	        	 con = new MultiCondition((st!=null?st.con:default(Condition)), null, String.Empty);
            	        				     mcon=con;
            	        		

            	        }
            	        break;

            	}

            	// D:\\Antlr\\TestCaculate\\Feature.g:118:7: ( BOOLS (st2= scondition | st2= spcondition ) )*
            	for ( ; ; )
            	{
            	    int alt8 = 2;
            	    int LA8_0 = input.LA(1);

            	    if ( (LA8_0 == BOOLS) )
            	    {
            	        alt8 = 1;
            	    }


            	    switch (alt8) 
            		{
            			case 1 :
            			    // D:\\Antlr\\TestCaculate\\Feature.g:118:9: BOOLS (st2= scondition | st2= spcondition )
            			    {
            			    	BOOLS22=(Antlr.Runtime.IToken)Match(input,BOOLS,FOLLOW_BOOLS_in_smulticondition435); 
            			    		BOOLS22_tree = (object)adaptor.Create(BOOLS22);
            			    		root_0 = (object)adaptor.BecomeRoot(BOOLS22_tree, root_0);

            			    	// D:\\Antlr\\TestCaculate\\Feature.g:118:16: (st2= scondition | st2= spcondition )
            			    	int alt7 = 2;
            			    	int LA7_0 = input.LA(1);

            			    	if ( ((LA7_0 >= VAR && LA7_0 <= STRING)) )
            			    	{
            			    	    alt7 = 1;
            			    	}
            			    	else if ( (LA7_0 == LPAREN) )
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
            			    	        // D:\\Antlr\\TestCaculate\\Feature.g:118:18: st2= scondition
            			    	        {
            			    	        	PushFollow(FOLLOW_scondition_in_smulticondition441);
            			    	        	st2 = scondition();
            			    	        	state._fsp--;

            			    	        	adaptor.AddChild(root_0, st2.Tree);
            			    	        	 
            			    	        	        	mcon = new MultiCondition((st2!=null?st2.con:default(Condition)), null, String.Empty);
            			    	        	            con = new MultiCondition(con, mcon, (BOOLS22!=null?BOOLS22.Text:null));
            			    	        	            mcon = con;
            			    	        	        

            			    	        }
            			    	        break;
            			    	    case 2 :
            			    	        // D:\\Antlr\\TestCaculate\\Feature.g:121:11: st2= spcondition
            			    	        {
            			    	        	PushFollow(FOLLOW_spcondition_in_smulticondition448);
            			    	        	st3 = spcondition();
            			    	        	state._fsp--;

            			    	        	adaptor.AddChild(root_0, st3.Tree);
            			    	        	 
            			    	        	        	mcon = new MultiCondition((st3!=null?st3.con:default(Condition)), null, String.Empty);
            			    	        	            con = new MultiCondition(con, mcon, (BOOLS22!=null?BOOLS22.Text:null));
            			    	        	            mcon = con;
            			    	        	        

            			    	        }
            			    	        break;

            			    	}


            			    }
            			    break;

            			default:
            			    goto loop8;
            	    }
            	}

            	loop8:
            		;	// Stops C# compiler whinging that label 'loop8' has no statements

            	 retval.con = mcon; 

            }

            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "smulticondition"

    public class smulticondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "spcondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:127:1: spcondition returns [Condition con] : LPAREN st= scondition ( BOOLS st=scondition )* RPAREN ;
    public FeatureParser.spcondition_return spcondition() // throws RecognitionException [1]
    {   
        FeatureParser.spcondition_return retval = new FeatureParser.spcondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken LPAREN23 = null;
        Antlr.Runtime.IToken BOOLS24 = null;
        Antlr.Runtime.IToken RPAREN25 = null;
        FeatureParser.scondition_return st = default(FeatureParser.scondition_return);

        FeatureParser.scondition_return st2 =default(FeatureParser.scondition_return);


        object LPAREN23_tree=null;
        object BOOLS24_tree=null;
        object RPAREN25_tree=null;

        MultiCondition con=null;
        MultiCondition mcon=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:128:5: ( LPAREN st= scondition ( BOOLS st=scondition )* RPAREN )
            // D:\\Antlr\\TestCaculate\\Feature.g:128:7: LPAREN st= scondition ( BOOLS st=scondition )* RPAREN
            {
            	root_0 = (object)adaptor.Nil();

            	LPAREN23=(Antlr.Runtime.IToken)Match(input,LPAREN,FOLLOW_LPAREN_in_spcondition471); 
            	PushFollow(FOLLOW_scondition_in_spcondition476);
            	st = scondition();
            	state._fsp--;

            	adaptor.AddChild(root_0, st.Tree);
            	 con = new MultiCondition((st!=null?st.con:default(Condition)), null, String.Empty);
            				     mcon=con;
            		// D:\\Antlr\\TestCaculate\\Feature.g:131:7: ( BOOLS st=scondition )*
            		for ( ; ; )
            		{
            		    int alt9 = 2;
            		    int LA9_0 = input.LA(1);

            		    if ( (LA9_0 == BOOLS) )
            		    {
            		        alt9 = 1;
            		    }


            		    switch (alt9) 
            			{
            				case 1 :
            				    // D:\\Antlr\\TestCaculate\\Feature.g:131:9: BOOLS st=scondition
            				    {
            				    	BOOLS24=(Antlr.Runtime.IToken)Match(input,BOOLS,FOLLOW_BOOLS_in_spcondition483); 
            				    		BOOLS24_tree = (object)adaptor.Create(BOOLS24);
            				    		root_0 = (object)adaptor.BecomeRoot(BOOLS24_tree, root_0);

            				    	PushFollow(FOLLOW_scondition_in_spcondition490);
            				    	st2 = scondition();
            				    	state._fsp--;

            				    	adaptor.AddChild(root_0, st2.Tree);
            				    	 
            				    	        	mcon = new MultiCondition((st2!=null?st2.con:default(Condition)), null, String.Empty);
            				    	            con = new MultiCondition(con, mcon, (BOOLS24!=null?BOOLS24.Text:null));
            				    	            mcon = con;
            				    	        

            				    }
            				    break;

            				default:
            				    goto loop9;
            		    }
            		}

            		loop9:
            			;	// Stops C# compiler whinging that label 'loop9' has no statements

            		RPAREN25=(Antlr.Runtime.IToken)Match(input,RPAREN,FOLLOW_RPAREN_in_spcondition495); 
            		mcon.IsPrimary = true;
            		 retval.con = mcon; 

            }

            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "spcondition"

    public class spcondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "scondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:136:1: scondition returns [Condition con] : ( VAR COMPARES STRING | STRING COMPARES VAR );
    public FeatureParser.scondition_return scondition() // throws RecognitionException [1]
    {   
        FeatureParser.scondition_return retval = new FeatureParser.scondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken VAR26 = null;
        Antlr.Runtime.IToken COMPARES27 = null;
        Antlr.Runtime.IToken STRING28 = null;
        Antlr.Runtime.IToken STRING29 = null;
        Antlr.Runtime.IToken COMPARES30 = null;
        Antlr.Runtime.IToken VAR31 = null;

        object VAR26_tree=null;
        object COMPARES27_tree=null;
        object STRING28_tree=null;
        object STRING29_tree=null;
        object COMPARES30_tree=null;
        object VAR31_tree=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:137:5: ( VAR COMPARES STRING | STRING COMPARES VAR )
            int alt10 = 2;
            int LA10_0 = input.LA(1);

            if ( (LA10_0 == VAR) )
            {
                alt10 = 1;
            }
            else if ( (LA10_0 == STRING) )
            {
                alt10 = 2;
            }
            else 
            {
                NoViableAltException nvae_d10s0 =
                    new NoViableAltException("", 10, 0, input);

                throw nvae_d10s0;
            }
            switch (alt10) 
            {
                case 1 :
                    // D:\\Antlr\\TestCaculate\\Feature.g:137:7: VAR COMPARES STRING
                    {
                    	root_0 = (object)adaptor.Nil();

                    	VAR26=(Antlr.Runtime.IToken)Match(input,VAR,FOLLOW_VAR_in_scondition517); 
                    		VAR26_tree = (object)adaptor.Create(VAR26);
                    		adaptor.AddChild(root_0, VAR26_tree);

                    	COMPARES27=(Antlr.Runtime.IToken)Match(input,COMPARES,FOLLOW_COMPARES_in_scondition519); 
                    		COMPARES27_tree = (object)adaptor.Create(COMPARES27);
                    		root_0 = (object)adaptor.BecomeRoot(COMPARES27_tree, root_0);

                    	STRING28=(Antlr.Runtime.IToken)Match(input,STRING,FOLLOW_STRING_in_scondition522); 
                    		STRING28_tree = (object)adaptor.Create(STRING28);
                    		adaptor.AddChild(root_0, STRING28_tree);

                    	 retval.con = new StringCondition((VAR26!=null?VAR26.Text:null), (COMPARES27!=null?COMPARES27.Text:null), (STRING28!=null?STRING28.Text:null), true); 

                    }
                    break;
                case 2 :
                    // D:\\Antlr\\TestCaculate\\Feature.g:138:7: STRING COMPARES VAR
                    {
                    	root_0 = (object)adaptor.Nil();

                    	STRING29=(Antlr.Runtime.IToken)Match(input,STRING,FOLLOW_STRING_in_scondition531); 
                    		STRING29_tree = (object)adaptor.Create(STRING29);
                    		adaptor.AddChild(root_0, STRING29_tree);

                    	COMPARES30=(Antlr.Runtime.IToken)Match(input,COMPARES,FOLLOW_COMPARES_in_scondition533); 
                    		COMPARES30_tree = (object)adaptor.Create(COMPARES30);
                    		root_0 = (object)adaptor.BecomeRoot(COMPARES30_tree, root_0);

                    	VAR31=(Antlr.Runtime.IToken)Match(input,VAR,FOLLOW_VAR_in_scondition536); 
                    		VAR31_tree = (object)adaptor.Create(VAR31);
                    		adaptor.AddChild(root_0, VAR31_tree);

                    	 retval.con = new StringCondition((VAR31!=null?VAR31.Text:null), (COMPARES30!=null?COMPARES30.Text:null), (STRING29!=null?STRING29.Text:null), false); 

                    }
                    break;

            }
            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "scondition"

    public class scondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "dmulticondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:146:1: dmulticondition returns [Condition con] : ( dcondition | dpcondition ) ( BOOLS (st2= dcondition | st2= dpcondition ) )* ;
    public FeatureParser.dmulticondition_return dmulticondition() // throws RecognitionException [1]
    {   
        FeatureParser.dmulticondition_return retval = new FeatureParser.dmulticondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken BOOLS32 = null;
        FeatureParser.dcondition_return st1 = default(FeatureParser.dcondition_return);

        FeatureParser.dpcondition_return st =default(FeatureParser.dpcondition_return);

        FeatureParser.dcondition_return st2 =default(FeatureParser.dcondition_return);

        FeatureParser.dpcondition_return st3 =default(FeatureParser.dpcondition_return);


        object BOOLS32_tree=null;

        MultiCondition con = null;
        MultiCondition mcon=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:147:5: ( ( dcondition | dpcondition ) ( BOOLS (st2= dcondition | st2= dpcondition ) )* )
            // D:\\Antlr\\TestCaculate\\Feature.g:147:7: ( dcondition | dpcondition ) ( BOOLS (st2= dcondition | st2= dpcondition ) )*
            {
            	root_0 = (object)adaptor.Nil();

            	// D:\\Antlr\\TestCaculate\\Feature.g:147:7: ( dcondition | dpcondition )
            	int alt11 = 2;
            	int LA11_0 = input.LA(1);

            	if ( (LA11_0 == DATETIME || LA11_0 == VAR) )
            	{
            	    alt11 = 1;
            	}
            	else if ( (LA11_0 == LPAREN) )
            	{
            	    alt11 = 2;
            	}
            	else 
            	{
            	    NoViableAltException nvae_d11s0 =
            	        new NoViableAltException("", 11, 0, input);

            	    throw nvae_d11s0;
            	}
            	switch (alt11) 
            	{
            	    case 1 :
            	        // D:\\Antlr\\TestCaculate\\Feature.g:147:9: dcondition
            	        {
            	        	PushFollow(FOLLOW_dcondition_in_dmulticondition567);
            	        	st1 = dcondition();
            	        	state._fsp--;

            	        	adaptor.AddChild(root_0, st1.Tree);
            	        	 con = new MultiCondition((st1!=null?st1.con:default(Condition)), null, String.Empty);
            	        				     mcon=con;
            	        		

            	        }
            	        break;
            	    case 2 :
            	        // D:\\Antlr\\TestCaculate\\Feature.g:150:9: dpcondition
            	        {
            	        	PushFollow(FOLLOW_dpcondition_in_dmulticondition575);
            	        	st = dpcondition();
            	        	state._fsp--;

            	        	adaptor.AddChild(root_0, st.Tree);
            	        	 con = new MultiCondition((st!=null?st.con:default(Condition)), null, String.Empty);
            	        				     mcon=con;
            	        		

            	        }
            	        break;

            	}

            	// D:\\Antlr\\TestCaculate\\Feature.g:153:7: ( BOOLS (st2= dcondition | st2= dpcondition ) )*
            	for ( ; ; )
            	{
            	    int alt13 = 2;
            	    int LA13_0 = input.LA(1);

            	    if ( (LA13_0 == BOOLS) )
            	    {
            	        alt13 = 1;
            	    }


            	    switch (alt13) 
            		{
            			case 1 :
            			    // D:\\Antlr\\TestCaculate\\Feature.g:153:9: BOOLS (st2= dcondition | st2= dpcondition )
            			    {
            			    	BOOLS32=(Antlr.Runtime.IToken)Match(input,BOOLS,FOLLOW_BOOLS_in_dmulticondition582); 
            			    		BOOLS32_tree = (object)adaptor.Create(BOOLS32);
            			    		root_0 = (object)adaptor.BecomeRoot(BOOLS32_tree, root_0);

            			    	// D:\\Antlr\\TestCaculate\\Feature.g:153:16: (st2= dcondition | st2= dpcondition )
            			    	int alt12 = 2;
            			    	int LA12_0 = input.LA(1);

            			    	if ( (LA12_0 == DATETIME || LA12_0 == VAR) )
            			    	{
            			    	    alt12 = 1;
            			    	}
            			    	else if ( (LA12_0 == LPAREN) )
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
            			    	        // D:\\Antlr\\TestCaculate\\Feature.g:153:18: st2= dcondition
            			    	        {
            			    	        	PushFollow(FOLLOW_dcondition_in_dmulticondition588);
            			    	        	st2 = dcondition();
            			    	        	state._fsp--;

            			    	        	adaptor.AddChild(root_0, st2.Tree);
            			    	        	 
            			    	        	        	mcon = new MultiCondition((st2!=null?st2.con:default(Condition)), null, String.Empty);
            			    	        	            con = new MultiCondition(con, mcon, (BOOLS32!=null?BOOLS32.Text:null));
            			    	        	            mcon = con;
            			    	        	        

            			    	        }
            			    	        break;
            			    	    case 2 :
            			    	        // D:\\Antlr\\TestCaculate\\Feature.g:156:11: st2= dpcondition
            			    	        {
            			    	        	PushFollow(FOLLOW_dpcondition_in_dmulticondition595);
            			    	        	st3 = dpcondition();
            			    	        	state._fsp--;

            			    	        	adaptor.AddChild(root_0, st3.Tree);
            			    	        	 
            			    	        	        	mcon = new MultiCondition((st3!=null?st3.con:default(Condition)), null, String.Empty);
            			    	        	            con = new MultiCondition(con, mcon, (BOOLS32!=null?BOOLS32.Text:null));
            			    	        	            mcon = con;
            			    	        	        

            			    	        }
            			    	        break;

            			    	}


            			    }
            			    break;

            			default:
            			    goto loop13;
            	    }
            	}

            	loop13:
            		;	// Stops C# compiler whinging that label 'loop13' has no statements

            	 retval.con = mcon; 

            }

            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "dmulticondition"

    public class dmulticondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "dpcondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:162:1: dpcondition returns [Condition con] : LPAREN st= dcondition ( BOOLS st=dcondition )* RPAREN ;
    public FeatureParser.dpcondition_return dpcondition() // throws RecognitionException [1]
    {   
        FeatureParser.dpcondition_return retval = new FeatureParser.dpcondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken LPAREN33 = null;
        Antlr.Runtime.IToken BOOLS34 = null;
        Antlr.Runtime.IToken RPAREN35 = null;
        FeatureParser.dcondition_return st = default(FeatureParser.dcondition_return);

        FeatureParser.dcondition_return st2 =default(FeatureParser.dcondition_return);


        object LPAREN33_tree=null;
        object BOOLS34_tree=null;
        object RPAREN35_tree=null;

        MultiCondition con=null;
        MultiCondition mcon=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:163:5: ( LPAREN st= dcondition ( BOOLS st=dcondition )* RPAREN )
            // D:\\Antlr\\TestCaculate\\Feature.g:163:7: LPAREN st= dcondition ( BOOLS st=dcondition )* RPAREN
            {
            	root_0 = (object)adaptor.Nil();

            	LPAREN33=(Antlr.Runtime.IToken)Match(input,LPAREN,FOLLOW_LPAREN_in_dpcondition618); 
            	PushFollow(FOLLOW_dcondition_in_dpcondition623);
            	st = dcondition();
            	state._fsp--;

            	adaptor.AddChild(root_0, st.Tree);
            	 con = new MultiCondition((st!=null?st.con:default(Condition)), null, String.Empty);
            				     mcon=con;
            		// D:\\Antlr\\TestCaculate\\Feature.g:166:7: ( BOOLS st=dcondition )*
            		for ( ; ; )
            		{
            		    int alt14 = 2;
            		    int LA14_0 = input.LA(1);

            		    if ( (LA14_0 == BOOLS) )
            		    {
            		        alt14 = 1;
            		    }


            		    switch (alt14) 
            			{
            				case 1 :
            				    // D:\\Antlr\\TestCaculate\\Feature.g:166:9: BOOLS st=dcondition
            				    {
            				    	BOOLS34=(Antlr.Runtime.IToken)Match(input,BOOLS,FOLLOW_BOOLS_in_dpcondition630); 
            				    		BOOLS34_tree = (object)adaptor.Create(BOOLS34);
            				    		root_0 = (object)adaptor.BecomeRoot(BOOLS34_tree, root_0);

            				    	PushFollow(FOLLOW_dcondition_in_dpcondition637);
            				    	st2 = dcondition();
            				    	state._fsp--;

            				    	adaptor.AddChild(root_0, st2.Tree);
            				    	 
            				    	        	mcon = new MultiCondition((st2!=null?st2.con:default(Condition)), null, String.Empty);
            				    	            con = new MultiCondition(con, mcon, (BOOLS34!=null?BOOLS34.Text:null));
            				    	            mcon = con;
            				    	        

            				    }
            				    break;

            				default:
            				    goto loop14;
            		    }
            		}

            		loop14:
            			;	// Stops C# compiler whinging that label 'loop14' has no statements

            		RPAREN35=(Antlr.Runtime.IToken)Match(input,RPAREN,FOLLOW_RPAREN_in_dpcondition642); 
            		mcon.IsPrimary = true;
            		 retval.con = mcon; 

            }

            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "dpcondition"

    public class dpcondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "dcondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:171:1: dcondition returns [Condition con] : ( VAR COMPARES DATETIME | DATETIME COMPARES VAR );
    public FeatureParser.dcondition_return dcondition() // throws RecognitionException [1]
    {   
        FeatureParser.dcondition_return retval = new FeatureParser.dcondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken VAR36 = null;
        Antlr.Runtime.IToken COMPARES37 = null;
        Antlr.Runtime.IToken DATETIME38 = null;
        Antlr.Runtime.IToken DATETIME39 = null;
        Antlr.Runtime.IToken COMPARES40 = null;
        Antlr.Runtime.IToken VAR41 = null;

        object VAR36_tree=null;
        object COMPARES37_tree=null;
        object DATETIME38_tree=null;
        object DATETIME39_tree=null;
        object COMPARES40_tree=null;
        object VAR41_tree=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:172:5: ( VAR COMPARES DATETIME | DATETIME COMPARES VAR )
            int alt15 = 2;
            int LA15_0 = input.LA(1);

            if ( (LA15_0 == VAR) )
            {
                alt15 = 1;
            }
            else if ( (LA15_0 == DATETIME) )
            {
                alt15 = 2;
            }
            else 
            {
                NoViableAltException nvae_d15s0 =
                    new NoViableAltException("", 15, 0, input);

                throw nvae_d15s0;
            }
            switch (alt15) 
            {
                case 1 :
                    // D:\\Antlr\\TestCaculate\\Feature.g:172:7: VAR COMPARES DATETIME
                    {
                    	root_0 = (object)adaptor.Nil();

                    	VAR36=(Antlr.Runtime.IToken)Match(input,VAR,FOLLOW_VAR_in_dcondition664); 
                    		VAR36_tree = (object)adaptor.Create(VAR36);
                    		adaptor.AddChild(root_0, VAR36_tree);

                    	COMPARES37=(Antlr.Runtime.IToken)Match(input,COMPARES,FOLLOW_COMPARES_in_dcondition666); 
                    		COMPARES37_tree = (object)adaptor.Create(COMPARES37);
                    		root_0 = (object)adaptor.BecomeRoot(COMPARES37_tree, root_0);

                    	DATETIME38=(Antlr.Runtime.IToken)Match(input,DATETIME,FOLLOW_DATETIME_in_dcondition669); 
                    		DATETIME38_tree = (object)adaptor.Create(DATETIME38);
                    		adaptor.AddChild(root_0, DATETIME38_tree);

                    	 retval.con = new DateTimeCondition((VAR36!=null?VAR36.Text:null), (COMPARES37!=null?COMPARES37.Text:null), (DATETIME38!=null?DATETIME38.Text:null), true); 

                    }
                    break;
                case 2 :
                    // D:\\Antlr\\TestCaculate\\Feature.g:173:7: DATETIME COMPARES VAR
                    {
                    	root_0 = (object)adaptor.Nil();

                    	DATETIME39=(Antlr.Runtime.IToken)Match(input,DATETIME,FOLLOW_DATETIME_in_dcondition678); 
                    		DATETIME39_tree = (object)adaptor.Create(DATETIME39);
                    		adaptor.AddChild(root_0, DATETIME39_tree);

                    	COMPARES40=(Antlr.Runtime.IToken)Match(input,COMPARES,FOLLOW_COMPARES_in_dcondition680); 
                    		COMPARES40_tree = (object)adaptor.Create(COMPARES40);
                    		root_0 = (object)adaptor.BecomeRoot(COMPARES40_tree, root_0);

                    	VAR41=(Antlr.Runtime.IToken)Match(input,VAR,FOLLOW_VAR_in_dcondition683); 
                    		VAR41_tree = (object)adaptor.Create(VAR41);
                    		adaptor.AddChild(root_0, VAR41_tree);

                    	 retval.con = new DateTimeCondition((VAR41!=null?VAR41.Text:null), (COMPARES40!=null?COMPARES40.Text:null), (DATETIME39!=null?DATETIME39.Text:null), false); 

                    }
                    break;

            }
            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "dcondition"

    public class dcondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "fmulticondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:181:1: fmulticondition returns [Condition con] : ( fcondition | fpcondition ) ( BOOLS (st2= fcondition | st2= fpcondition ) )* ;
    public FeatureParser.fmulticondition_return fmulticondition() // throws RecognitionException [1]
    {   
        FeatureParser.fmulticondition_return retval = new FeatureParser.fmulticondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken BOOLS42 = null;
        FeatureParser.fcondition_return st1 = default(FeatureParser.fcondition_return);

        FeatureParser.fpcondition_return st =default(FeatureParser.fpcondition_return);

        FeatureParser.fcondition_return st2 =default(FeatureParser.fcondition_return);

        FeatureParser.fpcondition_return st3 =default(FeatureParser.fpcondition_return);


        object BOOLS42_tree=null;

        MultiCondition con = null;
        MultiCondition mcon=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:182:5: ( ( fcondition | fpcondition ) ( BOOLS (st2= fcondition | st2= fpcondition ) )* )
            // D:\\Antlr\\TestCaculate\\Feature.g:182:7: ( fcondition | fpcondition ) ( BOOLS (st2= fcondition | st2= fpcondition ) )*
            {
            	root_0 = (object)adaptor.Nil();

            	// D:\\Antlr\\TestCaculate\\Feature.g:182:7: ( fcondition | fpcondition )
            	int alt16 = 2;
            	int LA16_0 = input.LA(1);

            	if ( (LA16_0 == NUMBER || LA16_0 == VAR) )
            	{
            	    alt16 = 1;
            	}
            	else if ( (LA16_0 == LPAREN) )
            	{
            	    alt16 = 2;
            	}
            	else 
            	{
            	    NoViableAltException nvae_d16s0 =
            	        new NoViableAltException("", 16, 0, input);

            	    throw nvae_d16s0;
            	}
            	switch (alt16) 
            	{
            	    case 1 :
            	        // D:\\Antlr\\TestCaculate\\Feature.g:182:9: fcondition
            	        {
            	        	PushFollow(FOLLOW_fcondition_in_fmulticondition714);
            	        	st1 = fcondition();
            	        	state._fsp--;

            	        	adaptor.AddChild(root_0, st1.Tree);
            	        	 con= new MultiCondition((st1!=null?st1.con:default(Condition)), null, String.Empty);
            	        				     mcon=con;
            	        		

            	        }
            	        break;
            	    case 2 :
            	        // D:\\Antlr\\TestCaculate\\Feature.g:185:9: fpcondition
            	        {
            	        	PushFollow(FOLLOW_fpcondition_in_fmulticondition722);
            	        	st = fpcondition();
            	        	state._fsp--;

            	        	adaptor.AddChild(root_0, st.Tree);
            	        	 con = new MultiCondition((st!=null?st.con:default(Condition)), null, String.Empty);
            	        				     mcon=con;
            	        		

            	        }
            	        break;

            	}

            	// D:\\Antlr\\TestCaculate\\Feature.g:188:7: ( BOOLS (st2= fcondition | st2= fpcondition ) )*
            	for ( ; ; )
            	{
            	    int alt18 = 2;
            	    int LA18_0 = input.LA(1);

            	    if ( (LA18_0 == BOOLS) )
            	    {
            	        alt18 = 1;
            	    }


            	    switch (alt18) 
            		{
            			case 1 :
            			    // D:\\Antlr\\TestCaculate\\Feature.g:188:9: BOOLS (st2= fcondition | st2= fpcondition )
            			    {
            			    	BOOLS42=(Antlr.Runtime.IToken)Match(input,BOOLS,FOLLOW_BOOLS_in_fmulticondition729); 
            			    		BOOLS42_tree = (object)adaptor.Create(BOOLS42);
            			    		root_0 = (object)adaptor.BecomeRoot(BOOLS42_tree, root_0);

            			    	// D:\\Antlr\\TestCaculate\\Feature.g:188:16: (st2= fcondition | st2= fpcondition )
            			    	int alt17 = 2;
            			    	int LA17_0 = input.LA(1);

            			    	if ( (LA17_0 == NUMBER || LA17_0 == VAR) )
            			    	{
            			    	    alt17 = 1;
            			    	}
            			    	else if ( (LA17_0 == LPAREN) )
            			    	{
            			    	    alt17 = 2;
            			    	}
            			    	else 
            			    	{
            			    	    NoViableAltException nvae_d17s0 =
            			    	        new NoViableAltException("", 17, 0, input);

            			    	    throw nvae_d17s0;
            			    	}
            			    	switch (alt17) 
            			    	{
            			    	    case 1 :
            			    	        // D:\\Antlr\\TestCaculate\\Feature.g:188:18: st2= fcondition
            			    	        {
            			    	        	PushFollow(FOLLOW_fcondition_in_fmulticondition735);
            			    	        	st2 = fcondition();
            			    	        	state._fsp--;

            			    	        	adaptor.AddChild(root_0, st2.Tree);
            			    	        	 
            			    	        	        	mcon = new MultiCondition((st2!=null?st2.con:default(Condition)), null, String.Empty);
            			    	        	            con = new MultiCondition(con, mcon, (BOOLS42!=null?BOOLS42.Text:null));
            			    	        	            mcon = con;
            			    	        	        

            			    	        }
            			    	        break;
            			    	    case 2 :
            			    	        // D:\\Antlr\\TestCaculate\\Feature.g:191:11: st2= fpcondition
            			    	        {
            			    	        	PushFollow(FOLLOW_fpcondition_in_fmulticondition742);
            			    	        	st3 = fpcondition();
            			    	        	state._fsp--;

            			    	        	adaptor.AddChild(root_0, st3.Tree);
            			    	        	 
            			    	        	        	mcon = new MultiCondition((st3!=null?st3.con:default(Condition)), null, String.Empty);
            			    	        	            con = new MultiCondition(con, mcon, (BOOLS42!=null?BOOLS42.Text:null));
            			    	        	            mcon = con;
            			    	        	        

            			    	        }
            			    	        break;

            			    	}


            			    }
            			    break;

            			default:
            			    goto loop18;
            	    }
            	}

            	loop18:
            		;	// Stops C# compiler whinging that label 'loop18' has no statements

            	 retval.con = mcon; 

            }

            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "fmulticondition"

    public class fmulticondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "fpcondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:197:1: fpcondition returns [Condition con] : LPAREN st= fcondition ( BOOLS st=fcondition )* RPAREN ;
    public FeatureParser.fpcondition_return fpcondition() // throws RecognitionException [1]
    {   
        FeatureParser.fpcondition_return retval = new FeatureParser.fpcondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken LPAREN43 = null;
        Antlr.Runtime.IToken BOOLS44 = null;
        Antlr.Runtime.IToken RPAREN45 = null;
        FeatureParser.fcondition_return st = default(FeatureParser.fcondition_return);

        FeatureParser.fcondition_return st2 =default(FeatureParser.fcondition_return);


        object LPAREN43_tree=null;
        object BOOLS44_tree=null;
        object RPAREN45_tree=null;

        MultiCondition con=null;
        MultiCondition mcon=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:198:5: ( LPAREN st= fcondition ( BOOLS st=fcondition )* RPAREN )
            // D:\\Antlr\\TestCaculate\\Feature.g:198:7: LPAREN st= fcondition ( BOOLS st=fcondition )* RPAREN
            {
            	root_0 = (object)adaptor.Nil();

            	LPAREN43=(Antlr.Runtime.IToken)Match(input,LPAREN,FOLLOW_LPAREN_in_fpcondition765); 
            	PushFollow(FOLLOW_fcondition_in_fpcondition770);
            	st = fcondition();
            	state._fsp--;

            	adaptor.AddChild(root_0, st.Tree);
            	 con = new MultiCondition((st!=null?st.con:default(Condition)), null, String.Empty);
            				     mcon=con;
            		// D:\\Antlr\\TestCaculate\\Feature.g:201:7: ( BOOLS st=fcondition )*
            		for ( ; ; )
            		{
            		    int alt19 = 2;
            		    int LA19_0 = input.LA(1);

            		    if ( (LA19_0 == BOOLS) )
            		    {
            		        alt19 = 1;
            		    }


            		    switch (alt19) 
            			{
            				case 1 :
            				    // D:\\Antlr\\TestCaculate\\Feature.g:201:9: BOOLS st=fcondition
            				    {
            				    	BOOLS44=(Antlr.Runtime.IToken)Match(input,BOOLS,FOLLOW_BOOLS_in_fpcondition777); 
            				    		BOOLS44_tree = (object)adaptor.Create(BOOLS44);
            				    		root_0 = (object)adaptor.BecomeRoot(BOOLS44_tree, root_0);

            				    	PushFollow(FOLLOW_fcondition_in_fpcondition784);
            				    	st2 = fcondition();
            				    	state._fsp--;

            				    	adaptor.AddChild(root_0, st2.Tree);
            				    	 
            				    	        	mcon = new MultiCondition((st2!=null?st2.con:default(Condition)), null, String.Empty);
            				    	            con = new MultiCondition(con, mcon, (BOOLS44!=null?BOOLS44.Text:null));
            				    	            mcon = con;
            				    	        

            				    }
            				    break;

            				default:
            				    goto loop19;
            		    }
            		}

            		loop19:
            			;	// Stops C# compiler whinging that label 'loop19' has no statements

            		RPAREN45=(Antlr.Runtime.IToken)Match(input,RPAREN,FOLLOW_RPAREN_in_fpcondition789); 
            		mcon.IsPrimary = true;
            		 retval.con = mcon; 

            }

            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "fpcondition"

    public class fpcondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "fcondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:206:1: fcondition returns [Condition con] : ( VAR COMPARES NUMBER | NUMBER COMPARES VAR );
    public FeatureParser.fcondition_return fcondition() // throws RecognitionException [1]
    {   
        FeatureParser.fcondition_return retval = new FeatureParser.fcondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken VAR46 = null;
        Antlr.Runtime.IToken COMPARES47 = null;
        Antlr.Runtime.IToken NUMBER48 = null;
        Antlr.Runtime.IToken NUMBER49 = null;
        Antlr.Runtime.IToken COMPARES50 = null;
        Antlr.Runtime.IToken VAR51 = null;

        object VAR46_tree=null;
        object COMPARES47_tree=null;
        object NUMBER48_tree=null;
        object NUMBER49_tree=null;
        object COMPARES50_tree=null;
        object VAR51_tree=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:207:5: ( VAR COMPARES NUMBER | NUMBER COMPARES VAR )
            int alt20 = 2;
            int LA20_0 = input.LA(1);

            if ( (LA20_0 == VAR) )
            {
                alt20 = 1;
            }
            else if ( (LA20_0 == NUMBER) )
            {
                alt20 = 2;
            }
            else 
            {
                NoViableAltException nvae_d20s0 =
                    new NoViableAltException("", 20, 0, input);

                throw nvae_d20s0;
            }
            switch (alt20) 
            {
                case 1 :
                    // D:\\Antlr\\TestCaculate\\Feature.g:207:7: VAR COMPARES NUMBER
                    {
                    	root_0 = (object)adaptor.Nil();

                    	VAR46=(Antlr.Runtime.IToken)Match(input,VAR,FOLLOW_VAR_in_fcondition811); 
                    		VAR46_tree = (object)adaptor.Create(VAR46);
                    		adaptor.AddChild(root_0, VAR46_tree);

                    	COMPARES47=(Antlr.Runtime.IToken)Match(input,COMPARES,FOLLOW_COMPARES_in_fcondition813); 
                    		COMPARES47_tree = (object)adaptor.Create(COMPARES47);
                    		root_0 = (object)adaptor.BecomeRoot(COMPARES47_tree, root_0);

                    	NUMBER48=(Antlr.Runtime.IToken)Match(input,NUMBER,FOLLOW_NUMBER_in_fcondition816); 
                    		NUMBER48_tree = (object)adaptor.Create(NUMBER48);
                    		adaptor.AddChild(root_0, NUMBER48_tree);

                    	 retval.con = new DoubleCondition((VAR46!=null?VAR46.Text:null), (COMPARES47!=null?COMPARES47.Text:null), (NUMBER48!=null?NUMBER48.Text:null), true); 

                    }
                    break;
                case 2 :
                    // D:\\Antlr\\TestCaculate\\Feature.g:208:7: NUMBER COMPARES VAR
                    {
                    	root_0 = (object)adaptor.Nil();

                    	NUMBER49=(Antlr.Runtime.IToken)Match(input,NUMBER,FOLLOW_NUMBER_in_fcondition825); 
                    		NUMBER49_tree = (object)adaptor.Create(NUMBER49);
                    		adaptor.AddChild(root_0, NUMBER49_tree);

                    	COMPARES50=(Antlr.Runtime.IToken)Match(input,COMPARES,FOLLOW_COMPARES_in_fcondition827); 
                    		COMPARES50_tree = (object)adaptor.Create(COMPARES50);
                    		root_0 = (object)adaptor.BecomeRoot(COMPARES50_tree, root_0);

                    	VAR51=(Antlr.Runtime.IToken)Match(input,VAR,FOLLOW_VAR_in_fcondition830); 
                    		VAR51_tree = (object)adaptor.Create(VAR51);
                    		adaptor.AddChild(root_0, VAR51_tree);

                    	 retval.con = new DoubleCondition((VAR51!=null?VAR51.Text:null), (COMPARES50!=null?COMPARES50.Text:null), (NUMBER49!=null?NUMBER49.Text:null), false); 

                    }
                    break;

            }
            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "fcondition"

    public class fcondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "bmulticondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:216:1: bmulticondition returns [Condition con] : ( bcondition | bpcondition ) ( BOOLS (st2= bcondition | st2= bpcondition ) )* ;
    public FeatureParser.bmulticondition_return bmulticondition() // throws RecognitionException [1]
    {   
        FeatureParser.bmulticondition_return retval = new FeatureParser.bmulticondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken BOOLS52 = null;
        FeatureParser.bcondition_return st1 = default(FeatureParser.bcondition_return);

        FeatureParser.bpcondition_return st =default(FeatureParser.bpcondition_return);

        FeatureParser.bcondition_return st2 =default(FeatureParser.bcondition_return);

        FeatureParser.bpcondition_return st3 =default(FeatureParser.bpcondition_return);


        object BOOLS52_tree=null;

        MultiCondition con = null;
        MultiCondition mcon=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:217:5: ( ( bcondition | bpcondition ) ( BOOLS (st2= bcondition | st2= bpcondition ) )* )
            // D:\\Antlr\\TestCaculate\\Feature.g:217:7: ( bcondition | bpcondition ) ( BOOLS (st2= bcondition | st2= bpcondition ) )*
            {
            	root_0 = (object)adaptor.Nil();

            	// D:\\Antlr\\TestCaculate\\Feature.g:217:7: ( bcondition | bpcondition )
            	int alt21 = 2;
            	int LA21_0 = input.LA(1);

            	if ( ((LA21_0 >= BOOLEAN && LA21_0 <= VAR)) )
            	{
            	    alt21 = 1;
            	}
            	else if ( (LA21_0 == LPAREN) )
            	{
            	    alt21 = 2;
            	}
            	else 
            	{
            	    NoViableAltException nvae_d21s0 =
            	        new NoViableAltException("", 21, 0, input);

            	    throw nvae_d21s0;
            	}
            	switch (alt21) 
            	{
            	    case 1 :
            	        // D:\\Antlr\\TestCaculate\\Feature.g:217:9: bcondition
            	        {
            	        	PushFollow(FOLLOW_bcondition_in_bmulticondition857);
            	        	st1 = bcondition();
            	        	state._fsp--;

            	        	adaptor.AddChild(root_0, st1.Tree);
            	        	 con = new MultiCondition((st1!=null?st1.con:default(Condition)), null, String.Empty);
            	        				     mcon=con;
            	        		

            	        }
            	        break;
            	    case 2 :
            	        // D:\\Antlr\\TestCaculate\\Feature.g:220:9: bpcondition
            	        {
            	        	PushFollow(FOLLOW_bpcondition_in_bmulticondition865);
            	        	st = bpcondition();
            	        	state._fsp--;

            	        	adaptor.AddChild(root_0, st.Tree);
            	        	 con = new MultiCondition((st!=null?st.con:default(Condition)), null, String.Empty);
            	        				     mcon=con;
            	        		

            	        }
            	        break;

            	}

            	// D:\\Antlr\\TestCaculate\\Feature.g:223:7: ( BOOLS (st2= bcondition | st2= bpcondition ) )*
            	for ( ; ; )
            	{
            	    int alt23 = 2;
            	    int LA23_0 = input.LA(1);

            	    if ( (LA23_0 == BOOLS) )
            	    {
            	        alt23 = 1;
            	    }


            	    switch (alt23) 
            		{
            			case 1 :
            			    // D:\\Antlr\\TestCaculate\\Feature.g:223:9: BOOLS (st2= bcondition | st2= bpcondition )
            			    {
            			    	BOOLS52=(Antlr.Runtime.IToken)Match(input,BOOLS,FOLLOW_BOOLS_in_bmulticondition872); 
            			    		BOOLS52_tree = (object)adaptor.Create(BOOLS52);
            			    		root_0 = (object)adaptor.BecomeRoot(BOOLS52_tree, root_0);

            			    	// D:\\Antlr\\TestCaculate\\Feature.g:223:16: (st2= bcondition | st2= bpcondition )
            			    	int alt22 = 2;
            			    	int LA22_0 = input.LA(1);

            			    	if ( ((LA22_0 >= BOOLEAN && LA22_0 <= VAR)) )
            			    	{
            			    	    alt22 = 1;
            			    	}
            			    	else if ( (LA22_0 == LPAREN) )
            			    	{
            			    	    alt22 = 2;
            			    	}
            			    	else 
            			    	{
            			    	    NoViableAltException nvae_d22s0 =
            			    	        new NoViableAltException("", 22, 0, input);

            			    	    throw nvae_d22s0;
            			    	}
            			    	switch (alt22) 
            			    	{
            			    	    case 1 :
            			    	        // D:\\Antlr\\TestCaculate\\Feature.g:223:18: st2= bcondition
            			    	        {
            			    	        	PushFollow(FOLLOW_bcondition_in_bmulticondition878);
            			    	        	st2 = bcondition();
            			    	        	state._fsp--;

            			    	        	adaptor.AddChild(root_0, st2.Tree);
            			    	        	 
            			    	        	        	mcon = new MultiCondition((st2!=null?st2.con:default(Condition)), null, String.Empty);
            			    	        	            con = new MultiCondition(con, mcon, (BOOLS52!=null?BOOLS52.Text:null));
            			    	        	            mcon = con;
            			    	        	        

            			    	        }
            			    	        break;
            			    	    case 2 :
            			    	        // D:\\Antlr\\TestCaculate\\Feature.g:226:11: st2= bpcondition
            			    	        {
            			    	        	PushFollow(FOLLOW_bpcondition_in_bmulticondition885);
            			    	        	st3 = bpcondition();
            			    	        	state._fsp--;

            			    	        	adaptor.AddChild(root_0, st3.Tree);
            			    	        	 
            			    	        	        	mcon = new MultiCondition((st3!=null?st3.con:default(Condition)), null, String.Empty);
            			    	        	            con = new MultiCondition(con, mcon, (BOOLS52!=null?BOOLS52.Text:null));
            			    	        	            mcon = con;
            			    	        	        

            			    	        }
            			    	        break;

            			    	}


            			    }
            			    break;

            			default:
            			    goto loop23;
            	    }
            	}

            	loop23:
            		;	// Stops C# compiler whinging that label 'loop23' has no statements

            	 retval.con = mcon; 

            }

            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "bmulticondition"

    public class bmulticondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "bpcondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:232:1: bpcondition returns [Condition con] : LPAREN st= bcondition ( BOOLS st=bcondition )* RPAREN ;
    public FeatureParser.bpcondition_return bpcondition() // throws RecognitionException [1]
    {   
        FeatureParser.bpcondition_return retval = new FeatureParser.bpcondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken LPAREN53 = null;
        Antlr.Runtime.IToken BOOLS54 = null;
        Antlr.Runtime.IToken RPAREN55 = null;
        FeatureParser.bcondition_return st = default(FeatureParser.bcondition_return);

        FeatureParser.bcondition_return st2 =default(FeatureParser.bcondition_return);


        object LPAREN53_tree=null;
        object BOOLS54_tree=null;
        object RPAREN55_tree=null;

        MultiCondition con=null;
        MultiCondition mcon=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:233:5: ( LPAREN st= bcondition ( BOOLS st=bcondition )* RPAREN )
            // D:\\Antlr\\TestCaculate\\Feature.g:233:7: LPAREN st= bcondition ( BOOLS st=bcondition )* RPAREN
            {
            	root_0 = (object)adaptor.Nil();

            	LPAREN53=(Antlr.Runtime.IToken)Match(input,LPAREN,FOLLOW_LPAREN_in_bpcondition908); 
            	PushFollow(FOLLOW_bcondition_in_bpcondition913);
            	st = bcondition();
            	state._fsp--;

            	adaptor.AddChild(root_0, st.Tree);
            	 con = new MultiCondition((st!=null?st.con:default(Condition)), null, String.Empty);
            				     mcon=con;
            		// D:\\Antlr\\TestCaculate\\Feature.g:236:7: ( BOOLS st=bcondition )*
            		for ( ; ; )
            		{
            		    int alt24 = 2;
            		    int LA24_0 = input.LA(1);

            		    if ( (LA24_0 == BOOLS) )
            		    {
            		        alt24 = 1;
            		    }


            		    switch (alt24) 
            			{
            				case 1 :
            				    // D:\\Antlr\\TestCaculate\\Feature.g:236:9: BOOLS st=bcondition
            				    {
            				    	BOOLS54=(Antlr.Runtime.IToken)Match(input,BOOLS,FOLLOW_BOOLS_in_bpcondition920); 
            				    		BOOLS54_tree = (object)adaptor.Create(BOOLS54);
            				    		root_0 = (object)adaptor.BecomeRoot(BOOLS54_tree, root_0);

            				    	PushFollow(FOLLOW_bcondition_in_bpcondition927);
            				    	st2 = bcondition();
            				    	state._fsp--;

            				    	adaptor.AddChild(root_0, st2.Tree);
            				    	 
            				    	        	mcon = new MultiCondition((st2!=null?st2.con:default(Condition)), null, String.Empty);
            				    	            con = new MultiCondition(con, mcon, (BOOLS54!=null?BOOLS54.Text:null));
            				    	            mcon = con;
            				    	        

            				    }
            				    break;

            				default:
            				    goto loop24;
            		    }
            		}

            		loop24:
            			;	// Stops C# compiler whinging that label 'loop24' has no statements

            		RPAREN55=(Antlr.Runtime.IToken)Match(input,RPAREN,FOLLOW_RPAREN_in_bpcondition932); 
            		mcon.IsPrimary = true;
            		 retval.con = mcon; 

            }

            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "bpcondition"

    public class bpcondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };


    // $ANTLR start "bcondition"
    // D:\\Antlr\\TestCaculate\\Feature.g:241:1: bcondition returns [Condition con] : ( VAR COMPARES BOOLEAN | BOOLEAN COMPARES VAR );
    public FeatureParser.bcondition_return bcondition() // throws RecognitionException [1]
    {   
        FeatureParser.bcondition_return retval = new FeatureParser.bcondition_return();
        retval.Start = input.LT(1);

        object root_0 = null;

        Antlr.Runtime.IToken VAR56 = null;
        Antlr.Runtime.IToken COMPARES57 = null;
        Antlr.Runtime.IToken BOOLEAN58 = null;
        Antlr.Runtime.IToken BOOLEAN59 = null;
        Antlr.Runtime.IToken COMPARES60 = null;
        Antlr.Runtime.IToken VAR61 = null;

        object VAR56_tree=null;
        object COMPARES57_tree=null;
        object BOOLEAN58_tree=null;
        object BOOLEAN59_tree=null;
        object COMPARES60_tree=null;
        object VAR61_tree=null;

        try 
    	{
            // D:\\Antlr\\TestCaculate\\Feature.g:242:5: ( VAR COMPARES BOOLEAN | BOOLEAN COMPARES VAR )
            int alt25 = 2;
            int LA25_0 = input.LA(1);

            if ( (LA25_0 == VAR) )
            {
                alt25 = 1;
            }
            else if ( (LA25_0 == BOOLEAN) )
            {
                alt25 = 2;
            }
            else 
            {
                NoViableAltException nvae_d25s0 =
                    new NoViableAltException("", 25, 0, input);

                throw nvae_d25s0;
            }
            switch (alt25) 
            {
                case 1 :
                    // D:\\Antlr\\TestCaculate\\Feature.g:242:7: VAR COMPARES BOOLEAN
                    {
                    	root_0 = (object)adaptor.Nil();

                    	VAR56=(Antlr.Runtime.IToken)Match(input,VAR,FOLLOW_VAR_in_bcondition954); 
                    		VAR56_tree = (object)adaptor.Create(VAR56);
                    		adaptor.AddChild(root_0, VAR56_tree);

                    	COMPARES57=(Antlr.Runtime.IToken)Match(input,COMPARES,FOLLOW_COMPARES_in_bcondition956); 
                    		COMPARES57_tree = (object)adaptor.Create(COMPARES57);
                    		root_0 = (object)adaptor.BecomeRoot(COMPARES57_tree, root_0);

                    	BOOLEAN58=(Antlr.Runtime.IToken)Match(input,BOOLEAN,FOLLOW_BOOLEAN_in_bcondition959); 
                    		BOOLEAN58_tree = (object)adaptor.Create(BOOLEAN58);
                    		adaptor.AddChild(root_0, BOOLEAN58_tree);

                    	 retval.con = new BooleanCondition((VAR56!=null?VAR56.Text:null), (COMPARES57!=null?COMPARES57.Text:null), (BOOLEAN58!=null?BOOLEAN58.Text:null), true); 

                    }
                    break;
                case 2 :
                    // D:\\Antlr\\TestCaculate\\Feature.g:243:7: BOOLEAN COMPARES VAR
                    {
                    	root_0 = (object)adaptor.Nil();

                    	BOOLEAN59=(Antlr.Runtime.IToken)Match(input,BOOLEAN,FOLLOW_BOOLEAN_in_bcondition968); 
                    		BOOLEAN59_tree = (object)adaptor.Create(BOOLEAN59);
                    		adaptor.AddChild(root_0, BOOLEAN59_tree);

                    	COMPARES60=(Antlr.Runtime.IToken)Match(input,COMPARES,FOLLOW_COMPARES_in_bcondition970); 
                    		COMPARES60_tree = (object)adaptor.Create(COMPARES60);
                    		root_0 = (object)adaptor.BecomeRoot(COMPARES60_tree, root_0);

                    	VAR61=(Antlr.Runtime.IToken)Match(input,VAR,FOLLOW_VAR_in_bcondition973); 
                    		VAR61_tree = (object)adaptor.Create(VAR61);
                    		adaptor.AddChild(root_0, VAR61_tree);

                    	 retval.con = new BooleanCondition((VAR61!=null?VAR61.Text:null), (COMPARES60!=null?COMPARES60.Text:null), (BOOLEAN59!=null?BOOLEAN59.Text:null), false); 

                    }
                    break;

            }
            retval.Stop = input.LT(-1);

            retval.Tree = (object)adaptor.RulePostProcessing(root_0);
    		adaptor.SetTokenBoundaries(retval.Tree, (Antlr.Runtime.IToken) retval.Start, (Antlr.Runtime.IToken) retval.Stop);
        }

        catch (RecognitionException re) 
    	{
    		throw new FormulaException(re.Message);
        }
        finally 
    	{
        }
        return retval;
    }
    // $ANTLR end "bcondition"

    public class bcondition_return : ParserRuleReturnScope<Antlr.Runtime.IToken>
    {
        public Condition con;
    	private object tree;
	    public object Tree
	    {
		    get { return tree; }
		    set { tree = (object) value; }
       }
    };
	

    private void InitializeCyclicDFAs()
    {
    }


    public static readonly BitSet FOLLOW_icondition_in_imulticondition274 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_ipcondition_in_imulticondition282 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_BOOLS_in_imulticondition289 = new BitSet(new ulong[]{0x0000000000001240UL});
    public static readonly BitSet FOLLOW_icondition_in_imulticondition295 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_ipcondition_in_imulticondition302 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_LPAREN_in_ipcondition326 = new BitSet(new ulong[]{0x0000000000001200UL});
    public static readonly BitSet FOLLOW_icondition_in_ipcondition331 = new BitSet(new ulong[]{0x0000000000000090UL});
    public static readonly BitSet FOLLOW_BOOLS_in_ipcondition338 = new BitSet(new ulong[]{0x0000000000001200UL});
    public static readonly BitSet FOLLOW_icondition_in_ipcondition345 = new BitSet(new ulong[]{0x0000000000000090UL});
    public static readonly BitSet FOLLOW_RPAREN_in_ipcondition350 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_VAR_in_icondition372 = new BitSet(new ulong[]{0x0000000000000020UL});
    public static readonly BitSet FOLLOW_COMPARES_in_icondition374 = new BitSet(new ulong[]{0x0000000000000200UL});
    public static readonly BitSet FOLLOW_NUMBER_in_icondition377 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_NUMBER_in_icondition386 = new BitSet(new ulong[]{0x0000000000000020UL});
    public static readonly BitSet FOLLOW_COMPARES_in_icondition388 = new BitSet(new ulong[]{0x0000000000001000UL});
    public static readonly BitSet FOLLOW_VAR_in_icondition391 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_scondition_in_smulticondition420 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_spcondition_in_smulticondition428 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_BOOLS_in_smulticondition435 = new BitSet(new ulong[]{0x0000000000003040UL});
    public static readonly BitSet FOLLOW_scondition_in_smulticondition441 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_spcondition_in_smulticondition448 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_LPAREN_in_spcondition471 = new BitSet(new ulong[]{0x0000000000003000UL});
    public static readonly BitSet FOLLOW_scondition_in_spcondition476 = new BitSet(new ulong[]{0x0000000000000090UL});
    public static readonly BitSet FOLLOW_BOOLS_in_spcondition483 = new BitSet(new ulong[]{0x0000000000003000UL});
    public static readonly BitSet FOLLOW_scondition_in_spcondition490 = new BitSet(new ulong[]{0x0000000000000090UL});
    public static readonly BitSet FOLLOW_RPAREN_in_spcondition495 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_VAR_in_scondition517 = new BitSet(new ulong[]{0x0000000000000020UL});
    public static readonly BitSet FOLLOW_COMPARES_in_scondition519 = new BitSet(new ulong[]{0x0000000000002000UL});
    public static readonly BitSet FOLLOW_STRING_in_scondition522 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_STRING_in_scondition531 = new BitSet(new ulong[]{0x0000000000000020UL});
    public static readonly BitSet FOLLOW_COMPARES_in_scondition533 = new BitSet(new ulong[]{0x0000000000001000UL});
    public static readonly BitSet FOLLOW_VAR_in_scondition536 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_dcondition_in_dmulticondition567 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_dpcondition_in_dmulticondition575 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_BOOLS_in_dmulticondition582 = new BitSet(new ulong[]{0x0000000000001440UL});
    public static readonly BitSet FOLLOW_dcondition_in_dmulticondition588 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_dpcondition_in_dmulticondition595 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_LPAREN_in_dpcondition618 = new BitSet(new ulong[]{0x0000000000001400UL});
    public static readonly BitSet FOLLOW_dcondition_in_dpcondition623 = new BitSet(new ulong[]{0x0000000000000090UL});
    public static readonly BitSet FOLLOW_BOOLS_in_dpcondition630 = new BitSet(new ulong[]{0x0000000000001400UL});
    public static readonly BitSet FOLLOW_dcondition_in_dpcondition637 = new BitSet(new ulong[]{0x0000000000000090UL});
    public static readonly BitSet FOLLOW_RPAREN_in_dpcondition642 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_VAR_in_dcondition664 = new BitSet(new ulong[]{0x0000000000000020UL});
    public static readonly BitSet FOLLOW_COMPARES_in_dcondition666 = new BitSet(new ulong[]{0x0000000000000400UL});
    public static readonly BitSet FOLLOW_DATETIME_in_dcondition669 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_DATETIME_in_dcondition678 = new BitSet(new ulong[]{0x0000000000000020UL});
    public static readonly BitSet FOLLOW_COMPARES_in_dcondition680 = new BitSet(new ulong[]{0x0000000000001000UL});
    public static readonly BitSet FOLLOW_VAR_in_dcondition683 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_fcondition_in_fmulticondition714 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_fpcondition_in_fmulticondition722 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_BOOLS_in_fmulticondition729 = new BitSet(new ulong[]{0x0000000000001240UL});
    public static readonly BitSet FOLLOW_fcondition_in_fmulticondition735 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_fpcondition_in_fmulticondition742 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_LPAREN_in_fpcondition765 = new BitSet(new ulong[]{0x0000000000001200UL});
    public static readonly BitSet FOLLOW_fcondition_in_fpcondition770 = new BitSet(new ulong[]{0x0000000000000090UL});
    public static readonly BitSet FOLLOW_BOOLS_in_fpcondition777 = new BitSet(new ulong[]{0x0000000000001200UL});
    public static readonly BitSet FOLLOW_fcondition_in_fpcondition784 = new BitSet(new ulong[]{0x0000000000000090UL});
    public static readonly BitSet FOLLOW_RPAREN_in_fpcondition789 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_VAR_in_fcondition811 = new BitSet(new ulong[]{0x0000000000000020UL});
    public static readonly BitSet FOLLOW_COMPARES_in_fcondition813 = new BitSet(new ulong[]{0x0000000000000200UL});
    public static readonly BitSet FOLLOW_NUMBER_in_fcondition816 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_NUMBER_in_fcondition825 = new BitSet(new ulong[]{0x0000000000000020UL});
    public static readonly BitSet FOLLOW_COMPARES_in_fcondition827 = new BitSet(new ulong[]{0x0000000000001000UL});
    public static readonly BitSet FOLLOW_VAR_in_fcondition830 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_bcondition_in_bmulticondition857 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_bpcondition_in_bmulticondition865 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_BOOLS_in_bmulticondition872 = new BitSet(new ulong[]{0x0000000000001840UL});
    public static readonly BitSet FOLLOW_bcondition_in_bmulticondition878 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_bpcondition_in_bmulticondition885 = new BitSet(new ulong[]{0x0000000000000012UL});
    public static readonly BitSet FOLLOW_LPAREN_in_bpcondition908 = new BitSet(new ulong[]{0x0000000000001800UL});
    public static readonly BitSet FOLLOW_bcondition_in_bpcondition913 = new BitSet(new ulong[]{0x0000000000000090UL});
    public static readonly BitSet FOLLOW_BOOLS_in_bpcondition920 = new BitSet(new ulong[]{0x0000000000001800UL});
    public static readonly BitSet FOLLOW_bcondition_in_bpcondition927 = new BitSet(new ulong[]{0x0000000000000090UL});
    public static readonly BitSet FOLLOW_RPAREN_in_bpcondition932 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_VAR_in_bcondition954 = new BitSet(new ulong[]{0x0000000000000020UL});
    public static readonly BitSet FOLLOW_COMPARES_in_bcondition956 = new BitSet(new ulong[]{0x0000000000000800UL});
    public static readonly BitSet FOLLOW_BOOLEAN_in_bcondition959 = new BitSet(new ulong[]{0x0000000000000002UL});
    public static readonly BitSet FOLLOW_BOOLEAN_in_bcondition968 = new BitSet(new ulong[]{0x0000000000000020UL});
    public static readonly BitSet FOLLOW_COMPARES_in_bcondition970 = new BitSet(new ulong[]{0x0000000000001000UL});
    public static readonly BitSet FOLLOW_VAR_in_bcondition973 = new BitSet(new ulong[]{0x0000000000000002UL});

}
}
