/*
 * Wraps a CAD database as a COM-visible list of papers. Load clears the list, reads paper data
 * through PaperDataLoader, builds a Paper for each entry with its optional sections, and loads
 * each paper. The serial-number entity collection is loaded once all papers are in place, and the
 * public Load and LoadAsync then set HasLoaded and raise Loaded. Update walks the papers in list
 * order so each writes its own changes, after which Update and UpdateAsync raise Updated. Save
 * hands off to the wrapped database's Save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Solvania.Gscad.DatabaseServices;
using IxmeZo.Common;

namespace IxmeZo.Standard
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IPlmEvent))]
    [ComDefaultInterface(typeof(IDatabase))]
    [DebuggerDisplay("PaperCount = {PaperCount}")]
    [ComVisible(true)]
    public class Database : IDatabase, IDatabaseEvent, IEnumerable<IPaper>, IEnumerable, ILoadable, IUpdateable, ITreeStyle
    {
        /// <summary>
        /// Cached version text. A null or empty result is not cached, so the lookup repeats on each
        /// read until it finds a value.
        /// </summary>
        private string _jxVersion;

        #region ctor

        internal Database(Solvania.Gscad.DatabaseServices.Database database)
        {
            InternalDb = database;
            Papers = new List<IPaper>();
        }

        #endregion

        #region IDatabaseEvent Members

        public event PlmEventHandler Loaded;

        public event PlmEventHandler Updated;

        #endregion

        #region IDatabase Members

        /// <summary>
        /// Returns null when no paper has the name; SingleOrDefault throws
        /// InvalidOperationException if two papers share it.
        /// </summary>
        public IPaper this[string paperName] => Papers.SingleOrDefault(p => p.Name == paperName);

        /// <summary>
        /// Out-of-range indexes, negative ones included, return null instead of throwing.
        /// </summary>
        public IPaper this[int index] => Papers.ElementAtOrDefault(index);

        public string JxVersion
        {
            get
            {
                if (!string.IsNullOrEmpty(_jxVersion))
                {
                    return _jxVersion;
                }
                // Reads the single ASCII-string entry of the HCJX_VERSION record in the HCJX_INFO
                // named dictionary. A missing record or entry gives null, and more than one
                // ASCII-string entry makes SingleOrDefault throw.
                _jxVersion = CadUtil.GetRecordDataFromNamedDictionary(
                    "HCJX_INFO",
                    "HCJX_VERSION",
                    this.InternalDb)?.SingleOrDefault(t => t.TypeCode == (int) DxfCode.ExtendedDataAsciiString)?.Value.ToString();
                return _jxVersion;
            }
        }

        public Solvania.Gscad.DatabaseServices.Database InternalDatabase => InternalDb;

        public int PaperCount => Papers.Count;

        public string[] PaperNames => Papers.Select(p => p.Name).ToArray();

        public string FilePath => InternalDb?.Filename;

        public IApplication Application { get; set; }

        public object Parent { get; set; }

        internal Solvania.Gscad.DatabaseServices.Database InternalDb { get; }

        internal IList<IPaper> Papers { get; }

        internal SerialNumberEntityCollection SerialNumberEntityCollection { get; private set; }

        #endregion

        #region ILoadable Members

        void ILoadable.Load()
        {
            // Clearing first makes Load repeatable, and papers from an earlier load are dropped.
            Papers.Clear();
            var loader = new PaperDataLoader(this.InternalDb);
            loader.Load();
            if (loader.PaperDataList.Count <= 0)
            {
                CadUtil.WriteMessage("\nWarning, there is no paper data");
            }
            // Created before any paper is built, but its Load runs only after every paper has been
            // loaded and added.
            this.SerialNumberEntityCollection = new SerialNumberEntityCollection(this);
            foreach (var paperData in loader.PaperDataList)
            {
                // Each point is copied into a three-element array ordered X, Y, Z.
                var paper = new Paper
                {
                    Application = this.Application,
                    Parent = this,
                    Name = paperData.GroupName,
                    PaperGroupId = paperData.GroupId,
                    Position =
                        new[]
                        {
                            paperData.Position.X,
                            paperData.Position.Y,
                            paperData.Position.Z,
                        },
                    LeftBottomPoint =
                        new[]
                        {
                            paperData.LeftBottomPoint.X,
                            paperData.LeftBottomPoint.Y,
                            paperData.LeftBottomPoint.Z,
                        },
                    RightTopPoint =
                        new[]
                        {
                            paperData.RightTopPoint.X,
                            paperData.RightTopPoint.Y,
                            paperData.RightTopPoint.Z,
                        },
                };
                // A section is created only when its id is not null; otherwise that section stays
                // null on the paper.
                paper.Csl = paperData.CslId.IsNull
                        ? null
                        : new Csl { Application = this.Application, Parent = paper, CslId = paperData.CslId };
                paper.Fjl = paperData.FjlId.IsNull
                        ? null
                        : new Fjl { Application = this.Application, Parent = paper, FjlId = paperData.FjlId };
                paper.Title = paperData.TitleId.IsNull
                        ? null
                        : new Title { Application = this.Application, Parent = paper, TitleId = paperData.TitleId };
                paper.Frame = paperData.FrameDictId.IsNull
                        ? null
                        : new Frame { Application = this.Application, Parent = paper, FrameDictId = paperData.FrameDictId };
                paper.Bom = paperData.TitleId.IsNull
                        ? null
                        : new Bom { Application = this.Application, Parent = paper, BomId = paperData.BomIdInGroup };
                paper.Dhl = paperData.DhlId.IsNull
                        ? null
                        : new Dhl { Application = this.Application, Parent = paper, DhlId = paperData.DhlId };
                ((ILoadable)paper).Load();
                // Each paper is loaded before it is added, so the list holds only papers whose
                // Load returned.
                this.Papers.Add(paper);
            }
            this.SerialNumberEntityCollection.Load();
        }

        #endregion

        #region Public Members

        public bool HasLoaded { get; private set; }

        /// <summary>
        /// Runs the load on the calling thread, then sets HasLoaded and raises Loaded with null
        /// event arguments.
        /// </summary>
        public void Load()
        {
            ((ILoadable)this).Load();
            this.HasLoaded = true;
            this.RaiseLoaded();
        }

        /// <summary>
        /// Being async void, this returns to the caller at the await and cannot be awaited, so
        /// Loaded is the only sign that the thread-pool load has finished. If the load throws,
        /// HasLoaded stays false and Loaded is not raised.
        /// </summary>
        public async void LoadAsync()
        {
            await Task.Run(((ILoadable)this).Load);
            this.HasLoaded = true;
            this.RaiseLoaded();
        }
        #endregion

        #region Private Members

        private void RaiseLoaded() => this.Loaded?.Invoke(this, null);

        #endregion

        #region IUpdateable Members

        void IUpdateable.Update()
        {
            // Papers are updated in list order, and an exception from one paper stops the rest.
            foreach (var paper in this.Papers)
            {
                ((IUpdateable)paper).Update();
            }
        }
        #endregion

        #region Public Members

        public void Update()
        {
            ((IUpdateable)this).Update();
            this.RaiseUpdated();
        }

        /// <summary>
        /// Same pattern as LoadAsync: the update runs on a thread-pool thread and Updated is raised
        /// only after it completes.
        /// </summary>
        public async void UpdateAsync()
        {
            await Task.Run(((IUpdateable)this).Update);
            this.RaiseUpdated();
        }

        #endregion

        #region Private Members

        private void RaiseUpdated() => this.Updated?.Invoke(this, null);

        #endregion

        #region Public Members

        /// <summary>
        /// Does nothing when there is no wrapped database.
        /// </summary>
        public void Save() => this.InternalDb?.Save();
        #endregion

        #region IEnumerable<IPaper> Members

        /// <summary>
        /// Enumerates the live Papers list, so a Load during enumeration makes the enumerator throw
        /// on its next move.
        /// </summary>
        public IEnumerator<IPaper> GetEnumerator() => this.Papers.GetEnumerator();

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
        #endregion
    }
}
