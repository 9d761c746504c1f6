/*
 * Checks that a presenter with its save subscription enabled gets the mediator's save message
 * after Initialize and stops getting it after OnUnload. The test subclass keeps the last
 * SaveMessageContainer passed to its handler, so each publish is judged by whether that field
 * changed.
 */
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Common;
using Xunit;

namespace QuariNex.Tests.Client
{
    public class PresenterBaseTests
    {
        private class SavingPresenter : PresenterBase
        {
            /// <summary>
            /// Holds the last save message handed to the handler; null means it has not run since
            /// the field was last reset.
            /// </summary>
            public SaveMessageContainer Saved;
            public override bool SaveMediatorDelegate(SaveMessageContainer saveMessage) { Saved = saveMessage; return true; }
        }

        [Fact]
        public void ReactsToTheSaveMessageOfTheMediatorUntilUnloaded()
        {
            var presenter = new SavingPresenter { IsSaveSubscriptionEnabled = true };
            presenter.Initialize(null);

            var message = new SaveMessageContainer();
            // A plain MessageContainer on the same channel is expected to leave Saved null; only a
            // SaveMessageContainer reaches the handler.
            ClientEnvironment.Instance.Mediator.Publish(Contants.MediatorMessages.SaveMediatorMessage, new MessageContainer());
            Assert.Null(presenter.Saved);
            ClientEnvironment.Instance.Mediator.Publish(Contants.MediatorMessages.SaveMediatorMessage, message);
            Assert.Same(message, presenter.Saved);

            presenter.OnUnload();
            // Reset so the next publish shows whether the handler still runs after OnUnload.
            presenter.Saved = null;
            ClientEnvironment.Instance.Mediator.Publish(Contants.MediatorMessages.SaveMediatorMessage, message);
            Assert.Null(presenter.Saved);
        }
    }
}
