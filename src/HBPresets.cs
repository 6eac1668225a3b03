using System.Collections.Generic;

namespace VideoScaler
{
    /// <summary>
    /// The shape of HandBrake's preset export (presets.json): folders in PresetList, each holding
    /// its presets in ChildrenArray. Only the members that Utilities.Load_Presets reads are kept;
    /// System.Text.Json matches these names case-sensitively.
    /// </summary>
    public class HBPresets
    {
        public class Root
        {
            public List<PresetList> PresetList { get; set; } = new List<PresetList>();
        }

        public class PresetList
        {
            public List<ChildrenArray> ChildrenArray { get; set; } = new List<ChildrenArray>();
        }

        public class ChildrenArray
        {
            public string PresetName { get; set; }
            public string FileFormat { get; set; }
            public int? PictureWidth { get; set; }
            public int? PictureHeight { get; set; }
            public List<AudioList> AudioList { get; set; } = new List<AudioList>();
        }

        public class AudioList
        {
            public int AudioBitrate { get; set; }
        }
    }
}
