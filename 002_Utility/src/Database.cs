/*
 * Describes one tabular data source (file path, table and column mapping), stores it as XML under
 * the user's application-data folder, and reads from Access or Excel files through OLE DB. The
 * file helpers all pass their argument through ComplementFilename first, so a bare name or an
 * empty one resolves to the same default folder. The query methods open a short-lived connection
 * built by GetConnectionString, which picks the provider from the file extension. They return null
 * when the source, table or mapping is missing, and rethrow failures as a plain Exception carrying
 * only the message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Runtime.Serialization;


namespace Utility
{
    /// <summary>
    /// Because the type is marked Serializable, DataContractSerializer writes and reads its fields,
    /// so renaming members changes the stored XML.
    /// </summary>
    [Serializable()]
    public class Database
    {
        public const string COMPANY_NAME = "Example Vendor";
        public const string DEFAULT_FOLDER = "Databases";
        public const string DEFAULT_FILENAME = "databases.config";

        public string SourcePath { get; set; } = "";
        public string Table { get; set; } = "";
        /// <summary>
        /// Maps each output column alias (key) to a source column (value). For example, {"Name":
        /// "FullName"} selects "[FullName] as [Name]".
        /// </summary>
        public Dictionary<string, string> QueryItems { get; set; } = new Dictionary<string, string>();
        public string Identifier { get; set; } = "";        
        public bool RefersDatabase {get;set;}


        public static void DeleteSettingFile(string filename)
        {
            filename = ComplementFilename(filename);
            if (File.Exists(filename)) File.Delete(filename);
        }

        /// <summary>
        /// Returns null when the resolved file does not exist. A malformed file raises an Exception
        /// naming the file and the serializer's message.
        /// </summary>
        public static Database LoadDatabaseFromXmlFile(string filename) {    
               
            filename = ComplementFilename(filename);

            if (!File.Exists(filename)) return null;

            Database db;
            using (var fs = new FileStream(filename, FileMode.Open))
            {
                var ser = new DataContractSerializer(typeof(Database));
                try
                {
                    db = (Database)ser.ReadObject(fs);
                }
                catch (SerializationException e)
                {
                    throw new Exception("Failed to load a setting from " + filename + Environment.NewLine + e.Message);
                }
            }
            return db;
        }


        /// <summary>
        /// Creates the target directory if needed, and FileMode.Create overwrites any existing
        /// file.
        /// </summary>
        public static void SaveDatabaseToXmlFile(Database db, string filename)
        {
            filename = ComplementFilename(filename);

            string directory = Path.GetDirectoryName(filename);
            if (!Directory.Exists(directory)) Directory.CreateDirectory(directory);


            using (var fs = new FileStream(filename, FileMode.Create))
            {
                  var ser = new DataContractSerializer(typeof(Database));
                  ser.WriteObject(fs, db);
            }

        }      

        /// <summary>
        /// Resolves a settings path. An empty or null name gives
        /// ApplicationData\COMPANY_NAME\Databases\databases.config. A bare name such as "mydb"
        /// becomes ApplicationData\COMPANY_NAME\Databases\mydb.config. A path with a directory,
        /// such as "C:\x\y", is kept and only gains ".config".
        /// </summary>
        static string ComplementFilename(string filename)
        {
            string folder = Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData );

            if (filename == null || filename.Length == 0) {
                filename = Path.Combine(folder, COMPANY_NAME, DEFAULT_FOLDER, DEFAULT_FILENAME);
            }
            else
            {
                string dir = Path.GetDirectoryName(filename);
                if (dir == null || dir.Length == 0) filename = Path.Combine(folder, COMPANY_NAME, DEFAULT_FOLDER, filename);
            }

            // Runs after the folder step, so the extension is added in both branches. A name that
            // already has any extension is left unchanged.
            if (Path.GetExtension(filename).Length == 0) filename += ".config";

            return filename;
        }


        /// <summary>
        /// Brackets a table or column name and doubles any closing bracket inside it. For example,
        /// "a]b" becomes "[a]]b]" and null becomes "[]".
        /// </summary>
        static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }


        /// <summary>
        /// Builds "select [src] as [alias], ... from [Table]" from QueryItems, optionally followed
        /// by the caller's where text exactly as given. It returns the filled DataTable, or null
        /// when the path, table or mapping is missing.
        /// </summary>
        public DataTable SelectData(string where=null)
        {
            if (SourcePath.Length == 0 || !File.Exists(SourcePath)) return null;
            if (Table.Length == 0) return null;
            if (QueryItems == null || QueryItems.Count < 1) return null;
            
            string cnnStr = GetConnectionString(SourcePath);
            // GetConnectionString throws for unsupported extensions, so this null check only
            // covers a file that vanished after the check above.
            if (cnnStr == null) return null;

            using (var connection = new OleDbConnection(cnnStr))
            {
                try { 
                    connection.Open();
                    var dt = new DataTable();

                    var list = new List<string>();
                    foreach( var kv in QueryItems)
                    {
                        list.Add(QuoteIdentifier(kv.Value) + " as " + QuoteIdentifier(kv.Key));
                    }
                    string items = string.Join(",", list);

                    string sql = "select " + items + " from " + QuoteIdentifier(Table);
                    if (where != null && where.Length > 0) {
                        sql += " where " + where;
                    }


                    var cmd = new OleDbCommand();
                    cmd.CommandText = sql;
                    cmd.Connection = connection;

                    var adapter = new OleDbDataAdapter(cmd);
                    adapter.Fill(dt);
                 
                    return dt;
                }
                catch (Exception e)
                {
                    // The original exception type and stack trace are dropped; callers see only
                    // the message.
                    throw new Exception(e.Message);
                }
                finally
                {
                    // Closes explicitly on both the success and failure paths; the using block
                    // then disposes the connection.
                    if (connection.State== ConnectionState.Open) connection.Close();
                }
            }            
        }


        public List<string> GetFields()
        {
            if (SourcePath.Length == 0 || !File.Exists(SourcePath)) return null;
            if (Table.Length == 0) return null;
            string cnnStr = GetConnectionString(SourcePath);
            if (cnnStr == null) return null;
          

            using (var connection = new OleDbConnection(cnnStr))
            {
                try
                {
                    connection.Open();
                    // The restriction array is ordered catalog, schema, table, column, so only
                    // Table is filtered and every column of that table is listed.
                    DataTable dt = connection.GetSchema("Columns", new[] { null, null, Table, null });

                    var res = new List<string>();
                    foreach (DataRow row in dt.Rows)
                    {
                        res.Add(row["COLUMN_NAME"].ToString());
                    }
                    return res;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    if (connection.State == ConnectionState.Open) connection.Close();
                }
            }
        }

        /// <summary>
        /// Lists table names from the source. For .mdb and .accdb files it also appends views, so
        /// the result can mix both kinds.
        /// </summary>
        public List<string> GetTables()
        {
            if (SourcePath.Length == 0 || !File.Exists(SourcePath)) return null;
            
            string cnnStr = GetConnectionString(SourcePath);
            string ext = Path.GetExtension(SourcePath).ToLower();            
            if (cnnStr == null) return null;

            using (var connection = new OleDbConnection(cnnStr))
            {
                try {
                    connection.Open();
                    // The fourth restriction is the table type, so "TABLE" excludes views and
                    // system tables.
                    DataTable dt = connection.GetSchema("Tables", new[] { null, null, null, "TABLE" });

                    var res = new List<string>();
                    foreach (DataRow row in dt.Rows)
                    {                        
                        res.Add(row["TABLE_NAME"].ToString());
                    }

                    //access has "view", excel has only "table"
                    if (ext==".mdb" || ext == ".accdb") { 
                       dt = connection.GetSchema("Tables", new[] { null, null, null, "VIEW" });               
                        foreach (DataRow row in dt.Rows)
                        {
                            res.Add(row["TABLE_NAME"].ToString());
                        }
                    }                 
                    return res;
                }
                catch (Exception e)
                {
                    throw new Exception(e.Message);
                }
                finally
                {
                    if (connection.State == ConnectionState.Open) connection.Close();
                }
            }
        }        

        public override string ToString()
        {
            // Yields "Table@SourcePath", for example "Orders@C:\data\a.mdb". It yields an empty
            // string when no source is set, even if Table is filled.
            return SourcePath.Length==0 ? "" : Table + "@" +  SourcePath;
        }


        /// <summary>
        /// Selects the provider by lower-cased extension: Jet 4.0 for .mdb and .xls, and ACE 12.0
        /// for .accdb and .xlsx. The Excel formats add Extended Properties naming the workbook
        /// version. It returns null for a missing file and throws for any other extension.
        /// </summary>
        static string GetConnectionString(string filename)
        {            
            if (filename.Length == 0 || !File.Exists(filename)) return null;

            string ext = Path.GetExtension(filename).ToLower();            
            switch (ext)
            {
                case ".mdb":
                    return "Provider='Microsoft.Jet.OLEDB.4.0';Data Source='" + filename + "';";
                case ".accdb":
                    return "Provider='Microsoft.ACE.OLEDB.12.0';Data Source='" + filename + "';";
                case ".xls":
                    return "Provider='Microsoft.Jet.OLEDB.4.0';Data Source='" + filename + "';Extended Properties=Excel 8.0;";
                case ".xlsx":
                    return "Provider='Microsoft.ACE.OLEDB.12.0';Data Source='" + filename + "';Extended Properties=Excel 12.0;";
                default:
                    throw new Exception("GetConnectionString: Unknown file type");
            }        
        }
    }



}
