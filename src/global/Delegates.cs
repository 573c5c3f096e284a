/*
 * Delegates through which worker threads call back into the window.
 */
namespace jaldemex.global
{
    public delegate void ButtonEnabledDelegate(int button, bool enabled);
    public delegate void RemoveByNameDelegate(string name);
    public delegate void RemoveByIdDelegate(int id);
}
