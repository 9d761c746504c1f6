public partial class MultiLangEditCtrlEventHelper
{
    public void Dispose()
    {
        // Only nulls m_target, so repeated calls just set null again.
        m_target = null;
    }
}
