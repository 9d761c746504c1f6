using System.Collections.Concurrent;
using System.Threading;
using QuariNex.Services.Navigator.Wpf.Common;
using Xunit;

namespace QuariNex.Tests.Navigator
{
    /// <summary>
    /// The background command the navigator's item menu runs on: a run cancelled by a selection
    /// change is not reported, so its menu does not open.
    /// </summary>
    public class AsyncCommandTests
    {
        [Fact]
        public void ACancelledRunIsNotReported()
        {
            ManualResetEventSlim release = new ManualResetEventSlim();
            BlockingCollection<object> completed = new BlockingCollection<object>();
            AsyncCommand command = new AsyncCommand(p => release.Wait());
            command.RunWorkerCompleted += (s, e) => completed.Add(e.Result);

            command.Execute("A");
            command.Cancel();
            release.Set();
            Assert.True(SpinWait.SpinUntil(() => !command.IsExecuting, 10000));
            command.Execute("B");

            object result;
            Assert.True(completed.TryTake(out result, 10000), "the run after the cancelled one was not reported");
            Assert.Equal("B", result);
        }
    }
}
