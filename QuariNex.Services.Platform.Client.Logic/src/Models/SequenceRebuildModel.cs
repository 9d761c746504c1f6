/*
 * Holds two values and no logic: whether a sequence rebuild has happened, false after
 * construction, and an array of object tokens, null until assigned.
 */
using QuariNex.Platform.Client.Logic;
namespace QuariNex.Services.Platform.Client.Logic.Models
{
	internal class SequenceRebuildModel : ModelBase
	{
        private bool _isRebuilded;

        private string[] _objectTokenArray;

		public SequenceRebuildModel()
		{
			_isRebuilded = false;
        }

        public bool IsRebuilded
        {
            get { return _isRebuilded; }
            set { _isRebuilded = value; }
        }

        public string[] ObjectTokenArray
        {
            get { return _objectTokenArray; }
            set { _objectTokenArray = value; }
        }
	}
}
