/*
 * Stand-in for UnityEngine.LayerMask: a bit per layer; layer names come from the project's
 * ProjectSettings/TagManager.asset, copied beside the build.
 */
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] layers = File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
            .SkipWhile(line => line.Trim() != "layers:").Skip(1)
            .TakeWhile(line => line.TrimStart().StartsWith("-"))
            .Select(line => line.Trim().Substring(1).Trim()).ToArray();

        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName);
    }
}
