using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// The events a COM client receives from a database.
/// </summary>
[ComVisible(true)]
[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
public interface IPlmEvent
{
    [DispId(1)]
    void Loaded(object sender, EventArgs e);

    [DispId(2)]
    void Updated(object sender, EventArgs e);
}
