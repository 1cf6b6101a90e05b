/*
 * Enumerates four load states, with Idle as the zero default value.
 */
namespace App
{
    internal enum LoadState
    {
        Idle = 0, Loading = 1, Loaded = 2, Failed = 3
    }
}
