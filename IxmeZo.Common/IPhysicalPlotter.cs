/*
 * The plotter for a physical device; its one setting is the copy count.
 */
using System.Runtime.InteropServices;

namespace IxmeZo;

[ComVisible(true)]
public interface IPhysicalPlotter
{
    int NumberOfCopies { get; set; }
}
