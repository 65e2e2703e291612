/*
 * An exception whose message quotes the rejected token and lists the accepted tokens joined by
 * commas without spaces.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IxmeZo;

[ComVisible(false)]
public class BadTokenException : Exception
{
    public BadTokenException(string token, IEnumerable<string> validToken)
    {
        var str = string.Join(",", validToken);
        Message = $"Bad token of '{token}', the valid tokens was: '{str}'";
    }

    public override string Message { get; }
}
