using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// A sheet's frame settings. Its dump holds every property declared here, each a plain value.
/// </summary>
[ComVisible(true)]
public interface IFrame
{
    string TitleStyleName { get; }

    string BomStyleName { get; }

    string DhlStyleName { get; }

    string FjlStyleName { get; }

    string CslStyleName { get; }

    bool HaveDhl { get; }

    bool HaveFjl { get; }

    bool HaveBtl { get; }

    bool HaveCsl { get; }

    double Scale { get; }

    string FrameSizeName { get; }

    double Width { get; }

    double Length { get; }
}
