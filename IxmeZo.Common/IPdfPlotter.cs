/*
 * A file plotter with two PDF settings: merging output and bookmark naming.
 */
using System.Runtime.InteropServices;

namespace IxmeZo;

[ComVisible(true)]
public interface IPdfPlotter : IFilePlotter
{
    bool IsMergePdf { get; set; }

    string BookmarkFormat { get; set; }
}
