using System;
namespace App
{
    public struct BuildInfo
    {
        public bool IsActive;
        public Version Build;
        public string Title;
        public string Description;
    }
}
