/*
 * Holds one breadcrumb entry: text and URL part set at construction, plus IsLast and ColumnIndex,
 * which callers set afterwards.
 */
namespace QuariNex.Services.Navigator.Wpf.ViewModel
{
    public class BreadCrumbItemViewModel : ViewModelBase
    {
        public BreadCrumbItemViewModel(string urlPart, string text)
        {
            UrlPart = urlPart;
            Text = text;
        }

        public string Text { get; set; }       
        public string UrlPart { get; set; }
        public bool IsLast { get; set; }
        public int ColumnIndex { get; set; }
    }
}
