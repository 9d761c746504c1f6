/*
 * Builds a ribbon page that carries a RibbonXMLTab describing it. The constructor creates that
 * item, Init binds it to the tab, and Key maps straight onto the control's Name. Cloning makes a
 * new tab and hands over the XMLItem and Key by hand before copying properties and groups from the
 * source.
 */
using System;
using DevExpress.Xpf.Ribbon;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// Repräsentiert ein Tab im Ribbon. Ist von DevExpress.Xpf.Ribbon.RibbonPage abgeleitet.
    /// </summary>
    /// <remarks>
    /// Wicuhtig!
    /// Wird ein Tab kopiert (Funktion Clone()), muss in dieser Methode jede Instanz-Var. gesetzt werden, da die kopierte Tab
    /// ansonsten falsche Werte enthält (z.B. falsche Namespaces für Actions).
    /// </remarks>
    public class RibbonTab : RibbonPage, IRibbonTab, ICloneable
    {
        /// <summary>
        /// Gets or sets xml item
        /// </summary>
        public RibbonXMLTab XMLItem { get; set; }

        /// <summary>
        /// Standardkonstruktor - ist für Laufzeitgenerierung notwendig.
        /// </summary>
        public RibbonTab()
        {
            // Created here so Init and Clone never meet a null XMLItem unless a caller assigns
            // one.
            this.XMLItem = new RibbonXMLTab();
        }

        public void Init()
        {
            // Only the tab's XMLItem is told about the tab; Init has to run after any replacement
            // of XMLItem.
            XMLItem.Init(this);
        }

        /// <summary>
        /// Key für die Klasse (der verwendet werden soll für Zugriffe auf eine Collection, 
        /// z.B.Tabs in einem R7FSM_ViewModel).
        /// </summary>
        public string Key
        {
            // Key and Name are one value, so renaming the control changes the key used for
            // collection lookups.
            get { return this.Name; }
            set { this.Name = value; }
        }

        #region ICloneable Members
        object ICloneable.Clone()
        {
            RibbonTab result = new RibbonTab();
            // The clone drops the XMLItem its own constructor made and takes the source's,
            // together with the key, before copying the rest.
            result.XMLItem = this.XMLItem;
            result.Key = this.Key;

            result.AssignPropertiesFromSource(this);
            result.AssignGroupsFromSource(this);
            return result;
        }

        #endregion
    }

}
