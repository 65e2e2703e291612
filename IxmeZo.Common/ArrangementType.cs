using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// How the rows of a parts list are laid out in columns.
/// </summary>
[ComVisible(true)]
public enum ArrangementType
{
    Default = 0,
    EqualRows = 1,
    FixedRows = 2,
}
