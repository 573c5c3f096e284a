namespace jaldemex
{
    public class ShowWeixinForm : BaseForm
    {
        public ShowWeixinForm(CmsForm form)
        {
        }
    }
}
