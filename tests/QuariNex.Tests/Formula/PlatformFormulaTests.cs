/*
 * Tests the platform's FormulaGrammarBase with the operands "Unit Cost" and "Qty": evaluation
 * through a value callback, tokens, error marking, operand completion and line breaks.
 */
using System.Linq;
using QuariNex.Platform.Common;
using Xunit;

namespace QuariNex.Tests.Formula
{
    // QuariNex.Platform.Common FormulaGrammarBase: the platform's twin of the controls' formula engine, with its own lexer and parser.
    public class PlatformFormulaTests
    {
        private static FormulaGrammarBase Grammar()
        {
            return new FormulaGrammarBase(new[] { "Unit Cost", "Qty" });
        }

        [Fact]
        public void CalculateEvaluatesAFormulaWithOperandValues()
        {
            // 2.5 * (2 + -4) - 1 = -6; the "\r" inside the formula is read as a line break, not as
            // an error.
            Assert.Equal(-6, FormulaGrammarBase.Calculate("[Unit Cost] * (2 + [Qty])\r- 1", Grammar(), n => n == "Qty" ? (object)-4 : 2.5));
            // -(1 + 2) * -4 = 12, and 12 / 0 in double arithmetic gives positive infinity instead
            // of an exception.
            Assert.Equal(double.PositiveInfinity, FormulaGrammarBase.Calculate("-(1 + 2) * [Qty] / 0", Grammar(), n => -4));
        }

        [Fact]
        public void ParseStringGivesTokensAndMarksWhatIsBroken()
        {
            var grammar = Grammar();
            Assert.Equal(new[] { "OPERAND", "MINUS", "NUMBER" }, grammar.ParseString("[Qty]-1").Select(t => t.TokenType.Name));
            var error = Assert.Single(grammar.ParseString("1 + abc"), t => t.TokenType.Name == "SYNTAXERROR");
            Assert.Equal("abc", error.Text);
            Assert.Equal(new[] { "[Unit Cost]" }, grammar.GetTokensByPrefixString("2*[U").Select(t => t.Text));
            Assert.Equal(new[] { "NUMBER", "NEWLINE", "NUMBER" }, grammar.ParseString("1\n2").Select(t => t.TokenType.Name));
            // "[Unit]" is read as the operand Unit, not as the longer name that begins with it.
            Assert.Equal("[Unit]", new FormulaGrammarBase(new[] { "Units per box", "Unit" }).ParseString("[Unit] * 2").First().Text);
        }
    }
}
