using System;
using System.Collections.Generic;
using QuariNex.Platform.Core;
using QuariNex.Platform.OperationalManagement;
using Xunit;

namespace QuariNex.Tests.Platform
{
    public class SequenceManagerTests
    {
        /// <summary>Hands out blocks: each call advances by the prefetch asked for and returns the block's last number.</summary>
        private class BlockGenerator : ISequenceGenerator
        {
            public long Last = 100;
            public readonly List<string> Calls = new List<string>();

            public long GetNext(string sequenceName, string context, int prefetch, out short? oStep, string sequencePK)
            {
                Calls.Add(sequenceName + "|" + context + "|" + prefetch);
                oStep = 1;
                return Last += prefetch;
            }

            public IList<int> RebuildAll() { return new List<int>(); }

            public bool RebuildSequence(string sequenceName, string context) { return true; }
        }

        [Fact]
        public void PrefetchedNumbersComeFromTheCacheUntilTheBlockIsUsedUp()
        {
            var generator = new BlockGenerator();
            ISequenceManager sequences = new SequenceManager(generator);

            Assert.Equal(101, sequences.GetNext("Project", 3));
            Assert.Equal(102, sequences.GetNext("Project", 3));
            Assert.Equal(103, sequences.GetNext("Project", 3));
            Assert.Single(generator.Calls);

            Assert.Equal(104, sequences.GetNext("Project", 3));
            Assert.Equal(new[] { "Project||3", "Project||3" }, generator.Calls);
        }

        [Fact]
        public void ScopeKeysMakeTheirOwnSequenceAndMustComeInPairs()
        {
            var generator = new BlockGenerator();
            var sequences = new SequenceManager(generator);

            sequences.GetNext("Document", 1, "EG_GRUPPE_ID", "24");
            sequences.GetNext("Document", 1);

            Assert.Equal(new[] { "Document|EG_GRUPPE_ID=24|1", "Document||1" }, generator.Calls);
            Assert.Throws<ArgumentException>(() => sequences.GetNext("Document", 1, "EG_GRUPPE_ID", "24", "POS"));
            Assert.Throws<ArgumentException>(() => sequences.GetNext("Document", 0, "EG_GRUPPE_ID", "24"));
        }
    }
}
