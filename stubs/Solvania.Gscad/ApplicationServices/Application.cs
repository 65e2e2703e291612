// Stand-in for the CAD host's application services: the open documents and their command-line
// editor, whose messages go to the console.
using System;

namespace Solvania.Gscad.ApplicationServices.Core
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
    }
}

namespace Solvania.Gscad.ApplicationServices
{
    public class DocumentCollection
    {
        internal DocumentCollection()
        {
        }

        public Document MdiActiveDocument { get; } = new Document();
    }

    public class Document
    {
        internal Document()
        {
        }

        public Solvania.Gscad.EditorInput.Editor Editor { get; } = new Solvania.Gscad.EditorInput.Editor();
    }
}

namespace Solvania.Gscad.EditorInput
{
    public class Editor
    {
        internal Editor()
        {
        }

        public void WriteMessage(string message) => Console.Write(message);
    }
}
