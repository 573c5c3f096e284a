/*
 * Delegates through which worker threads call back into the window.
 */
namespace jaldemex.global
{
    public delegate void GDelegate83(int code, bool value);
    public delegate void GDelegate85(string text);
    public delegate void GDelegate185(int id);
}
