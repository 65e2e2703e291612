using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// A node of the object tree: the application and the object that holds it. The dumps leave these
/// out, as they are declared here and not on the model interfaces.
/// </summary>
[ComVisible(true)]
public interface ITreeStyle
{
    IApplication Application { get; }

    object Parent { get; }
}
