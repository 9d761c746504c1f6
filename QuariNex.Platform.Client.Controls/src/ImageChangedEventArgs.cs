/*
 * Routed event data for a batch of image changes: images to add, string keys of images to remove,
 * and images to update keyed by their ImageSource. All three collections start empty and callers
 * fill them through the getters. IsEmpty is true only when all three are empty.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuariNex.Platform.Client.Controls
{
    public class ImageChangedEventArgs : RoutedEventArgs
    {
        private List<Image> _addImages = new List<Image>(); 

        private List<String> _removeImages = new List<string>(); 

        private Dictionary<ImageSource, Image> _updateImages = new Dictionary<ImageSource, Image>();

        public ImageChangedEventArgs()
            : base()
        {
        }

        public List<Image> AddItems
        {
            get { return _addImages; }
        }

        public List<string> RemoveItems
        {
            get { return _removeImages; }
        }

        public Dictionary<ImageSource, Image> UpdateItems
        {
            get { return _updateImages; }
        }

        public bool IsEmpty
        {
            get { return _addImages.Count == 0 && _removeImages.Count == 0 && _updateImages.Count == 0; }
        }
    }
}
