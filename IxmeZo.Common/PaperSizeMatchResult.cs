using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// How well the paper chosen for a sheet fits its frame.
/// </summary>
[ComVisible(true)]
public enum PaperSizeMatchResult
{
    Unknown = 0,
    ExactMatch = 1,
    /// <summary>
    /// No paper matches the frame exactly.
    /// </summary>
    NoExactMatch = 2,
    /// <summary>
    /// The nearest larger paper.
    /// </summary>
    MayberMatch = 3,
}
