/*
 * The handler type of Loaded and Updated, matching IPlmEvent's method signature.
 */
namespace IxmeZo;

public delegate void PlmEventHandler(object sender, EventArgs e);
