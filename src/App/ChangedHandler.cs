/*
 * Declares a handler signature that receives the sender and cancel-command event arguments.
 */
namespace App
{
    public delegate void ChangedHandler(object sender, CancelCommandEventArgs args);
}
