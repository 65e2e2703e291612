using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// One sheet of the drawing. Its dump holds every property declared here.
/// </summary>
[ComVisible(true)]
public interface IPaper
{
    string Name { get; }

    double[] Position { get; }

    double[] LeftBottomPoint { get; }

    double[] RightTopPoint { get; }

    IFrame Frame { get; }

    ITitle Title { get; }

    ICsl Csl { get; }

    IFjl Fjl { get; }

    IDhl Dhl { get; }

    IBom Bom { get; }
}
