/*
 * Base presenter that wires its create, update, delete and save handlers to a mediator according
 * to four enable flags. Initialize stores the frame and subscribes each enabled handler, either on
 * the frame's own mediator when IsDomainSpecific is set or on the client-wide mediator otherwise;
 * OnUnload removes the same set. Each incoming message is cast to its container type and passed to
 * a virtual method that subclasses override. Set the flags before Initialize and leave them
 * unchanged until OnUnload, because both methods decide what to add or remove from the flags'
 * current values.
 */
using QuariNex.Platform.Client.Core;
using static QuariNex.Platform.Client.Core.Contants;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Common {

   public class PresenterBase : IPresenter {
      private bool _isCreateSubscriptionEnabled;
      private bool _isUpdateSubscriptionEnabled;
      private bool _isDeleteSubscriptionEnabled;
      private bool _isSaveSubscriptionEnabled;
      private bool _isDomainSpecific;

      public IViewMvp View { get; set; }

      public IModel Model { get; set; }

      public IFrame Frame { get; set; }

      public bool IsSaveSubscriptionEnabled {
         get {
            return _isSaveSubscriptionEnabled;
         }
         set {
            _isSaveSubscriptionEnabled = value;
         }
      }

      public bool IsCreateSubscriptionEnabled {
         get {
            return _isCreateSubscriptionEnabled;
         }
         set {
            _isCreateSubscriptionEnabled = value;
         }
      }

      public bool IsDeleteSubscriptionEnabled {
         get {
            return _isDeleteSubscriptionEnabled;
         }
         set {
            _isDeleteSubscriptionEnabled = value;
         }
      }

      /// <summary>
      /// Named Updated, but it backs the update flag that Initialize and OnUnload read.
      /// </summary>
      public bool IsUpdatedSubscriptionEnabled {
         get {
            return _isUpdateSubscriptionEnabled;
         }
         set {
            _isUpdateSubscriptionEnabled = value;
         }
      }

      public bool IsDomainSpecific {
         get {
            return _isDomainSpecific;
         }
         set {
            _isDomainSpecific = value;
         }
      }

      /// <summary>
      /// Frame is assigned first because the domain subscription helpers read it; with a null frame
      /// the domain branch subscribes nothing. Example: with IsDomainSpecific and
      /// IsSaveSubscriptionEnabled true and the other flags false, the result is one subscription
      /// to the save message on frame.Mediator.
      /// </summary>
      public virtual void Initialize(IFrame frame) {
         Frame = frame;

         if (_isDomainSpecific) {
            if (_isSaveSubscriptionEnabled) {
               AddDomainSubscription(MediatorMessages.SaveMediatorMessage, InternalSaveDelegate);
            }
            if (_isDeleteSubscriptionEnabled) {
               AddDomainSubscription(MediatorMessages.DeleteMediatorMessage, InternalDeleteDelegate);
            }
            if (_isUpdateSubscriptionEnabled) {
               AddDomainSubscription(MediatorMessages.UpdateMediatorMessage, InternalUpdateDelegate);
            }
            if (_isCreateSubscriptionEnabled) {
               AddDomainSubscription(MediatorMessages.CreateMediatorMessage, InternalCreateDelegate);
            }
         } else {
            if (_isSaveSubscriptionEnabled) {
               AddSubscription(MediatorMessages.SaveMediatorMessage, InternalSaveDelegate);
            }
            if (_isDeleteSubscriptionEnabled) {
               AddSubscription(MediatorMessages.DeleteMediatorMessage, InternalDeleteDelegate);
            }
            if (_isUpdateSubscriptionEnabled) {
               AddSubscription(MediatorMessages.UpdateMediatorMessage, InternalUpdateDelegate);
            }
            if (_isCreateSubscriptionEnabled) {
               AddSubscription(MediatorMessages.CreateMediatorMessage, InternalCreateDelegate);
            }
         }
      }

      /// <summary>
      /// The default lifecycle hooks do nothing and return false; subclasses override the ones they
      /// need.
      /// </summary>
      public virtual bool OnInit() {
         return false;
      }

      public virtual bool LoadData() {
         return false;
      }

      public virtual bool OnLoad() {
         return false;
      }

      /// <summary>
      /// Unsubscribes using the current flags and the same branch choice as Initialize, so a
      /// handler subscribed on the frame's mediator is removed from that mediator rather than from
      /// the global one. With Frame null, the domain removals are skipped.
      /// </summary>
      public virtual bool OnUnload() {
         if (_isDomainSpecific) {
            if (_isSaveSubscriptionEnabled) {
               RemoveDomainSubscription(InternalSaveDelegate);
            }
            if (_isDeleteSubscriptionEnabled) {
               RemoveDomainSubscription(InternalDeleteDelegate);
            }
            if (_isUpdateSubscriptionEnabled) {
               RemoveDomainSubscription(InternalUpdateDelegate);
            }
            if (_isCreateSubscriptionEnabled) {
               RemoveDomainSubscription(InternalCreateDelegate);
            }
         } else {
            if (_isSaveSubscriptionEnabled) {
               RemoveSubscription(InternalSaveDelegate);
            }
            if (_isDeleteSubscriptionEnabled) {
               RemoveSubscription(InternalDeleteDelegate);
            }
            if (_isUpdateSubscriptionEnabled) {
               RemoveSubscription(InternalUpdateDelegate);
            }
            if (_isCreateSubscriptionEnabled) {
               RemoveSubscription(InternalCreateDelegate);
            }
         }
         return false;
      }

      /// <summary>
      /// Uses the client-wide mediator from ClientEnvironment and returns true once Subscribe
      /// returns.
      /// </summary>
      protected bool AddSubscription(string command, MediatorDelegate mediatorDelegate) {
         ClientEnvironment.Instance.Mediator.Subscribe(command, mediatorDelegate);
         return true;
      }

      protected bool RemoveSubscription(MediatorDelegate mediatorDelegate) {
         ClientEnvironment.Instance.Mediator.Unsubscribe(mediatorDelegate);
         return true;
      }

      /// <summary>
      /// Reads Frame once into a local so the null check and the call use the same reference. A
      /// null frame makes this call do nothing, and it still returns true.
      /// </summary>
      protected bool AddDomainSubscription(string command, MediatorDelegate mediatorDelegate) {
         var frame = Frame;
         frame?.Mediator.Subscribe(command, mediatorDelegate);
         return true;
      }

      /// <summary>
      /// Publishes only on the frame's mediator, so only subscribers registered there receive the
      /// message. It returns true even when no frame is set.
      /// </summary>
      protected bool PublishDomainMessage(string command, IMessageContainer msgContainer) {
         var frame = Frame;
         frame?.Mediator.Publish(command, msgContainer);
         return true;
      }

      protected bool RemoveDomainSubscription(MediatorDelegate mediatorDelegate) {
         var frame = Frame;
         frame?.Mediator.Unsubscribe(mediatorDelegate);
         return true;
      }

      /// <summary>
      /// Returns false without calling the override when the message is null or is not a
      /// SaveMessageContainer; otherwise it returns the override's result.
      /// </summary>
      private bool InternalSaveDelegate(IMessageContainer msg) {
         var saveMessage = msg as SaveMessageContainer;
         var done = true;
         if (saveMessage != null) {
            done = SaveMediatorDelegate(saveMessage);
         } else {
            done = false;
         }
         return done;
      }

      /// <summary>
      /// By default every save message is accepted by returning true; override this to act on the
      /// message.
      /// </summary>
      public virtual bool SaveMediatorDelegate(SaveMessageContainer saveMessage) {
         return true;
      }

      /// <summary>
      /// Follows the same pattern as the save handler, for UpdateMessageContainer and
      /// UpdatedMediatorDelegate.
      /// </summary>
      private bool InternalUpdateDelegate(IMessageContainer msg) {
         var updateMessage = msg as UpdateMessageContainer;
         var done = true;
         if (updateMessage != null) {
            done = UpdatedMediatorDelegate(updateMessage);
         } else {
            done = false;
         }
         return done;
      }

      protected virtual bool UpdatedMediatorDelegate(UpdateMessageContainer updateMessage) {
         return true;
      }

      /// <summary>
      /// Follows the same pattern for DeleteMessageContainer; a message of any other type yields
      /// false.
      /// </summary>
      private bool InternalDeleteDelegate(IMessageContainer msg) {
         var deleteMessage = msg as DeleteMessageContainer;
         var done = true;
         if (deleteMessage != null) {
            done = DeleteMediatorDelegate(deleteMessage);
         } else {
            done = false;
         }
         return done;
      }

      protected virtual bool DeleteMediatorDelegate(DeleteMessageContainer deleteMessage) {
         return true;
      }

      private bool InternalCreateDelegate(IMessageContainer msg) {
         var createMessage = msg as CreateMessageContainer;
         var done = true;
         if (createMessage != null) {
            done = CreateMediatorDelegate(createMessage);
         } else {
            done = false;
         }
         return done;
      }

      protected virtual bool CreateMediatorDelegate(CreateMessageContainer createMessage) {
         return true;
      }
   }
}
