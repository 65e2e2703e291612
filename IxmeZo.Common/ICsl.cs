using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// The parameter block of a sheet: field name to value.
/// </summary>
[ComVisible(true)]
public interface ICsl
{
    string this[string key] { get; set; }

    int ItemCount { get; }

    string[] Names { get; }
}
