namespace App
{
    using System;

    /// <summary>
    /// Arguments of a command that has run.
    /// </summary>
    public class CommandEventArgs : EventArgs
    {
        public object Parameter { get; set; }
    }

    /// <summary>
    /// Arguments of a command about to run; Cancel stops it.
    /// </summary>
    public class CancelCommandEventArgs : CommandEventArgs
    {
        public bool Cancel { get; set; }
    }
}
