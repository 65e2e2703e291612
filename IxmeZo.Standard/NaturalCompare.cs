/*
 * Compares strings through the Windows StrCmpLogicalW function, which compares digit runs by
 * numeric value, so "item2" sorts before "item10".
 */
namespace IxmeZo.Standard
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    internal class NaturalCompare : IComparer<string>
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode)]
        private static extern int StrCmpLogicalW(string x, string y);

        public int Compare(string x, string y)
        {
            return StrCmpLogicalW(x, y);
        }
    }
}
