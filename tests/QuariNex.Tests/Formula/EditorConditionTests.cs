/*
 * Tests FormulaHelper.GetCondition, which reads a comparison formula for a given value type and
 * returns a condition. GetValue tests one value given as text, and ToString gives the formula back
 * in a normalized form. The tests cover int, string with wildcards, DateTime, double and bool, and
 * errors raised as FormulaException.
 */
using System;
using System.Linq;
using QuariNex.Controls.WpfEditors;
using Xunit;

namespace QuariNex.Tests.Formula
{
    // QuariNex.Controls.WpfEditors FormulaHelper.GetCondition: the formula of CALBETOFormulaEditor, parsed by FeatureParser into conditions.
    public class EditorConditionTests
    {
        [Fact]
        public void GetConditionTurnsAFormulaIntoConditionsThatEvaluateValues()
        {
            var condition = FormulaHelper.GetCondition("x > 3 && (x < 10 || x == 20)", typeof(int));
            // 2 fails x>3; 5 passes; 11 fails both x<10 and x==20; 20 passes through x==20.
            Assert.Equal(new[] { false, true, false, true }, new[] { "2", "5", "11", "20" }.Select(condition.GetValue));
            // The normalized text drops the spaces around comparison operators but keeps them
            // around && and ||.
            Assert.Equal("x>3 && (x<10 || x==20)", condition.ToString());
        }

        [Fact]
        public void EachValueTypeHasItsConditions()
        {
            // "*" matches any run of characters and "?" one character; "OR" in capitals and the
            // value on either side of == are accepted, so "xb" matches neither pattern.
            var text = FormulaHelper.GetCondition("name == 'A*' OR \"b?\" == name", typeof(string));
            Assert.True(text.GetValue("Abc"));
            Assert.True(text.GetValue("bx"));
            Assert.False(text.GetValue("xb"));
            // The "." is matched as a literal, so "axbc" fails.
            var dotted = FormulaHelper.GetCondition("name == 'a.b*'", typeof(string));
            Assert.True(dotted.GetValue("a.bc"));
            Assert.False(dotted.GetValue("axbc"));

            // A lower-case "and" is accepted; the upper bound is strict, so the bound's own date
            // fails.
            var date = FormulaHelper.GetCondition("d >= 2016-10-08 and 2016-12-01 > d", typeof(DateTime));
            Assert.True(date.GetValue("2016-11-01"));
            Assert.False(date.GetValue("2016-12-01"));

            // 2.5 passes through <=; 3 fails both parts.
            var real = FormulaHelper.GetCondition("c <= 2.5 || c > 10", typeof(double));
            Assert.True(real.GetValue("2.5"));
            Assert.False(real.GetValue("3"));

            var flag = FormulaHelper.GetCondition("flag != true", typeof(bool));
            Assert.True(flag.GetValue("False"));
            Assert.False(flag.GetValue("True"));
        }

        [Fact]
        public void ABrokenFormulaThrowsFormulaException()
        {
            // A trailing operator, a text value compared with an int and a missing type each raise
            // FormulaException; an empty formula gives null instead.
            Assert.Throws<FormulaException>(() => FormulaHelper.GetCondition("x > 3 &&", typeof(int)));
            Assert.Throws<FormulaException>(() => FormulaHelper.GetCondition("x > 'a'", typeof(int)));
            Assert.Throws<FormulaException>(() => FormulaHelper.GetCondition("x > 1", null));
            Assert.Null(FormulaHelper.GetCondition("", typeof(int)));
        }
    }
}
