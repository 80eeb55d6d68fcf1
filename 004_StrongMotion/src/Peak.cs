using System;

namespace StrongMotion
{
    /// <summary>
    /// A peak value and the sample (or bin) index where it occurs.
    /// </summary>
    public class Peak
    {
        public Peak(double value, int at)
        {
            Value = value;
            At = at;
        }
        public double Value { get; set; }
        public int At { get; set; }
    }

    /// <summary>
    /// Peak of a vector magnitude, with the X and Y components at that sample.
    /// </summary>
    public class Peak2d
    {
        public Peak2d(double value, double x, double y, int at)
        {
            Value = value;
            XValue = x;
            YValue = y;
            At = at;
        }
        public double Value { get; set; }
        public double XValue { get; set; }
        public double YValue { get; set; }
        public int At { get; set; }
    }
}
