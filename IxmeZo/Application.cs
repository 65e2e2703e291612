/*
 * Wraps a CAD drawing database behind a COM entry point so it can be plotted. A caller first
 * attaches the host's working database or opens a DWG file. Either path passes the raw database to
 * DatabaseFactory, and the wrapper it returns becomes the Database property. CreatePlotBuilder
 * requires that database to be loaded and to have papers, and Quit releases it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using Solvania.Gscad.DatabaseServices;


namespace IxmeZo
{
    [ClassInterface (ClassInterfaceType.None), ComVisible (true), Guid ("85A7E39F-3A83-47B6-BC48-7AC1496BC8DF"), ProgId ("IxmeZo.Application")]
    public class Application : Dispatch, IApplication
    {
        #region Properties

        /// <summary>
        /// Goes up two levels from the host executable, so a process at C:\App\bin\host.exe gives
        /// C:\App. DatabaseFactory searches that folder for an edition subfolder.
        /// </summary>
        public string InstallPath =>
            System.IO.Directory.GetParent (System.IO.Path.GetDirectoryName (Process.GetCurrentProcess ().MainModule?.FileName) ?? string.Empty)?.FullName;

        public IDatabase Database { get; private set; }

        #endregion


        #region Methods
        public void AttachActiveDocument ()
        {
            var database = DatabaseFactory.Create (InstallPath, HostApplicationServices.WorkingDatabase);
            // Only the standard wrapper gets back-references to this object; a wrapper of any
            // other type is stored as returned.
            if (database is Standard.Database db)
            {
                db.Application = this;
                db.Parent      = this;
            }

            Database = database;
        }

        public IDatabase OpenDatabase (string filePath)
        {
            Solvania.Gscad.DatabaseServices.Database dtb = null;
            try
            {
                dtb = new (false, false);
                dtb.ReadDwgFile (filePath, FileOpenMode.OpenForReadAndReadShare, false, null);
                var database = DatabaseFactory.Create (InstallPath, dtb);
                if (database is Standard.Database db)
                {
                    db.Application = this;
                    db.Parent      = this;
                }

                Database = database;
            }
            catch
            {
                // Disposes the half-built database and clears Database, so a failed open leaves no
                // stale wrapper, then rethrows the original exception.
                dtb?.Dispose ();
                Database = null;
                throw;
            }

            return Database;
        }

        public void Quit ()
        {
            if (Database?.InternalDatabase == null)
                return;
            // A database not marked AutoDelete is only dropped here, not disposed.
            if (Database.InternalDatabase.AutoDelete)
                Database.InternalDatabase.Dispose ();
            Database = null;
        }

        public IPlotBuilder CreatePlotBuilder ()
        {
            if (Database == null) throw new InvalidOperationException ("Database is null");
            if (!Database.HasLoaded) throw new InvalidOperationException ("Database is not loaded");
            if (Database.PaperCount <= 0) throw new InvalidOperationException ("Database has no paper");
            return new PlotBuilder (Database);
        }
        #endregion
    }
}
