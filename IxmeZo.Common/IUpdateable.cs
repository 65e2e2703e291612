using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// Writes an object's edited values back to the drawing.
/// </summary>
[ComVisible(false)]
public interface IUpdateable
{
    void Update();
}
