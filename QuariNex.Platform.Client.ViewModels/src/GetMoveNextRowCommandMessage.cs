/*
 * Parameterless message adding no members to CommandMessageBase; only its type sets it apart.
 */
namespace QuariNex.Platform.Client.ViewModels
{
   public class GetMoveNextRowCommandMessage: CommandMessageBase
   {
      public GetMoveNextRowCommandMessage()
         : base()
      {
      }
   }
}
