/*
 * Message whose sole payload is an integer column number passed to the base Message constructor.
 */
namespace QuariNex.Platform.Client.ViewModels
{
    public class SetCurrentColumnMessage : Common.Message<int>
    {
        public SetCurrentColumnMessage(int column)
            : base(column)
        {
        }
    }
}
