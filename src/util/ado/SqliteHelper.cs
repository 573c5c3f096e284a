namespace jaldemex.util.ado
{
    public class SqliteHelper
    {
    }
}
