/*
 * Lets the user pick one of the WeChat windows; the name goes into the WeChat group pid field.
 */
namespace jaldemex
{
    public class ShowWeixinForm : BaseForm
    {
        public ShowWeixinForm(CmsForm form)
        {
            ShowQqForm.build(this, "选择微信群", form.appBean.weixin_list, form.textBox_fenqun_weixin_name);
        }
    }
}
