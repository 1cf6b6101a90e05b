/*
 * Holds one build's version, setup URL, description and a failure flag.
 */
using System;
namespace App
{
    public struct BuildInfo
    {
        public bool Failed;
        public Version Build;
        public string SetupUrl;
        public string Description;
    }
}
