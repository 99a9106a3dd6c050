// Stands in for the application server (web-service proxies): answers in-process from ServerData.xml.
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using Torvoza.Core;

namespace Torvoza.Fgs.Agent.FgsService
{
    /// <summary>Warehouse web-service proxy: warnings, rights and receipt differences.</summary>
    public class RegentWarehouse : Component
    {
        /// <summary>Each warning type with the number of its documents in the range.</summary>
        public DataTable GetWarningCount(string userId, DateTime beginDate, DateTime endDate)
        {
            DataSet data = ServerData.Load();
            var result = new DataTable("WarningCount");
            result.Columns.Add("ID", typeof(int));
            result.Columns.Add("Caption", typeof(string));
            result.Columns.Add("RecordCount", typeof(int));
            foreach (DataRow type in data.Tables["WarningType"].Rows)
            {
                result.Rows.Add(type["ID"], type["Caption"], Documents(data, type, beginDate, endDate).Count);
            }
            return result;
        }

        /// <summary>The documents of one warning type in the range.</summary>
        public DataTable GetWarningDataByID(int id, string userId, DateTime beginDate, DateTime endDate)
        {
            DataSet data = ServerData.Load();
            DataRow type = data.Tables["WarningType"].Select("ID = " + id).FirstOrDefault();
            return type == null ? new DataTable("WarningData") : Documents(data, type, beginDate, endDate).ToTable();
        }

        /// <summary>The module windows the user has any right on.</summary>
        public DataSet GetUIModuleNetByRight(string userId, bool compatibleMode)
        {
            DataSet data = ServerData.Load();
            var ids = UserRows(data, userId).ToTable(true, "ModuleID").Rows.Cast<DataRow>().Select(r => ServerData.Equal("ModuleID", r[0]));
            var result = new DataSet();
            result.Tables.Add(ServerData.View(data.Tables["UIModule"], string.Join(" OR ", ids.DefaultIfEmpty("1=0"))).ToTable());
            return result;
        }

        /// <summary>The user's rights: ModuleID and RightName.</summary>
        public DataTable GetUserRight(string userId)
        {
            return UserRows(ServerData.Load(), userId).ToTable("UserRight", false, "ModuleID", "RightName");
        }

        /// <summary>Difference rows of the bill (BillID, BillName) dated in the range, with Selected = false.</summary>
        public DataTable GetCompareProcessData(DataSet conditions)
        {
            var values = conditions.Tables[0].Rows.Cast<DataRow>()
                .ToDictionary(r => Convert.ToString(r["Name"]), r => r["Value"], StringComparer.OrdinalIgnoreCase);
            Func<string, string> equal = name => values.ContainsKey(name) ? ServerData.Equal(name, values[name]) : "";
            string range = values.ContainsKey("beginDate") && values.ContainsKey("endDate")
                ? ServerData.Range("BillDate", Convert.ToDateTime(values["beginDate"], CultureInfo.InvariantCulture),
                    Convert.ToDateTime(values["endDate"], CultureInfo.InvariantCulture))
                : "";
            DataTable result = ServerData.View(ServerData.Load().Tables["CompareProcess"], equal("BillID"), equal("BillName"), range).ToTable();
            result.Columns.Add(new DataColumn("Selected", typeof(bool)) { DefaultValue = false });
            return result;
        }

        /// <summary>A warning type's documents: rows of its table matching Condition and dated in the range.</summary>
        private static DataView Documents(DataSet data, DataRow type, DateTime beginDate, DateTime endDate)
        {
            string dateField = Convert.ToString(type["DateField"]).Trim();
            return ServerData.View(data.Tables[Convert.ToString(type["TableName"])], Convert.ToString(type["Condition"]),
                dateField == "" ? "" : ServerData.Range(dateField, beginDate, endDate));
        }

        /// <summary>The UserRight rows of one user.</summary>
        private static DataView UserRows(DataSet data, string userId)
        {
            return ServerData.View(data.Tables["UserRight"], ServerData.Equal("UserID", userId));
        }
    }
}
