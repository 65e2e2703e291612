using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// One row of a parts list: header name to cell value.
/// </summary>
[ComVisible(true)]
public interface IBomRow
{
    string this[string key] { get; set; }

    int ItemCount { get; }

    string[] Names { get; }

    string SerialNumber { get; }
}
