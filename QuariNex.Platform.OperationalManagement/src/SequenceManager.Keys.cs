namespace QuariNex.Platform.OperationalManagement
{
    using System.Text;

    public partial class SequenceManager
    {
        /// <summary>
        /// Builds the generator's context from the scope's key/value pairs, e.g. [EG_GRUPPE_ID,24]
        /// gives "EG_GRUPPE_ID=24"; no keys give null (one sequence for all scopes).
        /// </summary>
        protected static string BuildSequenceKey(params string[] keys)
        {
            if (keys == null || keys.Length == 0)
            {
                return null;
            }

            var context = new StringBuilder();
            for (int i = 0; i + 1 < keys.Length; i += 2)
            {
                if (context.Length > 0)
                {
                    context.Append(';');
                }
                context.Append(keys[i]).Append('=').Append(keys[i + 1]);
            }
            return context.ToString();
        }
    }
}
