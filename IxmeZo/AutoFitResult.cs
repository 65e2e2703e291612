/*
 * Holds one immutable auto-fit outcome: a paper, how its size matched, and the chosen size name.
 * Only this assembly can construct it, and the debugger shows the size name.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace IxmeZo
{
    [ClassInterface (ClassInterfaceType.None), ComVisible (true), Guid ("459193FC-24FA-461F-B335-C925131CA029"), DebuggerDisplay ("{PaperSizeName}")]
    public class AutoFitResult : IAutoFitResult
    {
        internal AutoFitResult (IPaper paper, PaperSizeMatchResult matchResult, string paperSizeName)
        {
            Paper = paper;
            MatchResult = matchResult;
            PaperSizeName = paperSizeName;
        }

        #region Properties

        public IPaper Paper { get; }
        public PaperSizeMatchResult MatchResult { get; }
        public string PaperSizeName { get; }
        #endregion
    }
}
