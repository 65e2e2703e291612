/*
 * Reports, for one sheet, the paper fitted to it and how well it matches.
 */
using System.Runtime.InteropServices;

namespace IxmeZo;

[ComVisible(true)]
public interface IAutoFitResult
{
    IPaper Paper { get; }

    PaperSizeMatchResult MatchResult { get; }

    string PaperSizeName { get; }
}
