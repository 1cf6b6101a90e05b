/*
 * Defines an internal five-state enum numbered 0 to 4 and a public handler delegate.
 */
namespace App
{
    internal enum ItemState
    {
        Idle = 0,
        Loading = 1,
        Loaded = 2,
        Failed = 3,
        Expired = 4
    }
    public delegate void ChangeHandler(object sender, CommandEventArgs args);
}
