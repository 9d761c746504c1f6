/*
 * Message whose payload is a process step, with its index fixed at construction; the protected
 * setter keeps Index read-only from outside while letting subclasses change it.
 */
using System;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Client.Common;

namespace QuariNex.Platform.Client.ViewModels
{
    public class ProcessStepChangedMessage : Message<IProcessStep>
    {
        public ProcessStepChangedMessage(IProcessStep processStep, int index)
            : base(processStep)
        {
            this.Index = index;
        }

        public int Index
        {
            get;
            protected set;
        }
    }
}
