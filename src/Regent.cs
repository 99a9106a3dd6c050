using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace Regent
{
    /// <summary>
    /// The signed-in session.
    /// </summary>
    public static class GlobalRegent
    {
        /// <summary>The signed-in user.</summary>
        public static GlobalRegentObject GlobalRegentObject { get; private set; }

        /// <summary>The customer mode option: set means the customer's own modules.</summary>
        public static string CustomerMathod { get; private set; }

        /// <summary>
        /// Signs the user in and loads the user's rights and the options. Stand-in for the
        /// sign-in service: there is no password.
        /// </summary>
        public static void SignIn(string userId)
        {
            GlobalRegentObject = new GlobalRegentObject(userId, new RightList(Torvoza.Fgs.Agent.Right.GetUserRight(userId)));
            Common.CacheManager.Clear();
            CustomerMathod = Common.CacheManager.GetOption("CustomerMathod");
        }
    }

    /// <summary>
    /// A signed-in user and the user's rights.
    /// </summary>
    public class GlobalRegentObject
    {
        public GlobalRegentObject(string userId, RightList rightList)
        {
            UserID = userId;
            RightListObject = rightList;
        }

        public string UserID { get; }

        public RightList RightListObject { get; }
    }

    /// <summary>
    /// A user's rights: rows of ModuleID and RightName.
    /// </summary>
    public class RightList
    {
        private readonly DataTable rights;

        public RightList(DataTable rights)
        {
            this.rights = rights;
        }

        /// <summary>True when the user has any right on the module (case-insensitive).</summary>
        public bool IsHaveModuleRight(string moduleId)
        {
            return IsHaveRight(moduleId, null);
        }

        /// <summary>True when the user has the named right on the module, or any right when the name is null.</summary>
        public bool IsHaveRight(string moduleId, string rightName)
        {
            return rights.Rows.Cast<DataRow>().Any(r => string.Equals(r["ModuleID"].ToString(), moduleId, StringComparison.OrdinalIgnoreCase)
                && (rightName == null || string.Equals(r["RightName"].ToString(), rightName, StringComparison.OrdinalIgnoreCase)));
        }
    }

    /// <summary>
    /// The signed-in user, as older code reads it.
    /// </summary>
    public static class GlobalObject
    {
        public static string UserID
        {
            get { return GlobalRegent.GlobalRegentObject.UserID; }
        }
    }

    /// <summary>
    /// Right checks on the signed-in user's right list.
    /// </summary>
    public static class AccessRightManager
    {
        /// <summary>Whether modules are listed for the older client.</summary>
        public static bool IsCompatibleMode { get; set; }

        public static bool IsHaveRight(string moduleId, string rightName)
        {
            return GlobalRegent.GlobalRegentObject.RightListObject.IsHaveRight(moduleId, rightName);
        }
    }
}

namespace Regent.Generic
{
    /// <summary>
    /// Null-safe conversions: null, DBNull and text that is no number give "" and 0.
    /// </summary>
    public static class GenericObject
    {
        public static string ConvertToString(this object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        public static int ConvertToInt(this object value)
        {
            int result;
            return int.TryParse(ConvertToString(value).Trim(), out result) ? result : 0;
        }

        /// <summary>True for a set flag: "1", "true", "Y" or true.</summary>
        public static bool IsCheck(object value)
        {
            string text = ConvertToString(value).Trim();
            return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("Y", StringComparison.OrdinalIgnoreCase);
        }
    }
}

namespace Regent.Common
{
    /// <summary>
    /// System options, fetched once from the server.
    /// </summary>
    public static class CacheManager
    {
        private static DataTable options;

        /// <summary>The option's value, "" when it is not set.</summary>
        public static string GetOption(string name)
        {
            if (options == null)
                options = Torvoza.Fgs.Agent.Generic.GetTableData("Option", "Name,Value", "").Tables[0];
            DataRow row = options.Rows.Cast<DataRow>().FirstOrDefault(r => r["Name"].ToString() == name);
            return row == null ? "" : Generic.GenericObject.ConvertToString(row["Value"]);
        }

        /// <summary>Drops the fetched options, so the next read fetches them again.</summary>
        public static void Clear()
        {
            options = null;
        }
    }

    /// <summary>
    /// Messages and module windows.
    /// </summary>
    public static class BusinessCommon
    {
        public static void ShowMessage(string text, string caption, MessageBoxIcon icon)
        {
            MessageBox.Show(text, caption, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// Opens a type of a module file in the program folder with the constructor of the given
        /// parameter types, as an MDI child; null with a message when the file is missing.
        /// </summary>
        public static Form OpenFormByCheckPlugin(string typeName, string fileName, Type[] types, object[] args, Form mdiParent)
        {
            string path = String.Format(@"{0}\{1}", Application.StartupPath, fileName);
            if (!File.Exists(path))
            {
                ShowMessage("模块文件 " + fileName + " 不存在", "提示", MessageBoxIcon.Exclamation);
                return null;
            }
            Type type = Assembly.LoadFile(path).GetType(typeName, true);
            var form = (Form)type.GetConstructor(types ?? Type.EmptyTypes).Invoke(args);
            form.MdiParent = mdiParent;
            form.Show();
            return form;
        }
    }

    /// <summary>
    /// Query conditions: a table of Name and Value rows.
    /// </summary>
    public static class Utility
    {
        public static DataSet GetFilterDataSet()
        {
            var data = new DataSet();
            DataTable table = data.Tables.Add("Filter");
            table.Columns.Add("Name");
            table.Columns.Add("Value", typeof(object));
            return data;
        }

        public static void AddFilter(string name, object value, DataTable table)
        {
            table.Rows.Add(name, value);
        }
    }
}

namespace Regent.Windows
{
    /// <summary>
    /// The product's grid.
    /// </summary>
    public class DataGridViewRegent : DevExpress.XtraGrid.GridControl
    {
    }

    public static class GridViewExtensions
    {
        /// <summary>
        /// Asks for a file and writes the view's columns under their captions and its shown rows
        /// as CSV (UTF-8 with BOM), which Excel opens.
        /// </summary>
        /// <param name="visibleColumnsOnly">Leave out hidden columns.</param>
        /// <param name="showMessage">Tell the user where the file went.</param>
        public static void GridViewExportToExcel(this GridView view, bool visibleColumnsOnly, bool showMessage)
        {
            using (var dialog = new SaveFileDialog { Filter = "Excel (*.csv)|*.csv", FileName = "业务提醒.csv" })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;
                var columns = view.Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Where(c => c.Visible || !visibleColumnsOnly).ToList();
                var text = new StringBuilder();
                text.AppendLine(string.Join(",", columns.Select(c => Quote(c.Caption))));
                for (int i = 0; i < view.RowCount; i++)
                    text.AppendLine(string.Join(",", columns.Select(c => Quote(Generic.GenericObject.ConvertToString(view.GetRowCellValue(i, c.FieldName))))));
                File.WriteAllText(dialog.FileName, text.ToString(), new UTF8Encoding(true));
                if (showMessage)
                    Common.BusinessCommon.ShowMessage("已导出到 " + dialog.FileName, "提示", MessageBoxIcon.Information);
            }
        }

        private static string Quote(string value)
        {
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
