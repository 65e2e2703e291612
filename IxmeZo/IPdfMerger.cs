/*
 * Declares adding PDF paths with bookmarks, clearing them, and merging into a target file.
 */
namespace IxmeZo
{
    internal interface IPdfMerger
    {
        void MergeTo(string targetPath);

        void Add(string pdfPath, params string[] bookmarks);
        void Clear();
    }
}
