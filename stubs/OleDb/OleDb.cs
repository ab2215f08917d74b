// Stand-in for the Jet OLE DB provider (stubs/): no OLE DB provider exists outside Windows and
// no served package does that work, so where the real provider is missing these classes replace
// the System.Data.OleDb members that D03's calibration database code calls. The database file
// that "Data Source" names ('\' turned into this platform's separator) holds its tables as a
// DataSet in XML with its schema. The one query the code makes is answered:
//     select * from <table> where <column> = ?
// and Update writes back the rows that were added or changed.
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection
    {
        private readonly string m_file;
        private bool m_open;

        public OleDbConnection(string connectionString)
        {
            Match m = Regex.Match(connectionString, @"Data Source\s*=\s*([^;]*)", RegexOptions.IgnoreCase);
            m_file = m.Success ? m.Groups[1].Value.Trim().Replace('\\', Path.DirectorySeparatorChar) : "";
        }

        public void Open()
        {
            if (!File.Exists(m_file))
            {
                throw new InvalidOperationException("Could not find file '" + m_file + "'.");
            }
            m_open = true;
        }

        public void Close()
        {
            m_open = false;
        }

        internal DataSet Load()
        {
            // Fill and Update here need the connection already open, whereas the library's adapter
            // opens a closed connection itself and closes it again.
            if (!m_open)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            DataSet data = new DataSet();
            data.ReadXml(m_file, XmlReadMode.ReadSchema);
            return data;
        }

        internal void Save(DataSet data)
        {
            data.WriteXml(m_file, XmlWriteMode.WriteSchema);
        }
    }

    public sealed class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        public void Clear()
        {
            Values.Clear();
        }

        public object AddWithValue(string parameterName, object value)
        {
            // The name is ignored and the value itself is returned, where the library returns the
            // new OleDbParameter.
            Values.Add(value);
            return value;
        }
    }

    public sealed class OleDbCommand
    {
        private readonly OleDbParameterCollection m_parameters = new OleDbParameterCollection();

        public OleDbConnection Connection { get; set; }

        public string CommandText { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return m_parameters; }
        }

        /// <summary>Table and key column of "select * from T where C = ?".</summary>
        internal void Parse(out string table, out string column)
        {
            Match m = Regex.Match(CommandText ?? "", @"^\s*select\s+\*\s+from\s+(\S+)\s+where\s+(\S+)\s*=\s*\?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success || m_parameters.Values.Count != 1)
            {
                throw new NotSupportedException("Query not supported: " + CommandText);
            }
            table = m.Groups[1].Value;
            column = m.Groups[2].Value;
        }
    }

    public sealed class OleDbDataAdapter
    {
        private string m_table;

        public OleDbCommand SelectCommand { get; set; }

        public int Fill(DataSet dataSet, string srcTable)
        {
            string column;
            SelectCommand.Parse(out m_table, out column);
            DataTable source = SelectCommand.Connection.Load().Tables[m_table];
            if (source == null)
            {
                throw new InvalidOperationException("No table " + m_table + ".");
            }
            DataTable target = dataSet.Tables[srcTable];
            if (target == null)
            {
                target = source.Clone();
                target.TableName = srcTable;
                dataSet.Tables.Add(target);
            }
            string key = Convert.ToString(SelectCommand.Parameters.Values[0]);
            int count = 0;
            foreach (DataRow row in source.Rows)
            {
                if (Convert.ToString(row[column]) == key)
                {
                    target.ImportRow(row);
                    count++;
                }
            }
            target.AcceptChanges();
            return count;
        }

        public int Update(DataSet dataSet, string srcTable)
        {
            DataTable changed = dataSet.Tables[srcTable];
            if (m_table == null || changed == null || changed.GetChanges(DataRowState.Added | DataRowState.Modified) == null)
            {
                return 0;
            }
            DataSet file = SelectCommand.Connection.Load();
            DataTable table = file.Tables[m_table];
            int count = 0;
            // Deleted rows are skipped and stay in the file, where the library's Update would run
            // a delete command for them.
            foreach (DataRow row in changed.Rows)
            {
                if (row.RowState == DataRowState.Added)
                {
                    table.Rows.Add(row.ItemArray);
                    count++;
                }
                else if (row.RowState == DataRowState.Modified)
                {
                    foreach (DataRow stored in table.Rows)
                    {
                        if (SameValues(stored, row))
                        {
                            stored.ItemArray = row.ItemArray;
                            count++;
                            break;
                        }
                    }
                }
            }
            SelectCommand.Connection.Save(file);
            changed.AcceptChanges();
            return count;
        }

        private static bool SameValues(DataRow stored, DataRow row)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                if (!object.Equals(stored[column.ColumnName], row[column, DataRowVersion.Original]))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public sealed class OleDbCommandBuilder
    {
        /// <summary>
        /// Setting DataAdapter does nothing here; the library's builder would generate the
        /// adapter's insert, update and delete commands from it.
        /// </summary>
        public OleDbDataAdapter DataAdapter { get; set; }
    }
}
