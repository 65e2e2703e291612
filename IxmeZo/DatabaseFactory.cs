using System.IO;
using System.Linq;
using System.Reflection;
using Solvania.Gscad.DatabaseServices;


namespace IxmeZo
{
    internal static class DatabaseFactory
    {
        #region Methods

        /// <summary>
        /// Picks the edition wrapper from the folder layout under installPath. The first subfolder
        /// named Standard or Professional, ignoring case, wins, and it must contain a folder
        /// starting with "GRX".
        /// </summary>
        public static IDatabase Create (string installPath, Database database)
        {
            // 这里被迫用反射。类库加载的
            var installDi = new DirectoryInfo (installPath);
            var platformDi = installDi.EnumerateDirectories ()
                .FirstOrDefault (d => d.Name.Equals ("Professional", System.StringComparison.OrdinalIgnoreCase) || d.Name.Equals ("Standard", System.StringComparison.OrdinalIgnoreCase));
            if (platformDi == null || !platformDi.GetDirectories ().Any (d => d.Name.StartsWith ("GRX", System.StringComparison.OrdinalIgnoreCase)))
            {
                throw new System.ArgumentException ("The mechanical CAD edition must be 'Standard' or 'Professional'");
            }

            if (platformDi.Name.Equals ("Professional", System.StringComparison.OrdinalIgnoreCase))
            {
                // The professional wrapper is loaded from IxmeZo.Professional.dll next to this
                // assembly and built through its non-public constructor that takes the database. A
                // missing file or type surfaces as an exception from loading or activation.
                return (IDatabase)System.Activator.CreateInstance (
                    System.Reflection.Assembly.LoadFrom (Path.Combine (Path.GetDirectoryName (typeof (DatabaseFactory).Assembly.Location) ?? string.Empty, "IxmeZo.Professional.dll"))
                        .GetType ("IxmeZo.Professional.Database"),
                    BindingFlags.NonPublic | BindingFlags.Instance,
                    null,
                    new object[] { database },
                    null);
            }

            return new Standard.Database (database);
        }

        #endregion
    }
}
