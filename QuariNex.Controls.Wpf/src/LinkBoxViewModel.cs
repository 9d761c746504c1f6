/*
 * View model for a link to a data file. The file extension picks an EDataSource, and ModelFactory
 * builds the matching link model and its XML serializer. Initialize sets the source from a link
 * path and restores the model from PersistData, or creates a fresh one. OnLinkOpen switches the
 * file while keeping the current link value. OnPreviewConfirmed fills in sheet and cell and marks
 * the link connected. Serialize writes the model back into PersistData.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Xml.Serialization;
using QuariNex.Controls.Wpf ;

namespace QuariNex.Controls.Wpf
{
    internal class LinkBoxViewModel : ViewModelBase
    {
        /// <summary>
        /// XML text of the link model. It is set to an empty string when the source is unknown or
        /// when serialization fails.
        /// </summary>
        private String _persistData = null;
        private bool _isNew = false;
        private EDataSource _eSource = EDataSource.eUnknown;
        private ILinkDataModel _linkModel = null;

        /// <summary>
        /// Keys are lower-case extensions that include the dot, so a lookup must normalise them the
        /// same way; .csv is treated as Excel too.
        /// </summary>
        private Dictionary<string, EDataSource> _supportedTypes = new Dictionary<string, EDataSource>();

        public LinkBoxViewModel()
        {
            _linkModel = ModelFactory.CreateModel(EDataSource.eUnknown);

            _supportedTypes.Add(".xls", EDataSource.eExcel);
            _supportedTypes.Add(".xlsx", EDataSource.eExcel);
            _supportedTypes.Add(".xlsm", EDataSource.eExcel);
            _supportedTypes.Add(".xlsb", EDataSource.eExcel);
            _supportedTypes.Add(".xlt", EDataSource.eExcel);
            _supportedTypes.Add(".xltx", EDataSource.eExcel);
            _supportedTypes.Add(".xltm", EDataSource.eExcel);
            _supportedTypes.Add(".csv", EDataSource.eExcel);
        }

        public String PersistData
        {
            get { return _persistData; }
            set { _persistData = value; }
        }

        public bool IsNew
        {
            get { return _isNew; }
            set { _isNew = value; }
        }

        #region ILinkDataModel Properties -#
        /// <summary>
        /// Reads and writes IsDirty only when LinkModel is a LinkDataModel; for any other model it
        /// reads false and ignores writes.
        /// </summary>
        public bool IsModified
        {
            get
            {
                bool bModified = false;
                LinkDataModel model = LinkModel as LinkDataModel;

                if (model != null)
                {
                    bModified = model.IsDirty;
                }

                return bModified;
            }
            set
            {
                LinkDataModel model = LinkModel as LinkDataModel;

                if (model != null)
                {
                    model.IsDirty = value;
                }
            }
        }

        public EDataSource Source
        {
            get { return _eSource; }
            set { _eSource = value; }
        }

        public ILinkDataModel LinkModel
        {
            get { return _linkModel; }
            set
            {
                if (_linkModel != value)
                {
                    _linkModel = value;
                    RaisePropertyChanged("LinkModel");
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Example: "C:\data\Book.XLSX" gives ".xlsx" and so eExcel. A file with no extension gives
        /// "" and misses the map; on a miss TryGetValue writes default(EDataSource) into eSource.
        /// </summary>
        private EDataSource GetDataSource( string file )
        {
            EDataSource eSource = EDataSource.eUnknown;

            if (!String.IsNullOrEmpty(file))
            {
                string strExtension = Path.GetExtension(file).Trim().ToLower();

                _supportedTypes.TryGetValue(strExtension, out eSource);
            }

            return eSource;
        }
        #endregion

        #region ILinkDataModel Methods -#

        /// <summary>
        /// Does nothing for a null model, an empty path or the same path. The link value is saved
        /// first because creating or resetting a model would lose it. If the source is unchanged,
        /// the existing model is reset instead of being replaced.
        /// </summary>
        public void OnLinkOpen(String fullPath)
        {
            if (LinkModel != null && !String.IsNullOrEmpty(fullPath) && LinkModel.FullFilePath != fullPath)
            {
                String strLinkValue = LinkModel.LinkValue;

                EDataSource eSource = GetDataSource(fullPath);

                if (Source != eSource)
                {
                    Source = eSource;
                    LinkModel = ModelFactory.CreateModel(Source);
                }
                else
                {
                    LinkModel.Reset();
                }

                if (LinkModel != null)
                {
                    // The link stays disconnected until OnPreviewConfirmed supplies a sheet and
                    // cell.
                    LinkModel.State = ELinkState.eDisconnected;
                    LinkModel.FullFilePath = fullPath;
                    LinkModel.LinkValue = strLinkValue;
                }
            }
        }

        /// <summary>
        /// Has an effect only when the current model is an ExcelLinkModel; for any other model the
        /// call does nothing.
        /// </summary>
        public void OnPreviewConfirmed(String sheet, String cell, String linkValue)
        {
            ExcelLinkModel excelModel = LinkModel as ExcelLinkModel;

            if (excelModel != null)
            {
                excelModel.Sheet = sheet;
                excelModel.Cell = cell;
                excelModel.LinkValue = CheckLinkValue(linkValue);
                excelModel.State = ELinkState.eConnected;
            }
        }

        /// <summary>
        /// Text that does not parse yields 0. For example, "3.14159" becomes "3.14" and "abc"
        /// becomes "0.00". Parsing and formatting both use the current culture.
        /// </summary>
        public String CheckLinkValue(String linkValue)
        {
            double dValue = 0.0;

            double.TryParse(linkValue, out dValue);

            return dValue.ToString("f2");
        }
        #endregion

        #region Serialization
        /// <summary>
        /// The serializer depends on Source, so Source must match the model's type. Any exception
        /// is swallowed and leaves PersistData empty.
        /// </summary>
        public override void Serialize()
        {
            try
            {
                if (LinkModel != null && Source != EDataSource.eUnknown)
                {
                    XmlSerializer serializer = ModelFactory.CreateSerializer(Source);

                    if (serializer != null)
                    {
                        StringWriter writer = new StringWriter();

                        serializer.Serialize(writer, LinkModel);

                        PersistData = writer.ToString();

                        writer.Close();
                    }
                }
                else
                {
                    PersistData = String.Empty;
                }

            }
            catch (Exception)
            {
                PersistData = String.Empty;
            }
        }
        
        /// <summary>
        /// Reads with the serializer for the current Source, so Source has to be set before this
        /// runs, as Initialize does. It returns null for empty data or on any failure.
        /// </summary>
        protected override Object Deserialize()
        {
            Object deserialize = null;

            try
            {
                if (!String.IsNullOrEmpty(PersistData))
                {
                    StringReader reader = new StringReader(PersistData);

                    XmlSerializer serializer = ModelFactory.CreateSerializer(Source);

                    if (serializer != null)
                    {
                        deserialize = serializer.Deserialize(reader);
                    }
                }
            }
            catch (Exception)
            {
            }

            return deserialize;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// A deserialized object is adopted only if it is an ExcelLinkModel; any other non-null
        /// result leaves LinkModel unchanged. Only a null result makes a fresh model.
        /// </summary>
        public void Initialize(String strLink, String persistData)
        {
            Source = GetDataSource(strLink);

            PersistData = persistData;

            Object deserialize = Deserialize();

            if (deserialize != null)
            {
                if (deserialize is ExcelLinkModel)
                {
                    LinkModel = (ExcelLinkModel)deserialize;
                }
            }
            else
            {
                LinkModel = ModelFactory.CreateModel(Source);
            }
        }

        /// <summary>
        /// Keeps the same model object and its LinkValue but sets Source to unknown. LinkModel must
        /// not be null here.
        /// </summary>
        public void Reset()
        {
            String strLinkValue = LinkModel.LinkValue;

            Source = EDataSource.eUnknown;

            LinkModel.Reset();

            LinkModel.LinkValue = strLinkValue; ;
        }
        #endregion
    }
}
