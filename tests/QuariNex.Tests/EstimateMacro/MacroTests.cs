/*
 * Tests the macro engine. MacroFactory.ParseMacro turns a macro text into a ParseResult that holds
 * a success flag, a message, the declared INPUT parameters and an executable Macro. Detail,
 * EstObject and Pool implement the host interfaces with plain lists and a dictionary, so results
 * can be read straight off them. Execute takes the estimate object, the pool used for lookups by
 * ID and any input values. Further tests cover subtraction and scaling of adapters and
 * collections, and how compile, option and lookup errors surface.
 */
using System.Collections.Generic;
using System.Linq;
using EstimateMacro;
using Xunit;

namespace QuariNex.Tests.EstimateMacro
{
    // The estimating host hands in its estimate object and pool: these are the host's side.
    class Detail : IEstDetail
    {
        public bool IsLabor { get; set; }
        public bool IsMaterial { get; set; }
        public bool IsPlant { get; set; }
        public string Type { get; set; }
        public double Quantity { get; set; }
        public double UnitRate { get; set; }
        public string ID { get; set; }
        public string Name { get; set; }
    }

    class EstObject : IEstObject
    {
        public List<IEstDetail> Details { get; } = new List<IEstDetail>();
        public string ID { get; set; }
        public double Quantity { get; set; }
        public double UnitRate { get; set; }
        public string Name { get; set; }
        public void AddDetail(IEstDetail detail) { Details.Add(detail); }
        public void RemoveDetail(IEstDetail detail) { Details.Remove(detail); }
        public void AddDetail(int index, IEstDetail detail) { Details.Insert(index, detail); }
        /// <summary>
        /// Replaces in place, keeping the detail's position; IndexOf gives -1 for an unknown
        /// detail, so the indexer throws.
        /// </summary>
        public void ReplaceDetail(IEstDetail oldDetail, IEstDetail newDetail) { Details[Details.IndexOf(oldDetail)] = newDetail; }
    }

    class Pool : IEstPool
    {
        public Dictionary<string, IEstObject> Objects = new Dictionary<string, IEstObject>();
        /// <summary>
        /// An unknown ID gives null instead of throwing.
        /// </summary>
        public IEstObject GetEstObjectByID(string id) { IEstObject o; return Objects.TryGetValue(id, out o) ? o : null; }
        /// <summary>
        /// Searches the details of all objects in the pool and returns the first with that ID, or
        /// null.
        /// </summary>
        public IEstDetail GetEstDetailByID(string id) { return Objects.Values.SelectMany(o => o.Details).FirstOrDefault(d => d.ID == id); }
    }

    public class MacroTests
    {
        /// <summary>
        /// One object of quantity 10, with a labor, a material and a plant detail of quantities 2,
        /// 3 and 4.
        /// </summary>
        static EstObject Estimate()
        {
            var qn = new EstObject { ID = "QN1", Quantity = 10 };
            qn.AddDetail(new Detail { ID = "L1", IsLabor = true, Quantity = 2 });
            qn.AddDetail(new Detail { ID = "M1", IsMaterial = true, Quantity = 3 });
            qn.AddDetail(new Detail { ID = "P1", IsPlant = true, Quantity = 4 });
            return qn;
        }

        [Fact]
        public void ParsedMacroWithInputChangesDetailQuantities()
        {
            // INPUT declares one double parameter with default 1.5 and prefix "x "; the statements
            // then set the labor, material, plant and object quantities.
            ParseResult result = new MacroFactory().ParseMacro("INPUT(Double,1.5,\"x \",\" h\"); L(_q*2); M(_q+1); P(_q*(double)_in[0]); Q(_Q/2)");

            Assert.True(result.IsSuccess, result.Message);
            var param = Assert.Single(result.Param);
            Assert.Equal(typeof(double), param.ParamType);
            Assert.Equal(1.5, param.Default);
            Assert.Equal("x ", param.Prefix);

            var qn = Estimate();
            result.Macro.Execute(qn, new Pool(), 3.0);
            // Traced: labor 2*2=4, material 3+1=4, plant 4*3.0=12, using the 3.0 passed to Execute
            // and not the default 1.5.
            Assert.Equal(new[] { 4.0, 4.0, 12.0 }, qn.Details.Select(d => d.Quantity));
            // Q(_Q/2) takes the object's own quantity, so 10/2 gives 5.
            Assert.Equal(5, qn.Quantity);
        }

        [Fact]
        public void ConditionsDeleteAndMergeFromThePool()
        {
            var pool = new Pool();
            var other = new EstObject { ID = "QN2" };
            other.AddDetail(new Detail { ID = "M1", IsMaterial = true, Quantity = 5 });
            other.AddDetail(new Detail { ID = "X1", Quantity = 7 });
            pool.Objects["QN2"] = other;

            // DEL drops the detail whose ID is P1; MERG pulls in the object QN2 from the pool.
            var result = new MacroFactory().ParseMacro("DEL(_id == \"P1\"); MERG(GetQN(\"QN2\"))");
            Assert.True(result.IsSuccess, result.Message);
            var qn = Estimate();
            result.Macro.Execute(qn, pool);

            // Merging adds M1's 5 to the existing 3, giving 8, and appends X1, which had no match;
            // L1 is kept and P1 is gone.
            Assert.Equal(new[] { "L1:2", "M1:8", "X1:7" }, qn.Details.Select(d => d.ID + ":" + d.Quantity));
        }

        [Fact]
        public void MacroWithOnlyAWarningCompiles()
        {
            // The unused variable only raises a warning, and a warning is expected not to fail the
            // parse.
            var result = new MacroFactory().ParseMacro("int unused; L(_q*2)");
            Assert.True(result.IsSuccess, result.Message);
            Assert.NotNull(result.Macro);
        }

        static EstObject Other()
        {
            var other = new EstObject { ID = "QN2" };
            other.AddDetail(new Detail { ID = "L1", IsLabor = true, Quantity = 1 });
            other.AddDetail(new Detail { ID = "X1", Quantity = 5 });
            return other;
        }

        [Fact]
        public void SubtractingLeavesTheSubtractedObjectAsItWas()
        {
            var other = Other();
            // Details are matched by ID: L1 2-1=1, M1 and P1 stay as they are, and X1, present
            // only on the right, appears as -5.
            var qn = new EstimateObjectAdapter(Estimate()) - new EstimateObjectAdapter(other);
            Assert.Equal(new[] { "L1:1", "M1:3", "P1:4", "X1:-5" }, qn.Details.Select(d => d.ID + ":" + d.Quantity));
            // The right operand's own detail keeps quantity 1.
            Assert.Equal(1, other.Details[0].Quantity);

            // A fresh Other() so the collection case starts from unchanged details.
            other = Other();
            var qns = new EstimateObjetCollection(new IEstObject[] { Estimate() }) - new EstimateObjectAdapter(other);
            Assert.Equal(new[] { "L1:1", "M1:3", "P1:4", "X1:-5" }, qns.EstObjects[0].Details.Select(d => d.ID + ":" + d.Quantity));
            Assert.Equal(1, other.Details[0].Quantity);
            // Multiplying the collection by 0 is expected to zero every detail quantity.
            Assert.All((qns * 0).EstObjects[0].Details, d => Assert.Equal(0, d.Quantity));
        }

        [Fact]
        public void ErrorsAreReported()
        {
            // An operator with no right operand fails to compile and leaves a non-empty message.
            var compile = new MacroFactory().ParseMacro("L(_q*)");
            Assert.False(compile.IsSuccess);
            Assert.False(string.IsNullOrEmpty(compile.Message));

            // An option whose default is not among its choices is refused with the resource text.
            var option = new MacroFactory().ParseMacro("INPUT(option,\"c\",\"\",\"\",\"a;b\")");
            Assert.False(option.IsSuccess);
            // The expected message is the fixed text, a space and the INPUT statement exactly as
            // given.
            Assert.Equal("表达式解析失败. INPUT(option,\"c\",\"\",\"\",\"a;b\")", option.Message);

            // An unknown ID in GetQN still compiles; the failure comes only at Execute, with the
            // ID in the exception message.
            var missing = new MacroFactory().ParseMacro("MERG(GetQN(\"nope\"))");
            Assert.True(missing.IsSuccess, missing.Message);
            var ex = Assert.ThrowsAny<System.Exception>(() => missing.Macro.Execute(Estimate(), new Pool()));
            Assert.Contains("nope", ex.Message);
        }
    }
}
