namespace jaldemex
{
    public class ShowFwSndForm : BaseForm
    {
        public ShowFwSndForm(string create_date_str)
        {
        }
    }
}
