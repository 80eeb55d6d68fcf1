// Stand-in for System.Data.OleDb.OleDbCommand (see OleDbConnection.cs): it only carries the SQL text and
// the connection to OleDbDataAdapter. Only the members Utility.Database calls.
namespace System.Data.OleDb
{
    public class OleDbCommand
    {
        public string CommandText { get; set; }

        public OleDbConnection Connection { get; set; }
    }
}
