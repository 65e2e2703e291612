/*
 * The .NET form of a database's Loaded and Updated events, both PlmEventHandler.
 */
using System.Runtime.InteropServices;

namespace IxmeZo;

[ComVisible(true)]
public interface IDatabaseEvent
{
    event PlmEventHandler Loaded;

    event PlmEventHandler Updated;
}
