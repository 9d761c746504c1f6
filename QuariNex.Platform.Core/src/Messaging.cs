/*
 * Messages between the parts of the client: a container of values keyed by enum members, and a
 * mediator that hands a published container to every delegate subscribed to the message name.
 */
using System;
using System.Collections.Generic;

namespace QuariNex.Platform.Core
{
    public interface IMessageContainer
    {
        object this[Enum name] { get; set; }
    }

    /// <summary>Handles a published message; the return value tells whether it was handled.</summary>
    public delegate bool MediatorDelegate(IMessageContainer container);

    public interface IMediator
    {
        void Publish(string message, IMessageContainer container);
        void Notify(string message);
        void Subscribe(string message, MediatorDelegate callback);
        void Unsubscribe(MediatorDelegate callback);
    }

    public class Mediator : IMediator
    {
        private readonly Dictionary<string, List<MediatorDelegate>> _subscriptions = new Dictionary<string, List<MediatorDelegate>>();
        private readonly object _padlock = new object();

        /// <summary>Calls the subscribers of the message in the order they subscribed.</summary>
        public void Publish(string message, IMessageContainer container)
        {
            MediatorDelegate[] callbacks;
            lock (_padlock)
            {
                List<MediatorDelegate> list;
                if (!_subscriptions.TryGetValue(message, out list))
                {
                    return;
                }
                callbacks = list.ToArray();
            }
            foreach (MediatorDelegate callback in callbacks)
            {
                callback(container);
            }
        }

        /// <summary>Publishes a message that carries no values.</summary>
        public void Notify(string message)
        {
            Publish(message, null);
        }

        public void Subscribe(string message, MediatorDelegate callback)
        {
            lock (_padlock)
            {
                List<MediatorDelegate> list;
                if (!_subscriptions.TryGetValue(message, out list))
                {
                    _subscriptions[message] = list = new List<MediatorDelegate>();
                }
                if (!list.Contains(callback))
                {
                    list.Add(callback);
                }
            }
        }

        /// <summary>Removes the delegate from every message it is subscribed to.</summary>
        public void Unsubscribe(MediatorDelegate callback)
        {
            lock (_padlock)
            {
                foreach (List<MediatorDelegate> list in _subscriptions.Values)
                {
                    list.Remove(callback);
                }
            }
        }
    }
}
