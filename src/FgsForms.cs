using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Regent.Windows;
using Torvoza.Eip;

namespace Regent.FgsForms
{
    /// <summary>
    /// The main window: an MDI container that opens 业务提醒 on start.
    /// </summary>
    public class MainConsole : System.Windows.Forms.Form
    {
        public MainConsole()
        {
            IsMdiContainer = true;
            Text = "主控台 - " + GlobalRegent.GlobalRegentObject.UserID;
            ClientSize = new System.Drawing.Size(1000, 640);
            Load += (sender, e) => new FormAlert { MdiParent = this }.Show();
        }
    }

    /// <summary>
    /// 差异处理: the compare-process rows of a bill.
    /// </summary>
    public class FormDifferencesTreatment : Torvoza.Controls.Form
    {
        /// <param name="regentObject">The signed-in user.</param>
        /// <param name="data">The compare-process rows to treat.</param>
        /// <param name="isOpenedFromAlert">Opened from 业务提醒 for one bill.</param>
        public FormDifferencesTreatment(GlobalRegentObject regentObject, DataTable data, bool isOpenedFromAlert)
        {
            Text = "差异处理";
            var grid = new DataGridViewRegent { Name = "compareGrid", Dock = DockStyle.Fill, MainView = new GridView() };
            Controls.Add(grid);
            grid.DataSource = data;
        }
    }
}
