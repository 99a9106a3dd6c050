/*
 * Static wrappers over the server's web services. Each method opens a new RegentWarehouse or
 * WebServiceRegentGeneric proxy, passes its arguments through unchanged in a single call, and
 * returns that result. The using block disposes the proxy when the method returns or throws, so
 * nothing is kept between calls. Sign-in relies on these wrappers before the main window exists:
 * it reads the user's rights through GetUserRight, and the option cache reads its table through
 * GetTableData.
 */
using System;
using System.Data;
using Torvoza.Core;
using Torvoza.Fgs.Agent.FgsService;

namespace Torvoza.Fgs.Agent
{
    /// <summary>
    /// Warning counts and documents.
    /// </summary>
    public static class Warning
    {
        public static DataTable GetWarningCount(string userId, DateTime beginDate, DateTime endDate)
        {
            // Only the proxy is disposed; the returned table stays with the caller.
            using (var service = new RegentWarehouse())
                return service.GetWarningCount(userId, beginDate, endDate);
        }

        public static DataTable GetWarningDataByID(int id, string userId, DateTime beginDate, DateTime endDate)
        {
            using (var service = new RegentWarehouse())
                return service.GetWarningDataByID(id, userId, beginDate, endDate);
        }
    }

    /// <summary>
    /// A user's rights and modules.
    /// </summary>
    public static class Right
    {
        public static DataSet GetUIModuleNetByRight(string userId, bool compatibleMode)
        {
            using (var service = new RegentWarehouse())
                return service.GetUIModuleNetByRight(userId, compatibleMode);
        }

        public static DataTable GetUserRight(string userId)
        {
            using (var service = new RegentWarehouse())
                return service.GetUserRight(userId);
        }
    }

    /// <summary>
    /// Generic table reads.
    /// </summary>
    public static class Generic
    {
        public static DataSet GetTableData(string tableName, string fields, string where)
        {
            // The option cache calls this with an empty filter and reads only Tables[0].
            using (var service = new WebServiceRegentGeneric())
                return service.GetTableData(tableName, fields, where);
        }
    }

    /// <summary>
    /// Receipt differences.
    /// </summary>
    public static class CompareProcess
    {
        public static DataTable GetCompareProcessData(DataSet conditions)
        {
            using (var service = new RegentWarehouse())
                return service.GetCompareProcessData(conditions);
        }
    }
}

namespace Torvoza.Com.Agent
{
    public static class Common
    {
        public static DateTime GetServerDate()
        {
            using (var service = new WebServiceRegentGeneric())
                return service.GetServerDate();
        }
    }
}
