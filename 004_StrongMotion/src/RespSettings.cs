using System;
using System.Runtime.Serialization;

namespace StrongMotion
{
    /// <summary>
    /// Response spectrum parameters, stored in Settings with DataContractSerializer. Settings
    /// falls back to the parameterless constructor when a file has none, so its values must be
    /// usable as they are.
    /// </summary>
    [DataContract, Serializable]
    public class RespSettings
    {
        public RespSettings() { }

        public RespSettings(RespSettings src)
        {
            RespDampingRatio = src.RespDampingRatio;
            VeDampingRatio = src.VeDampingRatio;
            PeriodCount = src.PeriodCount;
            DividesPeriodInGeo = src.DividesPeriodInGeo;
            LowerPeriod = src.LowerPeriod;
            UpperPeriod = src.UpperPeriod;
            IsMultiDamping = src.IsMultiDamping;
            MultiDampingRatios = (double[])src.MultiDampingRatios.Clone();
            MultiDampingChannel = src.MultiDampingChannel;
        }
        [DataMember]
        public double RespDampingRatio { get; set; } = 0.05;
        /// <summary>
        /// Damping ratio of the energy spectrum.
        /// </summary>
        [DataMember]
        public double VeDampingRatio { get; set; } = 0.1;
        [DataMember]
        public int PeriodCount { get; set; } = 201;
        /// <summary>
        /// True: periods in geometric progression; false: evenly spaced.
        /// </summary>
        [DataMember]
        public bool DividesPeriodInGeo { get; set; } = true;
        [DataMember]
        public double LowerPeriod { get; set; } = 0.05;
        [DataMember]
        public double UpperPeriod { get; set; } = 20;
        /// <summary>
        /// True: the spectra of MultiDampingChannel for each of MultiDampingRatios.
        /// </summary>
        [DataMember]
        public bool IsMultiDamping { get; set; }
        [DataMember]
        public double[] MultiDampingRatios { get; set; } = new double[] { 0.02, 0.05, 0.1 };
        [DataMember]
        public int MultiDampingChannel { get; set; }
    }
}
