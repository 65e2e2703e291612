using System.Runtime.InteropServices;

namespace IxmeZo;

[ComVisible(true)]
public interface IFilePlotter
{
    string OutputFilePath { get; set; }

    string DefaultExtension { get; }

    string[] OutputFiles { get; }

    string SuffixOfFileName { get; set; }

    /// <summary>
    /// The name of each file: ${filename}, ${#…} counters and ${title field:default}.
    /// </summary>
    string FileNameFormat { get; set; }
}
