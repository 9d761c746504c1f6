/*
 * Pairs a start and an end TextPointer, marking positions in WPF text content, set through the
 * constructor or the two properties. The class is marked serializable and implements
 * ISerializable, and ToString returns an empty string.
 */
using System;

using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace QuariNex.Platform.Client.Controls.RtfEditor
{
    [Serializable]
    public class TextPointerPaar : System.Runtime.Serialization.ISerializable
    {
        private TextPointer _start;
        private TextPointer _end;

        public TextPointerPaar()
        {
        }

        /// <summary>
        /// Adds no entries to info, so neither pointer is part of the serialized data.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
        }

        public override string ToString()
        {
            return String.Empty;
        }

        /// <summary>
        /// Neither pointer is checked: null values, or an end before the start, are stored as
        /// given.
        /// </summary>
        public TextPointerPaar(TextPointer start, TextPointer end)
        {
            Start = start;
            End = end;
        }

        public TextPointer Start
        {
            get
            {
                return _start;
            }
            set
            {
                _start = value;
            }
        }

        public TextPointer End
        {
            get
            {
                return _end;
            }
            set
            {
                _end = value;
            }
        }
    }
}
