using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// Reads an object's values from the drawing.
/// </summary>
[ComVisible(false)]
public interface ILoadable
{
    void Load();
}
