namespace App
{
    /// <summary>
    /// Window message numbers, as NativeShell.WindowMessageHandler receives them.
    /// </summary>
    internal enum CodeKind : uint
    {
    }
}
