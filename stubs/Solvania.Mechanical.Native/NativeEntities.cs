// Stand-in for the host's native mechanical entity module: how the host creates and deletes its
// native annotation entities. Each lives in native memory (AllocHGlobal, zero-filled) and is kept
// in a per-kind list of live entities, which the SetAllScale functions walk.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Solvania.Mechanical
{
    public static unsafe class NativeEntities
    {
        private static readonly Dictionary<Type, HashSet<IntPtr>> Live = new Dictionary<Type, HashSet<IntPtr>>();

        public static T* New<T>() where T : unmanaged
        {
            var entity = (T*)Marshal.AllocHGlobal(sizeof(T));
            *entity = default;
            lock (Live)
            {
                if (!Live.TryGetValue(typeof(T), out var kind)) Live[typeof(T)] = kind = new HashSet<IntPtr>();
                kind.Add((IntPtr)entity);
            }
            return entity;
        }

        public static void Delete(IntPtr entity)
        {
            lock (Live)
            {
                foreach (var kind in Live.Values) kind.Remove(entity);
            }
            Marshal.FreeHGlobal(entity);
        }

        /// <summary>
        /// Sets the scale of every live entity of the given kinds. Each kind that has SetAllScale
        /// keeps its scale as its first field (a double), and a kind that extends another embeds
        /// that one first, so the scale sits at the entity's start.
        /// </summary>
        internal static void ScaleAll(double scale, params Type[] kinds)
        {
            lock (Live)
            {
                foreach (var kind in kinds)
                {
                    if (!Live.TryGetValue(kind, out var entities)) continue;
                    foreach (var entity in entities) *(double*)entity = scale;
                }
            }
        }
    }
}
