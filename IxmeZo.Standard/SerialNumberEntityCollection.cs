/*
 * Fills the serial-number list from the native query: a buffer is created, read into text, parsed
 * as JSON, and released on every path. Each entity is then matched to a paper by its start point.
 * Database.Load creates this collection before it builds the papers and calls Load only after all
 * of them are added, so the matching sees every paper.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json;
using Solvania.Gscad.DatabaseServices;

namespace IxmeZo.Standard
{
    /// <summary>
    /// The drawing's serial-number entities, read through the native serial-number query, each with
    /// the paper whose frame holds its start point.
    /// </summary>
    [ComVisible(false)]
    internal class SerialNumberEntityCollection : IEnumerable<SerialNumberEntity>
    {
        private readonly Database _database;
        private readonly List<SerialNumberEntity> _entities = new List<SerialNumberEntity>();

        public SerialNumberEntityCollection(Database database)
        {
            _database = database;
        }

        /// <summary>
        /// The query buffer is created, read and released in that order.
        /// </summary>
        public void Load()
        {
            _entities.Clear();
            try
            {
                var size = PlatformInvoke.CreateXHQueryBuffer(_database.InternalDb.UnmanagedObject);
                // The extra character goes beyond the reported size, and the capacity is passed to
                // the native read as its limit.
                var buffer = new StringBuilder(size + 1);
                // A negative size or a failed read leaves the list empty.
                if (size < 0 || !PlatformInvoke.GetXHQueryInfo(buffer, buffer.Capacity))
                {
                    return;
                }
                // JSON "null" deserializes to null, so an empty list is added instead.
                _entities.AddRange(JsonConvert.DeserializeObject<List<SerialNumberEntity>>(buffer.ToString()) ?? new List<SerialNumberEntity>());
            }
            finally
            {
                // This runs even after the early return or a failed parse.
                PlatformInvoke.ReleaseXHQueryBuffer();
            }

            foreach (var entity in _entities)
            {
                // Bounds are inclusive, and the first matching paper wins. Corners (0,0)-(420,297)
                // match the start point (420,10). Fewer than two coordinates, or no containing
                // paper, leaves Paper null.
                entity.Paper = _database.Papers.FirstOrDefault(p => entity.StartPoint?.Length >= 2
                    && p.LeftBottomPoint[0] <= entity.StartPoint[0] && entity.StartPoint[0] <= p.RightTopPoint[0]
                    && p.LeftBottomPoint[1] <= entity.StartPoint[1] && entity.StartPoint[1] <= p.RightTopPoint[1]);
            }
        }

        public IEnumerator<SerialNumberEntity> GetEnumerator() => _entities.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// One serial-number entity as the native query gives it.
    /// </summary>
    [ComVisible(false)]
    internal class SerialNumberEntity
    {
        [JsonConverter(typeof(JsonHandelConverter))]
        public Handle Handle { get; set; }

        public string Content { get; set; }

        public double[] StartPoint { get; set; }

        /// <summary>
        /// This is set by Load after parsing, not read from the JSON.
        /// </summary>
        [JsonIgnore]
        public IPaper Paper { get; set; }
    }
}
