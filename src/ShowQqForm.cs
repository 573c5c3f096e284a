namespace jaldemex
{
    public class ShowQqForm : BaseForm
    {
        public ShowQqForm(CmsForm form)
        {
        }
    }
}
