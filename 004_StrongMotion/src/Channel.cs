using System;

namespace StrongMotion
{
    /// <summary>
    /// One channel of a Record. Its samples live in Record.DataList under the same index.
    /// </summary>
    public class Channel
    {
        public string Label { get; set; } = "";
        /// <summary>
        /// Physical unit read from the file. "cm/s" marks a velocity channel.
        /// </summary>
        public string Unit { get; set; } = "";
        /// <summary>
        /// True when the channel holds velocity, which IntegrateAcc differentiates first.
        /// </summary>
        public bool IsVelocity { get; set; }
        /// <summary>
        /// True once IntegrateAcc has turned the velocity of this channel into acceleration in
        /// DataList["Acc"], so it is not differentiated twice.
        /// </summary>
        internal bool IsDifferentiated { get; set; }
    }
}
