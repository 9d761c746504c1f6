// Stand-in for FastReport's Report (the library is not served): a report whose Design opens a plain designer window.
using System.Windows.Forms;

namespace FastReport
{
    public class Report
    {
        public string FileName { get; set; }

        public Designer Designer { get; private set; }

        // Opens the designer window; modal waits until it closes.
        public bool Design(bool modal)
        {
            Designer = new Designer(this);
            if (modal)
            {
                return Designer.ParentForm.ShowDialog() == DialogResult.OK;
            }
            Designer.ParentForm.Show();
            return true;
        }
    }

    // Stand-in for FastReport's designer: its window shows the report's file name.
    public class Designer
    {
        public Designer(Report report)
        {
            ParentForm = new Form { Text = report.FileName };
        }

        public Form ParentForm { get; private set; }
    }
}
