namespace App
{
    /// <summary>
    /// Pairs a failure flag with a setup file path.
    /// </summary>
    public struct StatusInfo
    {
        public bool Failed;
        public string SetupPath;
    }
}
