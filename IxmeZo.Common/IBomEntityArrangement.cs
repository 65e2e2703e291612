/*
 * Column layout settings of a parts list, with a call to lay it out again.
 */
using System.Runtime.InteropServices;

namespace IxmeZo;

[ComVisible(true)]
public interface IBomEntityArrangement
{
    ArrangementType ArrangementType { get; set; }

    int FixedCount { get; set; }

    bool HasSecondaryHeader { get; set; }

    void Rearrange();
}
