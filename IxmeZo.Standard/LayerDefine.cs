/*
 * Reads layer definitions from MCADSetting/layerdef.std under the parent of the executable's
 * directory, once, and caches them for lookups by code such as THICK and FRAME.
 */
namespace IxmeZo.Standard
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;

    internal static class LayerDefine
    {
        private static IList<LayerModel> _parameters;

        /// <summary>
        /// Loads on first access; later reads return the cached list.
        /// </summary>
        public static IList<LayerModel> Parameters => _parameters = _parameters ?? Load();

        private static IList<LayerModel> Load()
        {
            var fileName = Path.Combine(Directory.GetParent(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule?.FileName)).FullName, "MCADSetting", "layerdef.std");
            var allLines = File.ReadAllLines(fileName, Encoding.Default);
            var result = new List<LayerModel>();
            foreach (var line in allLines)
            {
                // Fields are split on single spaces in the order code, name, color index,
                // linetype, lineweight; a line with fewer than five fields throws, and numbers
                // that do not parse become 0.
                var split = line.Split(' ');
                result.Add(new LayerModel()
                {
                    Code = split[0],
                    Name = split[1],
                    ColorIndex = int.TryParse(split[2], out var colorIndex) ? colorIndex : 0,
                    LineType = split[3],
                    LineWeight = double.TryParse(split[4], out var lineWeight) ? lineWeight : 0
                });
            }

            return result;
        }
    }
}
