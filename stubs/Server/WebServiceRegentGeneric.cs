// Stands in for the application server (web-service proxies): answers in-process from ServerData.xml.
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Torvoza.Core
{
    /// <summary>Generic web-service proxy: table reads and the server's date.</summary>
    public class WebServiceRegentGeneric : Component
    {
        /// <summary>Rows of a table matching "1=1" + where (empty: all), with the listed fields or "*".</summary>
        public DataSet GetTableData(string tableName, string fields, string where)
        {
            DataTable table = ServerData.Load().Tables[tableName];
            string filter = string.IsNullOrWhiteSpace(where) ? "" : "1=1 " + where.Trim();
            string[] columns = (fields ?? "").Trim() == "*" || string.IsNullOrWhiteSpace(fields)
                ? table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray()
                : fields.Split(',').Select(f => f.Trim()).ToArray();
            var result = new DataSet();
            result.Tables.Add(ServerData.View(table, filter).ToTable(tableName, false, columns));
            return result;
        }

        /// <summary>The server's date: this machine's date and time.</summary>
        public DateTime GetServerDate()
        {
            return DateTime.Now;
        }
    }

    /// <summary>The data file and filter helpers.</summary>
    internal static class ServerData
    {
        /// <summary>Reads ServerData.xml beside the program, afresh on every call.</summary>
        public static DataSet Load()
        {
            var data = new DataSet();
            data.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerData.xml"), XmlReadMode.ReadSchema);
            return data;
        }

        /// <summary>The rows of a table matching the non-empty filter parts, joined with AND.</summary>
        public static DataView View(DataTable table, params string[] parts)
        {
            string filter = string.Join(" AND ", parts.Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => "(" + p + ")"));
            return new DataView(table, filter, "", DataViewRowState.CurrentRows);
        }

        /// <summary>A date field from begin's day up to the end of end's day.</summary>
        public static string Range(string field, DateTime begin, DateTime end)
        {
            return string.Format(CultureInfo.InvariantCulture, "[{0}] >= #{1:MM/dd/yyyy}# AND [{0}] < #{2:MM/dd/yyyy}#",
                field, begin.Date, end.Date.AddDays(1));
        }

        /// <summary>A field equal to a value, as a filter.</summary>
        public static string Equal(string field, object value)
        {
            return "[" + field + "] = '" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }
    }
}
