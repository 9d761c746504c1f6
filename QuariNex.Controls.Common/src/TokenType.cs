/*
 * Describes a token kind by a numeric key, an optional XML key, a name and an icon, and raises
 * PropertyChanged when the icon is replaced. The constructor loads a default icon once from an
 * embedded resource into a static cache and gives each instance its own copy of those bytes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;

using QuariNex.Controls.Core;

namespace QuariNex.Controls.Common
{
    public class TokenType : ITokenType, INotifyPropertyChanged
    {
        private static byte[] _defaultIcon;
        
        private string _xmlKey;
        private byte[] _icon;

        public int Key { get; set; }
        public string XmlKey
        {
            get
            {
                // A null or empty XML key falls back to the numeric key as text, so Key 7 gives
                // "7".
                return !string.IsNullOrEmpty(this._xmlKey) ? this._xmlKey : this.Key.ToString();
            }

            set
            {
                this._xmlKey = value;
            }
        }
        public string Name { get; set; }
        public Byte[] Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                NotifyPropertyChanged("Icon");
            }
        }

        public TokenType()
        {
            // If loading throws, the cache stays null, the instance keeps a null icon, and the
            // next constructed instance tries again.
            if (_defaultIcon == null)
            {
                try
                {
                    var resourceStream = this.GetType().Assembly.GetManifestResourceStream("QuariNex.Controls.Common.Resources.token.png");
                    using (var reader = new BinaryReader(resourceStream))
                    {
                        _defaultIcon = reader.ReadBytes((int)resourceStream.Length);
                    }
                }
                catch (Exception) { }
            }
            if (_defaultIcon != null)
            {
                // Copying keeps changes to one instance's icon bytes out of the shared default.
                _icon = new byte[_defaultIcon.Length];
                _defaultIcon.CopyTo(_icon, 0);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}
