// Stand-in for System.Data.OleDb.OleDbConnection: the Jet/ACE OLE DB providers exist only on Windows.
// Compiled into Utility in place of System.Data's type (the source type wins, warning CS0436).
// It reads the file named by the connection string's Data Source: .xls/.xlsx through the NuGet package
// ExcelDataReader (a sheet is a table, its first row the column names), .mdb/.accdb through mdbtools
// (mdb-tables, mdb-export). Only the members Utility.Database calls.
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Text;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        readonly string path;
        readonly Dictionary<string, DataTable> tables = new Dictionary<string, DataTable>(StringComparer.OrdinalIgnoreCase);
        readonly List<string> names = new List<string>();

        public OleDbConnection(string connectionString)
        {
            path = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["Data Source"];
        }

        public ConnectionState State { get; private set; }

        bool IsAccess
        {
            get { string ext = Path.GetExtension(path).ToLower(); return ext == ".mdb" || ext == ".accdb"; }
        }

        public void Open()
        {
            names.Clear();
            tables.Clear();
            if (IsAccess)
            {
                foreach (var line in Run("mdb-tables", "-1", path).Split('\n'))
                    if (line.Trim().Length > 0) names.Add(line.TrimEnd('\r'));
            }
            else
            {
                using (var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = ExcelReaderFactory.CreateReader(stream))
                {
                    do
                    {
                        var rows = new List<object[]>();
                        while (reader.Read())
                        {
                            var values = new object[reader.FieldCount];
                            for (int i = 0; i < values.Length; i++) values[i] = reader.GetValue(i);
                            rows.Add(values);
                        }
                        names.Add(reader.Name);
                        tables[reader.Name] = MakeTable(reader.Name, rows);
                    } while (reader.NextResult());
                }
            }
            State = ConnectionState.Open;
        }

        public void Close()
        {
            State = ConnectionState.Closed;
        }

        public void Dispose()
        {
            Close();
        }

        /// <summary>
        /// "Tables" (TABLE_NAME, TABLE_TYPE; restriction 3 is the type) and "Columns" (TABLE_NAME,
        /// COLUMN_NAME; restriction 2 is the table). Access queries ("VIEW") can't be run by mdbtools,
        /// so none are listed.
        /// </summary>
        public DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            var dt = new DataTable(collectionName);
            dt.Columns.Add("TABLE_NAME");
            if (collectionName == "Columns")
            {
                dt.Columns.Add("COLUMN_NAME");
                var table = GetTable(restrictionValues[2]);
                foreach (DataColumn col in table.Columns) dt.Rows.Add(table.TableName, col.ColumnName);
            }
            else
            {
                dt.Columns.Add("TABLE_TYPE");
                if (restrictionValues[3] == null || restrictionValues[3] == "TABLE")
                    foreach (var name in names) dt.Rows.Add(name, "TABLE");
            }
            return dt;
        }

        /// <summary>
        /// The whole table, every column of type object (strings from mdb-export). A sheet may also
        /// be named the Jet way, with a trailing '$'.
        /// </summary>
        internal DataTable GetTable(string name)
        {
            if (State != ConnectionState.Open) throw new InvalidOperationException("The connection is not open.");
            if (!tables.ContainsKey(name) && !IsAccess && name.EndsWith("$")) name = name.Substring(0, name.Length - 1);
            if (!tables.ContainsKey(name))
            {
                if (!IsAccess || !names.Exists(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
                    throw new InvalidOperationException("The table '" + name + "' does not exist in " + path + ".");
                tables[name] = MakeTable(name, ParseCsv(Run("mdb-export", "-D", "%Y-%m-%d %H:%M:%S", "-T", "%Y-%m-%d %H:%M:%S", path, name)));
            }
            return tables[name];
        }

        /// <summary>
        /// First row the column names (an empty one is F1, F2, … as Jet names them); rows with no value
        /// are dropped.
        /// </summary>
        static DataTable MakeTable(string name, List<object[]> rows)
        {
            var dt = new DataTable(name);
            if (rows.Count == 0) return dt;
            for (int i = 0; i < rows[0].Length; i++)
            {
                string col = rows[0][i] == null || rows[0][i] == DBNull.Value ? "" : rows[0][i].ToString();
                dt.Columns.Add(col.Length > 0 ? col : "F" + (i + 1), typeof(object));
            }
            for (int r = 1; r < rows.Count; r++)
            {
                var values = new object[dt.Columns.Count];
                bool any = false;
                for (int i = 0; i < values.Length; i++)
                {
                    object v = i < rows[r].Length ? rows[r][i] : null;
                    values[i] = v ?? DBNull.Value;
                    any |= v != null && v != DBNull.Value;
                }
                if (any) dt.Rows.Add(values);
            }
            return dt;
        }

        /// <summary>
        /// mdb-export's CSV: commas, text in double quotes (doubled inside), NULL an empty unquoted field.
        /// </summary>
        static List<object[]> ParseCsv(string text)
        {
            var rows = new List<object[]>();
            var row = new List<object>();
            var field = new StringBuilder();
            bool quoted = false, inQuotes = false;
            for (int i = 0; i <= text.Length; i++)
            {
                char c = i < text.Length ? text[i] : '\n';
                if (inQuotes)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else inQuotes = false;
                }
                else if (c == '"') inQuotes = quoted = true;
                else if (c == ',' || c == '\n')
                {
                    row.Add(quoted || field.Length > 0 ? (object)field.ToString() : DBNull.Value);
                    field.Clear();
                    quoted = false;
                    if (c == '\n')
                    {
                        if (row.Count > 1 || row[0] != DBNull.Value) rows.Add(row.ToArray());
                        row.Clear();
                    }
                }
                else if (c != '\r') field.Append(c);
            }
            return rows;
        }

        static string Run(string tool, params string[] args)
        {
            var psi = new ProcessStartInfo(tool)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
            };
            var quoted = new List<string>();
            foreach (var a in args) quoted.Add("\"" + a.Replace("\"", "\\\"") + "\"");
            psi.Arguments = string.Join(" ", quoted);
            try
            {
                using (var p = Process.Start(psi))
                {
                    var error = p.StandardError.ReadToEndAsync();
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0) throw new InvalidOperationException(tool + ": " + error.Result.Trim());
                    return output;
                }
            }
            catch (ComponentModel.Win32Exception e)
            {
                throw new InvalidOperationException(tool + " (Debian package mdbtools) could not be run: " + e.Message);
            }
        }
    }
}
