/*
 * Groups property grid items into categories while the base collection initializes them. The owner
 * creates each category from a property's CategoryAttribute, and new categories are added to
 * Categories in the order first met.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
namespace QuariNex.Controls.Wpf.DataBinding
{
	public class CategoryItemCollection: PropertyItemCollection
	{
		public ObservableList<CategoryItem> Categories { get { return _Categories; } }

		private readonly ObservableList<CategoryItem>
			_Categories = new ObservableList<CategoryItem>();
        /// <summary>
        /// Name lookup used only during initialization. It is emptied once the base initialization
        /// finishes.
        /// </summary>
        private Dictionary<string, CategoryItem> cache = new Dictionary<string, CategoryItem>();
        /// <summary>
        /// Category names for which the owner returned no category. These are never cleared, so
        /// they stay skipped on later initializations.
        /// </summary>
        private HashSet<string> refusedCategories=new HashSet<string>();
			
		public CategoryItemCollection(CALBETOPropertyGrid owner, object component) : base (owner, component) { }

        protected override void InitializeCollection(CALBETOPropertyGrid owner, object component) 
        {
            cache = new Dictionary<string, CategoryItem>();
            base.InitializeCollection(owner, component);
            cache.Clear();
        }

		/// <summary>
		/// Example: the first "Layout" property creates the category and adds it to Categories. A
		/// second "Layout" property reuses the cached one. If CreateCategory returns null, every
		/// property with that name is skipped.
		/// </summary>
		protected override void InitializeProperty(PropertyItem property)
        {
            base.InitializeProperty(property);
            if (refusedCategories.Contains(property.CategoryName)) return;
			CategoryItem category;

            if (cache.ContainsKey(property.CategoryName) == true)
            {
                category = cache[property.CategoryName];
            }
            else
            {
                category = Owner.CreateCategory(
                    property.GetAttribute<CategoryAttribute>()
                    );

                if (category == null) {
                    refusedCategories.Add(property.CategoryName);
                    return;
                }
                cache[category.CategoryName] =category;
                _Categories.Add(category);
            }
                        
            category.AddProperty(property);
		}
	}
}
