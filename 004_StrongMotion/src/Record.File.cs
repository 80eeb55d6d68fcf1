using System;
using System.Collections.Generic;

namespace StrongMotion
{
    // Skeleton: the record-files helper owns and replaces this file.
    public partial class Record
    {
        public enum FileTypes { Unknown, AC, Knet, K3, JmaCsv, Csv, Text }

        /// <summary>
        /// Matrix: one line holds every channel. Table: one block per channel.
        /// </summary>
        public enum DataForms { Matrix = 0, Table = 1 }

        /// <summary>
        /// Read options of CSV and text files, edited in FilePreviewDialog.
        /// </summary>
        [Serializable]
        public class DataFileOption
        {
            public DataFileOption() { }
            public FileTypes FileType { get; set; } = FileTypes.Csv;
            public DataForms DataForm { get; set; } = DataForms.Matrix;
            public int HeaderLineCount { get; set; }
            public int ChannelHeaderLineCount { get; set; }
            public int StepCount { get; set; } = 1;
            public int ChannelCount { get; set; } = 1;
            public bool HasLabel { get; set; }
            public bool IgnoresFirstColumn { get; set; }
            public bool SpecifiesDetail { get; set; }
            public int ColumnCount { get; set; } = 1;
            public int ColumnWidth { get; set; } = 1;
            public int StartPosition { get; set; } = 1;
            public double SampleFreq { get; set; } = 100;
            public double Factor { get; set; } = 1;
        }

        /// <summary>
        /// CSV/text read options kept across reads (MainForm sets them).
        /// </summary>
        public static DataFileOption FileOption { get; set; }

        /// <summary>
        /// Maximum number of consecutive files one read may combine.
        /// </summary>
        public int MaxContFiles { get; set; } = 3;

        public static FileTypes CheckFileType(string filename) { throw new NotImplementedException(); }
        public void ReadDataFile(string filename) { throw new NotImplementedException(); }
        public void WriteAcFile(string filename) { throw new NotImplementedException(); }
    }
}
