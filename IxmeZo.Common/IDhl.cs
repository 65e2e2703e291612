using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// The code block of a sheet: one key and its value.
/// </summary>
[ComVisible(true)]
public interface IDhl
{
    string Key { get; }

    string Value { get; set; }
}
