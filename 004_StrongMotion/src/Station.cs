using System;

namespace StrongMotion
{
    /// <summary>
    /// Observation station. Deep-copied by Tools.CloneObject, hence Serializable.
    /// </summary>
    [Serializable]
    public class Station
    {
        public string Code { get; set; } = "";
        public string Name { get; set; } = "";
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
