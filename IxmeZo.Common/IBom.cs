using System.Runtime.InteropServices;

namespace IxmeZo;

/// <summary>
/// The parts list of a sheet.
/// </summary>
[ComVisible(true)]
public interface IBom
{
    IBomRow this[int index] { get; }

    IBomRow this[string serialNumber] { get; }

    string[] SerialNumbers { get; }

    int RowCount { get; }

    IBomEntityArrangement Arrangement { get; }

    void Add(string newNumber);

    void Remove(string serialNumber);
}
