// Stand-in for System.Data.OleDb.OleDbDataAdapter (see OleDbConnection.cs). Fill runs the one statement
// Utility.Database builds: select [col] as [key], … from [table], with an optional where col='value'
// (the column bracketed or not, text compared without case as Jet does). Only the members Database calls.
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public class OleDbDataAdapter
    {
        const string Name = @"\[(?:[^\]]|\]\])*\]";
        static readonly Regex Select = new Regex(
            @"^\s*select\s+(?<src>" + Name + @")\s+as\s+(?<key>" + Name + @")(?:\s*,\s*(?<src>" + Name + @")\s+as\s+(?<key>" + Name + @"))*" +
            @"\s+from\s+(?<table>" + Name + @")(?:\s+where\s+(?<col>" + Name + @"|[^=\[']+?)\s*=\s*'(?<value>(?:[^']|'')*)')?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            command = selectCommand;
        }

        public int Fill(DataTable dataTable)
        {
            var m = Select.Match(command.CommandText);
            // Anything outside this one select form throws here, whereas the real adapter hands
            // the command to the provider.
            if (!m.Success) throw new InvalidOperationException("Unsupported statement: " + command.CommandText);

            var source = command.Connection.GetTable(Unquote(m.Groups["table"].Value));
            var columns = new List<DataColumn>();
            foreach (Capture c in m.Groups["src"].Captures) columns.Add(Column(source, Unquote(c.Value)));
            // Every column is typed object, whereas the real Fill types columns from the
            // provider's data.
            foreach (Capture c in m.Groups["key"].Captures) dataTable.Columns.Add(Unquote(c.Value), typeof(object));
            DataColumn where = m.Groups["col"].Success ? Column(source, Unquote(m.Groups["col"].Value.Trim())) : null;
            string value = m.Groups["value"].Value.Replace("''", "'");

            int count = 0;
            foreach (DataRow row in source.Rows)
            {
                if (where != null && !string.Equals(Convert.ToString(row[where], CultureInfo.InvariantCulture), value, StringComparison.OrdinalIgnoreCase)) continue;
                var values = new object[columns.Count];
                for (int i = 0; i < values.Length; i++) values[i] = row[columns[i]];
                dataTable.Rows.Add(values);
                count++;
            }
            return count;
        }

        static string Unquote(string name)
        {
            return name.StartsWith("[") ? name.Substring(1, name.Length - 2).Replace("]]", "]") : name;
        }

        static DataColumn Column(DataTable table, string name)
        {
            if (!table.Columns.Contains(name)) throw new InvalidOperationException("No column '" + name + "' in " + table.TableName + ".");
            return table.Columns[name];
        }
    }
}
