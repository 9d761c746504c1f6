/*
 * Gives domain code a mediator and a call to publish domain mediator messages.
 */
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Core
{
  public interface IDomainFrame
  {
    IMediator Mediator { get; }

    void PublishDomainMediatorMessage(string saveMsg, System.Enum msgItemEnum, object mediatorObject);
  }
}
