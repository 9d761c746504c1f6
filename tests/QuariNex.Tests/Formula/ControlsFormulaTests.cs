/*
 * Tests the controls' formula grammar, which is built from a list of operand names. ParseString
 * returns the formula's tokens with text, type, line and position, and marks broken parts as
 * SyntaxErrorToken. GetTokensByPrefixString offers operand tokens for a name that is only partly
 * typed. Calculate evaluates either a formula string with a value callback or parsed tokens with a
 * map from name to double.
 */
using System.Collections.Generic;
using System.Linq;
using QuariNex.Controls.Common;
using Xunit;

namespace QuariNex.Tests.Formula
{
    // QuariNex.Controls.Common FormulaGrammarBase: the formula engine of the controls (lexer and parser made by ANTLR 3).
    public class ControlsFormulaTests
    {
        private static FormulaGrammarBase Grammar()
        {
            return new FormulaGrammarBase(new[] { "Unit Cost", "Unit Price", "Qty" });
        }

        private static string[] Types(string formula)
        {
            // Gives each token's type name, with "!" in front when it is a SyntaxErrorToken, so
            // one array shows both the type and the error marking.
            return Grammar().ParseString(formula).Select(t => (t is SyntaxErrorToken ? "!" : "") + t.TokenType.Name).ToArray();
        }

        [Fact]
        public void ParseStringGivesTheTokensOfAFormula()
        {
            var tokens = Grammar().ParseString("[Unit Cost]*(2 + [Qty])\r-1");
            // A lone "\r" is expected as one NEWLINE token whose text is "\r\n"; spaces are kept
            // as WHITESPACE tokens.
            Assert.Equal(new[] { "[Unit Cost]", "*", "(", "2", " ", "+", " ", "[Qty]", ")", "\r\n", "-", "1" }, tokens.Select(t => t.Text));
            Assert.Equal(new[] { "OPERAND", "MULT", "LPAREN", "NUMBER", "WHITESPACE", "PLUS", "WHITESPACE", "OPERAND", "RPAREN", "NEWLINE", "MINUS", "NUMBER" },
                tokens.Select(t => t.TokenType.Name));
            Assert.DoesNotContain(tokens, t => t is SyntaxErrorToken);
            Assert.Equal(new[] { 1, 2 }, tokens.Select(t => t.Line).Distinct());
        }

        [Fact]
        public void ParseStringTakesBareLineFeedsShorterOperandsAndNoOperands()
        {
            // A bare "\n" also starts a new line.
            Assert.Equal(new[] { 1, 2 }, Grammar().ParseString("[Qty]\n-1").Select(t => t.Line).Distinct());
            // "[Cost]" must be read as the operand Cost, even though a longer name also begins
            // with Cost.
            var tokens = new FormulaGrammarBase(new[] { "Costs per unit", "Cost" }).ParseString("[Cost] * 2");
            Assert.Equal(new[] { "OPERAND", "WHITESPACE", "MULT", "WHITESPACE", "NUMBER" }, tokens.Select(t => t.TokenType.Name));
            // With no operand names the grammar still reads numbers and operators.
            Assert.Equal(new[] { "NUMBER", "PLUS", "NUMBER" }, new FormulaGrammarBase().ParseString("1+2").Select(t => t.TokenType.Name));
        }

        [Fact]
        public void ParseStringMarksWhatIsBroken()
        {
            var tokens = Grammar().ParseString("2 * abc");
            var error = Assert.Single(tokens, t => t.TokenType.Name == "SYNTAXERROR");
            Assert.Equal("abc", error.Text);
            // In "2 * abc" the "a" is at zero-based position 4.
            Assert.Equal(4, error.CharPositionLine);

            // In "1+(2" the unclosed bracket makes "(" and the "2" after it error tokens, while
            // "1+" stays valid.
            Assert.Equal(new[] { "NUMBER", "PLUS", "!LPAREN", "!NUMBER" }, Types("1+(2"));
            // An empty formula is expected to give a single error token.
            Assert.Equal(new[] { "!SYNTAXERROR" }, Types(""));
        }

        [Fact]
        public void GetTokensByPrefixStringCompletesOperandNames()
        {
            var grammar = Grammar();
            // The open "[Unit" at the end matches both names beginning with Unit.
            Assert.Equal(new[] { "[Unit Cost]", "[Unit Price]" }, grammar.GetTokensByPrefixString("2*[Unit").Select(t => t.Text));
            Assert.All(grammar.GetTokensByPrefixString("[Q"), t => Assert.Equal("OPERAND", t.TokenType.Name));

            // Not after a number, nor for a name already complete.
            Assert.Empty(grammar.GetTokensByPrefixString("2[Unit"));
            Assert.Empty(grammar.GetTokensByPrefixString("[Qty]"));
        }

        [Fact]
        public void CalculateEvaluatesAFormulaWithOperandValues()
        {
            var values = new Dictionary<string, object> { { "Unit Cost", 2.5 }, { "Qty", -4 } };
            // 2.5 * -4 + 2 = -8.
            Assert.Equal(-8, FormulaGrammarBase.Calculate("[Unit Cost] * [Qty] + 2", Grammar(), n => values[n]));
        }

        [Fact]
        public void CalculateWithAMappingTakesZeroForAMissingOperand()
        {
            var tokens = Grammar().ParseString("[Unit Cost] + [Qty] * 2");
            // Qty is missing from the map and counts as 0, so 2.5 + 0*2 = 2.5; with Qty at -4 it
            // is 2.5 + -4*2 = -5.5, so * binds tighter than +.
            Assert.Equal(2.5, FormulaGrammarBase.Calculate(tokens, new Dictionary<string, double> { { "Unit Cost", 2.5 } }));
            Assert.Equal(-5.5, FormulaGrammarBase.Calculate(tokens, new Dictionary<string, double> { { "Unit Cost", 2.5 }, { "Qty", -4 } }));
            // A null map gives null rather than a number.
            Assert.Null(FormulaGrammarBase.Calculate(tokens, (Dictionary<string, double>)null));
        }
    }
}
