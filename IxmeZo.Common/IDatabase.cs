using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// The sheet model of one drawing: its papers, in drawing order.
/// </summary>
[ComVisible(true)]
public interface IDatabase : IEnumerable<IPaper>
{
    IPaper this[string paperName] { get; }

    IPaper this[int index] { get; }

    string JxVersion { get; }

    /// <summary>
    /// The host's drawing database under the model.
    /// </summary>
    Solvania.Gscad.DatabaseServices.Database InternalDatabase { get; }

    int PaperCount { get; }

    string[] PaperNames { get; }

    string FilePath { get; }

    bool HasLoaded { get; }

    void Load();

    void LoadAsync();

    void Update();

    void UpdateAsync();

    void Save();
}
