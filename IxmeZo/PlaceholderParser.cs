/*
 * Expands "${...}" placeholders in a format string using a title's values, a file name and a
 * running number. Each Parse call builds a fresh handler with the current counter and then
 * increments it, so successive calls are numbered initial, initial+1, and so on.
 */
using System;
using System.Linq;

namespace IxmeZo
{
    internal class PlaceholderParser
    {
        private class PlaceholderHandler : ITokenHandler
        {
            private readonly ITitle _title;
            private readonly string _fileName;
            private readonly int _number;

            private const string FileNameToken = "filename";
            private const char AutoNumberToken = '#';

            public PlaceholderHandler(ITitle title, string fileName, int number)
            {
                _title = title;
                _fileName = fileName;
                _number = number;
            }

            public string HandleToken(string content, string defaultValue)
            {
                if (string.Equals(content, FileNameToken))
                {
                    return _fileName;
                }

                // The content consists only of '#' characters, so it becomes a zero-padded format:
                // "###" with 7 gives "007". Empty content also passes All, giving the unpadded
                // number. A default after ':' is ignored here.
                if (content.All(c => c == AutoNumberToken))
                {
                    return _number.ToString(content.Replace(AutoNumberToken, '0'));
                }

                try
                {
                    var value = _title[content];

                    // A null or empty title value falls back to the default, which is null when
                    // the token has no separator.
                    return string.IsNullOrEmpty(value) ? defaultValue : value;
                }
                catch (Exception)
                {
                    // Any lookup failure becomes a BadTokenException listing the title's names
                    // plus the built-in "filename" and "#{1,n}" forms.
                    throw new BadTokenException(content, _title.Names.Concat(new[] { FileNameToken, $"{AutoNumberToken}{{1,n}}" }));
                }
            }
        }

        private readonly string _fileNameWithoutExtension;

        public PlaceholderParser(string fileNameWithoutExtension, int initial = 1)
        {
            _fileNameWithoutExtension = fileNameWithoutExtension;
            Counter = initial;
        }

        /// <summary>
        /// The number the next Parse call will use.
        /// </summary>
        public int Counter { get; private set; }

        public string Parse(string format, ITitle title)
        {
            var parser = new GenericTokenParser("${", "}", ":", new PlaceholderHandler(title, _fileNameWithoutExtension, Counter++));

            return parser.Parse(format);
        }
    }
}
