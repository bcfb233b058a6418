/*
 * Fixed strings the path editor uses for object names and for the .path and .emit file suffixes.
 */
using UnityEngine;
namespace PathEditor
{
    public static class Config
    {
        public static readonly string Pivot = "piv";
        public static readonly string Segment = "seg";
        public static readonly string Path = "path";
        public static readonly string PathSuffix = ".path";
        public static readonly string EmitSuffix = ".emit";
    }
}
