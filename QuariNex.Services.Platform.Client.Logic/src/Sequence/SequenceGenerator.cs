using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using QuariNex.Platform.Core;
using QuariNex.Platform.OperationalManagement;
using QuariNex.Services.Platform.Client.Logic.Commands;
using QuariNex.Services.Platform.Client.Logic.Models;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic.Sequence
{
    /// <summary>
    /// Provides methods to access a sequence number through a shared data container.
    /// </summary>
    [Export("Client", typeof(ISequenceGenerator))]
    public class SequenceGenerator : ISequenceGenerator
    {
        /// <summary>
        /// Gets the next number from the sequence.
        /// </summary>
        /// <param name="context">The context of the number. If no context is given<br/>
        /// one sequence for all tables is generated.</param>
        /// <param name="sequenceName">The name of the sequence.</param>
        /// <param name="sequencePK">The name of the primary key.</param>
        /// <param name="prefetch">The amount of numbers that will be fetched one server roundtrip. 
        /// Which means that d * prefetch numbers are consumed while d calls to the method.</param>
        /// <param name="oStep">Out value for the prefetch step size</param>
        /// <returns>The next number of the sequence.</returns>
        long ISequenceGenerator.GetNext(string sequenceName, string context, int prefetch, out Int16? oStep, string sequencePK)
        {
            var model = new SequenceModel(sequenceName, context, sequencePK);
            model.Prefetch = prefetch;
            var command = new GetNextCommand(model);
            command.Execute();
            oStep = (short)model.SequenceData.Step;
           return model.SequenceData.NextVal;
        }

        /// <summary>
        /// Rebuild all sequences 
        /// </summary>
        /// <returns>return list of errors</returns>
        IList<int> ISequenceGenerator.RebuildAll()
        {
            var model = new SequenceModel();
            var command = new RebuildAllCommand(model);
            command.Execute();
            return model.ErrorIds;
        }

        /// <summary>
        /// Rebuild a single sequence
        /// </summary>
        /// <returns>true if the sequence was rebuilt</returns>
        bool ISequenceGenerator.RebuildSequence(string sequenceName, string context)
        {
            var model = new SequenceModel(sequenceName, context, null);
            var command = new RebuildSequenceCommand(model);
            command.Execute();
            return model.IsRebuilded;
        }
    }
}
