using System;
using System.Runtime.Serialization;

namespace StrongMotion
{
    /// <summary>
    /// Integration method. The names are the Description.IntegMethodDesc keys and the values the
    /// combo box indices, so neither may change (settings files store the names).
    /// </summary>
    public enum IntegMethods
    {
        Fft,
        Sdof,
        Latice,
        Trapezoid
    }

    /// <summary>
    /// What the polynomial baseline of the trapezoid integration is fitted to.
    /// </summary>
    public enum IntegBaselineTarget
    {
        Vel = 0,
        Disp = 1
    }

    /// <summary>
    /// Integration parameters, stored in Settings with DataContractSerializer, which builds the
    /// object without running the constructor, so every value is a DataMember.
    /// </summary>
    [DataContract, Serializable]
    public class IntegSettings
    {
        [DataMember]
        public IntegMethods IntegMethod { get; set; } = IntegMethods.Fft;
        /// <summary>
        /// Low-cut frequency [Hz] of the Fft and Latice methods.
        /// </summary>
        [DataMember]
        public double LowCutFreq { get; set; } = 0.1;
        [DataMember]
        public int ButOrder { get; set; } = 4;
        [DataMember]
        public double VelFreq { get; set; } = 1.0;
        [DataMember]
        public double VelDamp { get; set; } = 4.0;
        [DataMember]
        public double DispFreq { get; set; } = 0.1;
        [DataMember]
        public double DispDamp { get; set; } = 0.7071;
        [DataMember]
        public double TimeHead { get; set; } = 10.0;
        [DataMember]
        public double TimeTail { get; set; } = 30.0;
        [DataMember]
        public IntegBaselineTarget BaselineTarget { get; set; } = IntegBaselineTarget.Vel;
        /// <summary>
        /// Order of the baseline polynomial of the Trapezoid method; 0 leaves the baseline as it is.
        /// </summary>
        [DataMember]
        public int BaselineOrder { get; set; }
    }
}
