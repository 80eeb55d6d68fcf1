using System;

namespace StrongMotion
{
    /// <summary>
    /// Earthquake. OriginTime DateTime.MinValue means unknown. Deep-copied by Tools.CloneObject.
    /// </summary>
    [Serializable]
    public class Event
    {
        public DateTime OriginTime { get; set; } = DateTime.MinValue;
        public string Epicenter { get; set; } = "";
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Depth { get; set; }
        public double Magnitude { get; set; }
    }
}
