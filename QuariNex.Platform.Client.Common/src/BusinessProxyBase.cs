/*
 * Base for client-side proxies. It carries identity, version and a dirty flag, plus an error
 * dictionary whose emptiness decides Validate, and text taken from ToString. It also provides
 * reflection-based Copy, shallow Clone and PropertyChanged raising, and the generic form adds a
 * data contract created with new T() when none is passed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// Base of the business proxies: client-side objects bound to the views.
    /// </summary>
    public class BusinessProxyBase : IBusinessProxy, INotifyPropertyChanged
    {
        /// <summary>
        /// Exposed directly through ErrorMessages; Validate is true only while it holds no entry.
        /// </summary>
        private readonly Dictionary<string, string> _errorMessages = new Dictionary<string, string>();

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual Guid IdGuid { get; set; }

        public virtual int Id { get; set; }

        public virtual int Version { get; set; }

        public virtual bool IsDirty { get; set; }

        public virtual bool Validate()
        {
            return _errorMessages.Count == 0;
        }

        public virtual string ToolTipText
        {
            get { return DisplayText; }
        }

        public virtual string DisplayText
        {
            get { return ToString(); }
        }

        public Dictionary<string, string> ErrorMessages
        {
            get { return _errorMessages; }
        }

        public virtual IBusinessProxy Copy(IBusinessProxy objectToCopy)
        {
            foreach (var propertyInfo in GetType().GetProperties())
            {
                // Copies each public readable and writable property of this type whose declaring
                // type objectToCopy is an instance of, so read-only members such as DisplayText
                // are skipped. Copying from a plain BusinessProxyBase moves only IdGuid, Id,
                // Version and IsDirty, and reference-typed values become shared.
                if (propertyInfo.CanWrite && propertyInfo.CanRead && propertyInfo.DeclaringType.IsInstanceOfType(objectToCopy))
                {
                    propertyInfo.SetValue(this, propertyInfo.GetValue(objectToCopy, null), null);
                }
            }
            return this;
        }

        public virtual IBusinessProxy Clone()
        {
            // Shallow: the clone shares the error dictionary and keeps the PropertyChanged
            // subscribers.
            return (IBusinessProxy)MemberwiseClone();
        }

        protected virtual void NotifyPropertyChanged(string info)
        {
            // The local copy means a handler removed between the test and the call cannot make the
            // invocation hit null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }
    }

    /// <summary>
    /// Business proxy wrapping a data contract of the service.
    /// </summary>
    /// <typeparam name="T">Data contract type.</typeparam>
    public class BusinessProxyBase<T> : BusinessProxyBase where T : class, new()
    {
        public BusinessProxyBase()
            : this(new T())
        {
        }

        public BusinessProxyBase(T baseDataContract)
        {
            DataContract = baseDataContract;
        }

        public T DataContract { get; set; }
    }
}
