using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// The title block of a sheet: field name to value.
/// </summary>
[ComVisible(true)]
public interface ITitle
{
    string this[string key] { get; set; }

    int ItemCount { get; }

    string[] Names { get; }
}
