/*
 * Declares a contract that checks a list of strings, plus a state-change event signature.
 */
namespace App
{
    public interface IListValidator
    {
        bool Validate(System.Collections.Generic.IList<string> items);
    }
    public delegate void StateChangedHandler(object sender, System.EventArgs e);
}
