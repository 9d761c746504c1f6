/*
 * Checks the client command processor through its public calls: executing an undoable command onto
 * an UndoCommandStack, undoing and redoing it, when a command counts as undoable, and where an
 * exception thrown by a command goes. The nested commands record their effect in a counter, so
 * each step can be checked by value.
 */
using System;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using Xunit;

namespace QuariNex.Tests.Client
{
    public class CommandProcessorTests
    {
        /// <summary>
        /// Execute adds 5 and Undo takes 5 away, so Total shows whether the command is in effect: 5
        /// after execute or redo, 0 after undo.
        /// </summary>
        private class AddCommand : CommandBase, IUndoableCommand
        {
            public int Total;
            public string Description { get; set; }
            public override bool Execute() { Total += 5; return true; }
            public bool Undo() { Total -= 5; return true; }
            public bool CanUndo() { return true; }
            public bool CanRedo() { return true; }
        }

        private class EnvironmentCommand : AddCommand
        {
            public bool Fails;
            /// <summary>
            /// Succeeds only when the processor has set Environment before running it and Fails is
            /// false; otherwise base.Execute is skipped and Total stays 0.
            /// </summary>
            public override bool Execute() { return Environment != null && !Fails && base.Execute(); }
        }

        private class FailingCommand : CommandBase
        {
            public override bool Execute() { throw new InvalidOperationException("server down"); }
        }

        private class RecordingViewer : ICommandExceptionViewer
        {
            public string Error;
            public void ShowError(string error) { Error = error; }
        }

        [Fact]
        public void ExecutesUndoesAndRedoesAnUndoableCommand()
        {
            ICommandProcessor processor = ClientEnvironment.Instance.CommandProcessor;
            var stack = new UndoCommandStack();
            var command = new AddCommand();

            Assert.True(processor.Execute(command, stack));
            Assert.Equal(5, command.Total);
            Assert.True(processor.CanUndo(stack));
            Assert.False(processor.CanRedo(stack));

            Assert.True(processor.Undo(stack));
            Assert.Equal(0, command.Total);
            Assert.False(processor.CanUndo(stack));
            Assert.True(processor.CanRedo(stack));

            Assert.True(processor.Redo(stack));
            Assert.Equal(5, command.Total);
            // The single command has already been redone, so the stack has nothing left to redo
            // and Redo reports false.
            Assert.False(processor.Redo(stack));

            // a new command drops what could be redone
            processor.Undo(stack);
            processor.Execute(new AddCommand(), stack);
            Assert.False(processor.CanRedo(stack));
        }

        [Fact]
        public void AnUndoableCommandGetsTheEnvironment_AndOnlyOneThatSucceededCanBeUndone()
        {
            var processor = new CommandProcessor(ClientEnvironment.Instance);
            var stack = new UndoCommandStack();

            // A run that returns false must not be pushed, so CanUndo stays false; the second run
            // has the environment and succeeds, and only then can it be undone.
            Assert.False(processor.Execute(new EnvironmentCommand { Fails = true }, stack));
            Assert.False(processor.CanUndo(stack));
            Assert.True(processor.Execute(new EnvironmentCommand(), stack));
            Assert.True(processor.CanUndo(stack));
        }

        [Fact]
        public void AFailingCommandGoesToTheExceptionViewerElseIsThrown()
        {
            var processor = new CommandProcessor(ClientEnvironment.Instance);
            // Without a viewer the exception escapes Execute; once a viewer is set, Execute
            // returns false and the viewer gets the exception's message.
            Assert.Throws<InvalidOperationException>(() => processor.Execute(new FailingCommand()));

            var viewer = new RecordingViewer();
            processor.CommandExceptionViewer = viewer;
            Assert.False(processor.Execute(new FailingCommand()));
            Assert.Equal("server down", viewer.Error);
        }
    }
}
