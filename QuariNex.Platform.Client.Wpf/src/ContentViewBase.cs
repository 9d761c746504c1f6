using QuariNex.Platform.Client.Common;
using QuariNex.Platform.Client.Core;
using System;
using QuariNex.Platform.Client.Wpf;

namespace QuariNex.Platform.Client.Wpf
{
    public abstract class ContentViewBase : ViewBaseMvp, IContentView
    {
        #region Private members

        private IBusinessProxy _context;
        private IBusinessProxy _currentBP;

        #endregion

        #region Abstract members

        public abstract void InitContentView();
        public abstract bool Save();
        public abstract void Cancel();
        public abstract bool IsNew { get; }

        #endregion

        #region Public properties

        /// <summary>
        /// Das Business Proxy, mit welchem die View kommuniziert.
        /// </summary>
        public IBusinessProxy Context
        {
            get { return _context; }
            set
            {
                if (_context != value)
                {
                    _context = value;
                    NotifyPropertyChanged("Context");
                }
            }
        }

        // used for inner views
        public virtual IBusinessProxy CurrentBP
        {
            get { return _currentBP; }
            protected set
            {
                if (_currentBP != value)
                {
                    _currentBP = value;
                    NotifyPropertyChanged("CurrentBP");
                }
            }
        }

        /// <summary>
        /// Diese Eigenschaft gibt an, ob die View im "IsDirty" Zustand ist. 
        /// D.h., der zugrundeliegende Businessprozess wurde verändert und kann gespeichert werden, bzw. wurden grundlegende Änderungen
        /// gemacht, welche ein Neuanlegen erfordern (IsNew)
        /// </summary>
        public virtual bool IsDirty
        {
            get { return CurrentBP != null && CurrentBP.IsDirty || IsNew; }
        }

        #endregion

        #region IContentView implementation

        public virtual void InitContentView(IFrame frame)
        {
            InitContentView();
        }

        public virtual bool Save(out string errorMsg)
        {
            errorMsg = string.Empty;
            return true;
        }

        public virtual bool CanSave()
        {
            return IsDirty;
        }

        public virtual bool CanCancel()
        {
            return IsDirty;
        }

        public virtual void InsertRow()
        {
        }

        public virtual bool CanInsertRow()
        {
            return false;
        }

        public virtual void AppendRow()
        {
        }

        public virtual bool CanAppendRow()
        {
            return false;
        }

        public virtual bool CanDeleteRows()
        {
            return false;
        }

        public virtual void DeleteRows()
        {
        }

        public virtual void DeleteRows(out string errorMsg)
        {
            errorMsg = string.Empty;
        }

        public virtual bool Validate()
        {
            return true;
        }

        #endregion

        #region Version-control

        /// <summary>
        /// Die Funktion gibt bit, ob ein übergeordnetes Element Hinzugefügt werden kann.
        /// </summary>
        /// <returns>true - übergeordnetes Element kann Hinzugefügt werden; false- ansonsten</returns>
        public virtual bool CanAddParentElement()
        {
            return false;
        }
        /// <summary>
        /// Die Funktion gibt bit, ob ein untergeordnetes Element Hinzugefügt werden kann.
        /// </summary>
        /// <returns>true - untergeordnetes Element kann Hinzugefügt werden; false- ansonsten</returns>
        public virtual bool CanAddChildElement()
        {
            return false;
        }
        /// <summary>
        /// Die Funktion erweitert ein Schnittstelle um Elemente über eine Dependenzbeziehungen von aussen.
        /// </summary>
        public virtual void AddParentElement()
        {
        }

        /// <summary>
        /// Die Funktion erweitert ein Schnittstelle um Elemente über eine Dependenzbeziehungen von aussen.
        /// </summary>
        public virtual void AddChildElement()
        {
        }

        #endregion // Version-control

        #region IsSaveNeeded

        /// <summary>
        /// Kennzeichnet, ob ein Objekt gespeichert werden muss
        /// </summary>
        public virtual bool IsSaveNeeded { get; set; }

        #endregion
    }
}
