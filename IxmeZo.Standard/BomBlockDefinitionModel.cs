/*
 * Finds or imports the two block definitions a BOM style needs: a body row block named style plus
 * index, and a header block named style plus "$INVTITLE" plus index. Load only looks them up in
 * the drawing's block table and returns quietly if either is missing, leaving IsValid false.
 * DeepLoad imports both from DWG templates on disk and throws if a template is absent. Both paths
 * end by rebuilding the ordered list of body attribute definitions that ToBodyBlockReference turns
 * into attribute references.
 */
namespace IxmeZo.Standard
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using IxmeZo.Common;
    using Solvania.Gscad.DatabaseServices;

    internal class BomBlockDefinitionModel : ILoadable
    {
        private readonly ObjectId _blockTableId;
        private readonly List<BomAttributeDefinitionModel> _bodyAttributeDefinitions = new List<BomAttributeDefinitionModel>();

        public BomBlockDefinitionModel(string bomStyleName,
            int? index,
            ObjectId blockTableId)
        {
            this.BomStyleName = bomStyleName;
            this.Index = index;
            this._blockTableId = blockTableId;
        }

        public ObjectId BodyBlockDefinitionId { get; private set; }

        public ObjectId HeaderBlockDefinitionId { get; private set; }

        public string BomStyleName { get; }

        public int? Index { get; }

        public IReadOnlyList<BomAttributeDefinitionModel> BodyAttributeDefinitions => this._bodyAttributeDefinitions;

        /// <summary>
        /// True only after Load or DeepLoad has set both ids; the extension methods call DeepLoad
        /// when it is false.
        /// </summary>
        public bool IsValid => this.BodyBlockDefinitionId.IsValid && this.HeaderBlockDefinitionId.IsValid;

        public void Load()
        {
            if (!this._blockTableId.IsValid)
            {
                return;
            }

            var blockTable = this._blockTableId.OpenForRead<BlockTable>();
            if (blockTable == null)
            {
                return;
            }

            // A null Index formats as an empty string, so style "A" gives "A" and "A$INVTITLE";
            // with Index 3 it gives "A3" and "A$INVTITLE3".
            var strBody = this.BomStyleName + this.Index.ToString();
            var strHeader = this.BomStyleName + "$INVTITLE" + this.Index.ToString();
            if (!blockTable.Has(strBody) || !blockTable.Has(strHeader))
            {
                return;
            }

            this.BodyBlockDefinitionId = blockTable[strBody];
            this.HeaderBlockDefinitionId = blockTable[strHeader];
            this.LoadBodyAttributeDefinitions();
        }

        public void DeepLoad()
        {
            // Templates sit in an "mxb" folder under the parent of the directory that holds the
            // running executable.
            var dirPath = Path.Combine(Directory.GetParent(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule?.FileName)).FullName, "mxb");
            var directory = new DirectoryInfo(dirPath);
            var allFile = directory.GetFiles("*.dwg");
            // The body template "<style>" and the header template "<style>_T" match ignoring case.
            var bomStyleFile = allFile.FirstOrDefault(f => string.Equals(this.BomStyleName,
                f.Name.Replace(f.Extension, string.Empty),
                StringComparison.OrdinalIgnoreCase));
            var bomStyleHeaderFile = allFile.FirstOrDefault(f => string.Equals(
                this.BomStyleName + "_T",
                f.Name.Replace(f.Extension, string.Empty),
                StringComparison.OrdinalIgnoreCase));
            // Both templates are required; neither block is imported unless the pair is found.
            if (bomStyleFile == null || bomStyleHeaderFile == null)
            {
                throw new Exception($"Bom template: {this.BomStyleName}, does not exists in '{directory.FullName}'");
            }

            // The imported blocks are named exactly as Load looks them up.
            this.BodyBlockDefinitionId = ExternalBlockUtil.LoadDwgBlock(
                this._blockTableId.Database,
                this.BomStyleName + this.Index.ToString(),
                bomStyleFile.FullName,
                false);
            this.HeaderBlockDefinitionId = ExternalBlockUtil.LoadDwgBlock(
                this._blockTableId.Database,
                this.BomStyleName + "$INVTITLE" + this.Index.ToString(),
                bomStyleHeaderFile.FullName,
                false);
            this.LoadBodyAttributeDefinitions();
        }

        private void LoadBodyAttributeDefinitions()
        {
            // Cleared first so that repeated loads replace the list instead of appending to it.
            this._bodyAttributeDefinitions.Clear();

            using (var tr = this._blockTableId.Database.TransactionManager.StartTransaction())
            {
                // Attributes are ordered by the first ASCII string in their HC_XDATA_ORDER xdata,
                // compared naturally so that "2" precedes "10"; attribute references are later
                // created in this order.
                this._bodyAttributeDefinitions.AddRange(
                    CadUtil.GetAttributeDefinitions(this.BodyBlockDefinitionId, tr).OrderBy(pair =>
                            pair.Value.GetXDataForApplication("HC_XDATA_ORDER").AsArray().FirstOrDefault(v => v.TypeCode
                                == (int)DxfCode.ExtendedDataAsciiString).Value.ToString(), new NaturalCompare())
                        .Select(pair => new BomAttributeDefinitionModel(pair.Value)));
            }
        }
    }
}
