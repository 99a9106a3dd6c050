using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Torvoza.Common
{
    /// <summary>
    /// A customer's extra warning types, found at run time by PluginManager.
    /// </summary>
    public interface IAddStockAlertData
    {
        /// <summary>Extra types and counts (ID, Caption, RecordCount) in Tables[0].</summary>
        DataSet GetIWarningCount(DataTable captionData, string userId, DateTime beginDate, DateTime endDate, object extra);

        /// <summary>The documents of one extra type in Tables[0].</summary>
        DataSet GetIWarningDataByID(int id, string userId, DateTime beginDate, DateTime endDate, object extra);
    }

    /// <summary>
    /// A fetched document list with the range it was fetched for.
    /// </summary>
    public struct WarningDataStruct
    {
        public DateTime BeginDate;
        public DateTime EndDate;
        public DataTable WarningData;
    }

    /// <summary>
    /// How a bill window opens a bill.
    /// </summary>
    public enum HandleBillType
    {
        DEFAULT = 0,
        AUDIT = 1
    }
}

namespace PluginManager
{
    /// <summary>
    /// Finds customer plugins in the program's assemblies and the .dll files of its folder.
    /// </summary>
    public class PluginManager
    {
        /// <summary>
        /// A new instance of the first public class implementing the named interface, or null.
        /// </summary>
        public object GetPluginFunction(string interfaceName)
        {
            var files = Directory.GetFiles(Application.StartupPath, "*.dll").Select(Assembly.LoadFrom);
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Concat(files).Distinct())
            {
                if (assembly.IsDynamic)
                    continue;
                Type type = assembly.GetExportedTypes().FirstOrDefault(t => t.IsClass && !t.IsAbstract && t.GetInterface(interfaceName) != null);
                if (type != null)
                    return Activator.CreateInstance(type);
            }
            return null;
        }
    }
}
