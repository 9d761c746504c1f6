using GalaSoft.MvvmLight.Messaging;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common {

   /// <summary>
   /// Message hold all data which will be sent via mediator
   /// </summary>
   /// <typeparam name="T">the type to sent</typeparam>
   public class Message<T> : GenericMessage<T>, IMessage {
      /// <summary>
      /// Initializes a new instance of the <see cref="Message&lt;T&gt;"/> class.
      /// </summary>
      /// <param name="content">The message content (Payload).</param>
      public Message(T content) : base(content) {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="Message&lt;T&gt;"/> class.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="content">The message content (Payload).</param>
      public Message(object sender, T content) : base(sender, content) {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="Message&lt;T&gt;"/> class.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="target">The target.</param>
      /// <param name="content">The message content (Payload).</param>
      public Message(object sender, object target, T content) : base(sender, target, content) {
      }
   }
}
