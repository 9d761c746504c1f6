/*
 * Carries one sequence's SequenceData together with client-side flags such as IsRebuilded, which
 * RebuildSequenceCommand sets from the service reply.
 */
using System.Collections.Generic;
using QuariNex.Platform.Client.Logic;
using QuariNex.Services.Platform.ServiceDomain;

namespace QuariNex.Services.Platform.Client.Logic.Models {
    class SequenceModel : ModelBase {

        public SequenceModel() {
            SequenceData = new SequenceData();
        }

        /// <summary>
        /// The sequence name also serves as the table name, and the key column stays null unless
        /// given. For example, ("Orders", ctx) yields TableName "Orders" and PK_ColumnName null.
        /// </summary>
        public SequenceModel(string sequenceName, string context, string sequencePK = null) {
            SequenceData = new SequenceData { SequenceName = sequenceName, TableName = sequenceName, PK_ColumnName = sequencePK, Context = context };
        }

        public int Prefetch { get; set; }

        public bool IsRebuilded { get; set; }
        public bool IsAdded { get; set; }

        #region Data-Properties

        public SequenceData SequenceData { get; set; }

        #endregion Data-Properties


        /// <summary>
        /// Gets or sets the ErrorIds.
        /// </summary>
        public IList<int> ErrorIds { get; set; }
    }
}
