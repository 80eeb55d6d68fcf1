using System;
using System.Runtime.Serialization;

namespace StrongMotion
{
    /// <summary>
    /// Fourier analysis window and smoothing, stored in Settings with DataContractSerializer.
    /// </summary>
    [DataContract, Serializable]
    public class FourSettings
    {
        public FourSettings() { }

        public FourSettings(FourSettings src)
        {
            TimeStart = src.TimeStart;
            TimeLength = src.TimeLength;
            ParzenWidth = src.ParzenWidth;
        }
        /// <summary>
        /// Start of the window [s].
        /// </summary>
        [DataMember]
        public double TimeStart { get; set; } = 0.0;
        /// <summary>
        /// Length of the window [s].
        /// </summary>
        [DataMember]
        public double TimeLength { get; set; } = 81.92;
        /// <summary>
        /// Parzen window band width [Hz]; 0 or less means no smoothing.
        /// </summary>
        [DataMember]
        public double ParzenWidth { get; set; } = 0.1;
    }
}
