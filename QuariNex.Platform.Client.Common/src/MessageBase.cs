/*
 * Makes the MVVM Light message base also an IMessage for client code.
 */
using GalaSoft.MvvmLight.Messaging;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    public class MessageBase : GalaSoft.MvvmLight.Messaging.MessageBase, IMessage
    {}
}
