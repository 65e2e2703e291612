// Stand-in for the CAD host's plot settings and layouts.
using Newtonsoft.Json;

namespace Solvania.Gscad.DatabaseServices
{
    public class PlotSettings : DBObject
    {
        public PlotSettings(bool modelType)
        {
            ModelType = modelType;
        }

        [JsonProperty]
        public bool ModelType { get; private set; }
    }

    public class Layout : PlotSettings
    {
        public Layout() : base(true)
        {
        }

        [JsonProperty]
        public string LayoutName { get; set; }

        [JsonProperty]
        public ObjectId BlockTableRecordId { get; set; }
    }
}
