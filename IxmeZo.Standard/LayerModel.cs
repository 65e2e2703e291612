/*
 * Holds one layer definition row as parsed by LayerDefine.Load.
 */
namespace IxmeZo.Standard
{
    internal class LayerModel
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public int ColorIndex { get; set; }

        public string LineType { get; set; }

        public double LineWeight { get; set; }
    }
}
