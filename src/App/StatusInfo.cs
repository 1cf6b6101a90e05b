namespace App
{
    public struct StatusInfo
    {
        public bool IsReady;
        public string Label;
    }
}
