/*
 * Replaces delimited tokens in a string with text from an ITokenHandler, scanning left to right
 * with ordinal searches. An open token not preceded by a backslash is paired with the next close
 * token. The text between them is split at the first separator into content and an optional
 * default, and both go to the handler. Text outside tokens is copied unchanged.
 */
using System;
using System.Text;

namespace IxmeZo
{
    internal class GenericTokenParser
    {
        private readonly string _openToken;
        private readonly string _closeToken;
        private readonly string _separatorToken;
        private readonly ITokenHandler _handler;

        public GenericTokenParser(string openToken, string closeToken, string separatorToken, ITokenHandler handler)
        {
            if (string.IsNullOrEmpty(openToken))
            {
                throw new ArgumentNullException(nameof(openToken), $"Token can not be null or empty string");
            }

            if (string.IsNullOrEmpty(closeToken))
            {
                throw new ArgumentNullException(nameof(closeToken), $"Token can not be null or empty string");
            }

            // A null separator turns off default values entirely, but an empty one is rejected
            // because it would match at every position.
            if (separatorToken != null && separatorToken == "")
            {
                throw new ArgumentNullException(nameof(separatorToken), $"Token can be null, but could not be empty string");
            }

            _openToken = openToken;
            _closeToken = closeToken;
            _separatorToken = separatorToken;
            _handler = handler;
        }

        public string Parse(string text)
        {
            StringBuilder builder = new StringBuilder();

            // A null or empty input yields an empty string without calling the handler.
            if (text?.Length > 0)
            {
                int start = 0;
                // Despite its name, `end` is the index of the next open token, not the end of a
                // segment.
                int end = text.IndexOf(_openToken, start, StringComparison.Ordinal);

                while (end > -1)
                {
                    // For an escaped token the backslash is dropped and the open token is emitted
                    // literally, so "a\${x}" becomes "a${x}". Its close token is later copied as
                    // plain text.
                    if (end > 0 && text[end - 1] == '\\')
                    {
                        // this open token is escaped. remove the backslash and
                        // continue.
                        builder.Append(text, start, (end - start) - 1).Append(_openToken);
                        start = end + _openToken.Length;
                    }
                    else
                    {
                        // found a open token.  find the matching close token.
                        int closeTokenStart = text.IndexOf(_closeToken, end + _openToken.Length, StringComparison.Ordinal);
                        // When an open token has no close, the rest of the text is copied
                        // verbatim. Setting start to the length makes the next IndexOf return -1
                        // and ends the loop.
                        if (closeTokenStart == -1)
                        {
                            builder.Append(text, start, text.Length - start);
                            start = text.Length;
                        }
                        else
                        {
                            // found open and close tokens in the string.  check if
                            // there is a token separator inside
                            builder.Append(text, start, end - start);
                            start = end + _openToken.Length;

                            // The separator is searched only inside the token body, so a colon
                            // after the close token is never taken as a separator.
                            int sepIndex = _separatorToken == null ? -1 : text.IndexOf(_separatorToken, start, closeTokenStart - start, StringComparison.Ordinal);

                            // For "${name:def}" the content is "name" and the default is "def".
                            // Nesting is not supported: in "${a${b}}" the first "}" closes the
                            // token, so the content is "a${b".
                            string content = text.Substring(start, sepIndex == -1 ? closeTokenStart - start : sepIndex - start);
                            // The default value starts right after the separator.
                            string defaultValue = sepIndex == -1 ? null : text.Substring(sepIndex + _separatorToken.Length, closeTokenStart - sepIndex - _separatorToken.Length);

                            // call the handler to handle the token.
                            builder.Append(_handler.HandleToken(content, defaultValue));

                            start = closeTokenStart + _closeToken.Length;
                        }
                    }

                    end = text.IndexOf(_openToken, start, StringComparison.Ordinal);
                }

                // Copies any trailing text after the last token.
                if (start < text.Length)
                {
                    builder.Append(text, start, text.Length - start);
                }
            }

            return builder.ToString();
        }
    }
}
