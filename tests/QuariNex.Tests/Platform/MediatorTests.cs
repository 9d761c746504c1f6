using System.Collections.Generic;
using QuariNex.Platform.Common;
using QuariNex.Platform.Core;
using Xunit;

namespace QuariNex.Tests.Platform
{
    public class MediatorTests
    {
        [Fact]
        public void PublishReachesTheSubscribersOfThatMessageUntilTheyUnsubscribe()
        {
            IMediator mediator = new Mediator();
            var received = new List<string>();
            MediatorDelegate onSave = c => { received.Add("save"); return true; };
            MediatorDelegate onAny = c => { received.Add("any"); return true; };
            mediator.Subscribe("Save", onSave);
            mediator.Subscribe("Save", onAny);
            mediator.Subscribe("Close", onAny);

            mediator.Publish("Save", new MessageContainer());
            mediator.Publish("Nobody", new MessageContainer());
            Assert.Equal(new[] { "save", "any" }, received);

            received.Clear();
            mediator.Unsubscribe(onAny);
            mediator.Publish("Save", new MessageContainer());
            mediator.Publish("Close", new MessageContainer());
            Assert.Equal(new[] { "save" }, received);
        }
    }
}
