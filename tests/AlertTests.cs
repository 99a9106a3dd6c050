/*
 * Drives the business-reminder window FormAlert end to end. Each test writes the server data,
 * opens the window, focuses grid rows, presses bar items or clicks cells, and then checks the
 * grids, the date pickers and any windows opened. Type rows are picked by index, so every Select
 * call relies on the order given in WithDocuments. The static flag of ShortagePlugin is the only
 * state shared between tests, and it stays off unless a test turns it on. The last test checks the
 * conversion helpers on their own.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Regent;
using Regent.Generic;
using Torvoza.Common;
using Xunit;

namespace Torvoza.Eip.Tests
{
    /// <summary>
    /// A customer's plugin: adds 缺货预警 (type 17) while a test enables it.
    /// </summary>
    public class ShortagePlugin : IAddStockAlertData
    {
        /// <summary>
        /// Static so the tests can switch a plugin instance they never construct. It must be reset
        /// after use, because other tests assert exact type lists that an extra row would change.
        /// </summary>
        public static bool Enabled;

        /// <summary>
        /// Returns the same three-column shape as the server's warning counts (ID, Caption,
        /// RecordCount) and ignores captionData and extra. When the flag is off the table is empty,
        /// so the window's type list stays as the server gives it.
        /// </summary>
        public DataSet GetIWarningCount(DataTable captionData, string userId, DateTime beginDate, DateTime endDate, object extra)
        {
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Caption");
            table.Columns.Add("RecordCount", typeof(int));
            if (Enabled)
                table.Rows.Add(17, "缺货预警", 1);
            return new DataSet { Tables = { table } };
        }

        /// <summary>
        /// Ignores the id, the dates and the flag: whatever type is asked for, one document with
        /// goods number G9001 comes back. PluginAddsItsTypeAndDocuments expects exactly that after
        /// focusing the plugin's row.
        /// </summary>
        public DataSet GetIWarningDataByID(int id, string userId, DateTime beginDate, DateTime endDate, object extra)
        {
            var table = new DataTable();
            table.Columns.Add("Goods_No");
            table.Rows.Add("G9001");
            return new DataSet { Tables = { table } };
        }
    }

    public class AlertTests : Ui
    {
        /// <summary>
        /// Expected type rows, each a caption and its document count, when only types with
        /// documents are listed. List positions are the indexes passed to Select below, e.g. 1 is
        /// 配货单未出货, 5 is 收货差异未处理, 6 is 即将失效促销单, 7 is 库存预警 and 8 is 采购交货预警.
        /// </summary>
        private static readonly string[] WithDocuments =
        {
            "订货单未配货 2", "配货单未出货 2", "渠道退货未收退货 1", "仓库调出未调入 1", "采购退货通知未出货 1",
            "收货差异未处理 2", "即将失效促销单 2", "库存预警 1", "采购交货预警 1"
        };

        /// <summary>
        /// Both pickers' dates without time, as "begin end", in the same form as Range.
        /// </summary>
        private static string Dates(Control alert)
        {
            return Find<DateEdit>(alert, "dteBegin").DateTime.Date.ToString("yyyy-MM-dd") + " " + Find<DateEdit>(alert, "dteEnd").DateTime.Date.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Offsets in days from Today, so Range(-3, 0) runs from three days ago through today.
        /// </summary>
        private static string Range(int begin, int end)
        {
            return Today.AddDays(begin).ToString("yyyy-MM-dd") + " " + Today.AddDays(end).ToString("yyyy-MM-dd");
        }

        [Fact]
        public void OpenListsTypesWithDocumentsAndTheFirstTypesDocuments()
        {
            WriteData();
            FormAlert alert = Open();
            // On open only types with documents are listed and the range defaults to three days
            // back. The first type's documents are already loaded without any focus change.
            Assert.Equal(WithDocuments, Rows(alert, "moduleGrid"));
            Assert.Equal(Range(-3, 0), Dates(alert));
            Assert.Equal(new[] { "单号", "订货类型", "单据日期", "渠道编号", "渠道简称", "数量" }, Headers(alert, "billDataGrid"));
            Assert.Equal(new[] { "DH2612110001", "DH2612140002" }, Rows(alert, "billDataGrid").Select(r => r.Split(' ')[0]));
        }

        [Fact]
        public void OpenWithCallersRangeCountsAndRow()
        {
            WriteData();
            GlobalRegent.SignIn("admin");
            var counts = new DataTable();
            counts.Columns.Add("ID", typeof(int));
            counts.Columns.Add("Caption");
            counts.Columns.Add("RecordCount", typeof(int));
            counts.Rows.Add(5, "订货单未配货", 9);
            counts.Rows.Add(7, "渠道退货未收退货", 9);
            // The counts of 9 passed in are not shown: the grid lists only the two passed types,
            // each with 1. The "1" focuses the second row, index 1, so billDataGrid holds that
            // type's document for the passed range.
            var alert = new FormAlert(Today.AddDays(-30), Today.AddDays(-2), counts, "1");
            alert.Show();
            Assert.Equal(new[] { "订货单未配货 1", "渠道退货未收退货 1" }, Rows(alert, "moduleGrid"));
            Assert.Equal(1, Cells(alert, "moduleGrid").CurrentRow.Index);
            Assert.Equal(Range(-30, -2), Dates(alert));
            // A document row begins with the action link text, followed by the bill number.
            Assert.StartsWith("马上操作 QT2612120001", Rows(alert, "billDataGrid").Single());
        }

        [Fact]
        public void BrowseTypesFetchesOnceAndSetsTheFilterPanel()
        {
            WriteData();
            FormAlert alert = Open();
            // The data changes after opening. Type 1 had 2 documents, so seeing 3 on first focus
            // shows that its documents are fetched when it is first focused, and that its type
            // row's count is updated from them.
            WriteData(data => data.Tables["Sorting"].Rows.Add("PH-NEW", "", Today));
            Select(alert, "moduleGrid", 1);
            Assert.Equal("配货单未出货 3", Rows(alert, "moduleGrid")[1]);
            Assert.Equal(3, Rows(alert, "billDataGrid").Length);

            // 采购交货预警 uses a forward window from today to two days ahead, with both pickers locked.
            // Its count becomes 2 under that window.
            Select(alert, "moduleGrid", 8);
            Assert.Equal(Range(0, 2), Dates(alert));
            Assert.Equal("采购交货预警 2", Rows(alert, "moduleGrid")[8]);
            Assert.False(Find<DateEdit>(alert, "dteBegin").Enabled || Find<DateEdit>(alert, "dteEnd").Enabled);

            // 库存预警 locks only the begin date, and 即将失效促销单 disables the whole filter panel.
            Select(alert, "moduleGrid", 7);
            Assert.False(Find<DateEdit>(alert, "dteBegin").Enabled);
            Assert.True(Find<DateEdit>(alert, "dteEnd").Enabled);
            Select(alert, "moduleGrid", 6);
            Assert.False(Find<TableLayoutPanel>(alert, "tableLayoutPanel1").Enabled);

            // The data is restored to its original 2 documents, yet type 1 still shows 3, so a
            // type already fetched is not read again on focus. Focusing it also restores the
            // default range and re-enables the panel.
            WriteData();
            Select(alert, "moduleGrid", 1);
            Assert.Equal(3, Rows(alert, "billDataGrid").Length);
            Assert.Equal(Range(-3, 0), Dates(alert));
            Assert.True(Find<TableLayoutPanel>(alert, "tableLayoutPanel1").Enabled);
        }

        [Fact]
        public void QueryRefetchesTheFocusedTypeWithThePickerDates()
        {
            WriteData();
            FormAlert alert = Open();
            // Query refetches only the focused type, using the pickers' dates. Moving begin to
            // yesterday leaves only DH2612140002, and the type row's count becomes 1.
            Find<DateEdit>(alert, "dteBegin").DateTime = Today.AddDays(-1);
            Press(alert, "bbiQuery");
            Assert.StartsWith("DH2612140002", Rows(alert, "billDataGrid").Single());
            Assert.Equal("订货单未配货 1", Rows(alert, "moduleGrid")[0]);
            Assert.Equal(Range(-1, 0), Dates(alert));
        }

        [Fact]
        public void OnlyWithDataHidesEmptyTypes()
        {
            WriteData();
            FormAlert alert = Open();
            // Unchecking lists every type, including zero-count ones such as 仓库收货未审核, ten in all.
            // Checking again returns to the filtered list.
            Find<CheckEdit>(alert, "checkEdit1").Checked = false;
            Assert.Contains("仓库收货未审核 0", Rows(alert, "moduleGrid"));
            Assert.Equal(10, Rows(alert, "moduleGrid").Length);
            Find<CheckEdit>(alert, "checkEdit1").Checked = true;
            Assert.Equal(WithDocuments, Rows(alert, "moduleGrid"));
        }

        [Fact]
        public void ExportWritesTheShownDocumentsUnderTheirCaptions()
        {
            WriteData();
            FormAlert alert = Open();
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            // The temporary path goes to Answer together with the press. The file is read and
            // deleted before the asserts, so a failing assert leaves no file behind.
            var messages = Answer(() => Press(alert, "bbiExport"), file);
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            // Quoted CSV: a header row of the grid captions plus the first type's two documents,
            // three lines in all.
            Assert.Equal("\"单号\",\"订货类型\",\"单据日期\",\"渠道编号\",\"渠道简称\",\"数量\"", lines[0]);
            Assert.StartsWith("\"DH2612110001\",\"期货\"", lines[1]);
            Assert.Equal(3, lines.Length);
            Assert.Equal(new[] { "已导出到 " + file }, messages);
        }

        [Fact]
        public void DoubleClickOpensTheDocumentsModuleWindow()
        {
            WriteData();
            FormAlert alert = Open();
            // The first type's two orders open OrdersForm in a mode that follows the order type
            // (期货 gives OrderFutures). Each later type opens its own window with the bill number,
            // and the purchase-return window takes the module id first.
            DoubleClick(alert, "billDataGrid", 0);
            DoubleClick(alert, "billDataGrid", 1);
            foreach (int type in new[] { 1, 2, 3, 4 })
            {
                Select(alert, "moduleGrid", type);
                DoubleClick(alert, "billDataGrid", 0);
            }
            Assert.Equal(new[]
            {
                "OrdersForm DH2612110001 OrderFutures", "OrdersForm DH2612140002 ReNewOrder", "SortingForm PH2612120001 AUDIT",
                "ShopDealereturnForm QT2612120001 AUDIT", "WareLoadOutForm DC2612140001", "WarePuRenoticeForm WPurchaseRtn CT2612110001"
            }, Opened(alert).Select(f => f.Text));
        }

        [Fact]
        public void DoubleClickWithoutTheModuleRightIsRefused()
        {
            WriteData();
            // clerk lacks the right on the first type's module, so the double-click only shows the
            // refusal and nothing opens.
            FormAlert alert = Open("clerk");
            Assert.Equal(new[] { "没有该模块权限" }, Answer(() => DoubleClick(alert, "billDataGrid", 0)));
            Assert.Empty(Opened(alert));
        }

        [Fact]
        public void ActionLinkOpensTheNextStepOrRefuses()
        {
            WriteData();
            FormAlert alert = Open();
            Select(alert, "moduleGrid", 1);
            // Column 0 is the action link, and on type 1 it opens the delivery window. The second
            // document, a retail order, is sent to another module with a message instead.
            ClickCell(alert, "billDataGrid", 0, 0);
            Assert.Equal(new[] { "零售订单请前往电商发货模块操作！" }, Answer(() => ClickCell(alert, "billDataGrid", 1, 0)));
            Select(alert, "moduleGrid", 2);
            ClickCell(alert, "billDataGrid", 0, 0);
            Select(alert, "moduleGrid", 3);
            ClickCell(alert, "billDataGrid", 0, 0);
            Assert.Equal(new[] { "WareDeliveryForm PH2612120001 DEFAULT", "WareReceiveReturnForm QT2612120001 DEFAULT", "WareLoadInForm DC2612140001 DEFAULT" },
                Opened(alert).Select(f => f.Text));

            // For clerk the link is refused for lack of the add right, and no window opens.
            alert = Open("clerk");
            Select(alert, "moduleGrid", 1);
            Assert.Equal(new[] { "没有该模块的新增权限,不允许操作" }, Answer(() => ClickCell(alert, "billDataGrid", 0, 0)));
            Assert.Empty(Opened(alert));
        }

        [Fact]
        public void DoubleClickOnAPromotionOpensItsTypeWindow()
        {
            WriteData();
            FormAlert alert = Open();
            // A promotion opens a form chosen by its promotion type, carrying the bill id and
            // titled 满额促销.
            Select(alert, "moduleGrid", 6);
            DoubleClick(alert, "billDataGrid", 0);
            var promotion = (Torvoza.Controls.FormBillNormalEx)Opened(alert).Single();
            Assert.Equal("PromoType1Form", promotion.GetType().Name);
            Assert.Equal("CX2612010001", promotion.BillID);
            Assert.Equal("满额促销", promotion.Text);
        }

        [Fact]
        public void DoubleClickOnAReceiptDifferenceOpensTheTreatmentWindow()
        {
            WriteData();
            FormAlert alert = Open();
            Select(alert, "moduleGrid", 5);
            // A difference opens a treatment window whose grid holds the bill's difference rows,
            // with G1001 and G1002 in the fourth column. The Selected column that the server adds
            // is kept out of the headers.
            DoubleClick(alert, "billDataGrid", 0);
            Form compare = Opened(alert).Single();
            Assert.Equal("差异处理", compare.Text);
            Assert.Equal(new[] { "G1001", "G1002" }, Rows(compare, "compareGrid").Select(r => r.Split(' ')[3]));
            Assert.DoesNotContain("Selected", Headers(compare, "compareGrid"));
        }

        [Fact]
        public void PluginAddsItsTypeAndDocuments()
        {
            WriteData();
            ShortagePlugin.Enabled = true;
            try
            {
                FormAlert alert = Open();
                // With the flag on, the plugin's row is appended after the server's nine types, so
                // it sits at index 9. The try/finally resets the flag even when an assert fails.
                Assert.Equal("缺货预警 1", Rows(alert, "moduleGrid").Last());
                Select(alert, "moduleGrid", 9);
                Assert.Equal(new[] { "G9001" }, Rows(alert, "billDataGrid"));
            }
            finally
            {
                ShortagePlugin.Enabled = false;
            }
        }

        [Fact]
        public void TooltipNamesTheOptionForPurchaseDelivery()
        {
            WriteData();
            FormAlert alert = Open();
            var button = Find<SimpleButton>(alert, "simplePopup");
            // The tooltip is a private field, read by reflection. Moving the mouse over the button
            // sets its text by the focused type: 采购交货预警 names its option, and type 0 gets an empty
            // text.
            var tip = (ToolTip)typeof(FormAlert).GetField("ttpSettings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(alert);
            Select(alert, "moduleGrid", 8);
            Raise(button, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));
            Assert.Equal("按系统选项【采购交货预警天数设置】取值", tip.GetToolTip(button));
            Select(alert, "moduleGrid", 0);
            Raise(button, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 0));
            Assert.Equal("", tip.GetToolTip(button));
        }

        [Fact]
        public void CloseClosesTheWindow()
        {
            WriteData();
            FormAlert alert = Open();
            Form main = alert.MdiParent;
            // Closing disposes the window and leaves the MDI parent with no children.
            Press(alert, "bbiClose");
            Assert.True(alert.IsDisposed);
            Assert.Empty(main.MdiChildren);
        }

        [Fact]
        public void MissingOptionsFallBackToThreeDays()
        {
            WriteData(data =>
            {
                // Blank option values must not break the date math. The general range falls back
                // to three days back, and 采购交货预警 still gets today to two days ahead.
                SetOption(data, "BusinessMsgDateLimit", "");
                SetOption(data, "PurchaseDeliveryDateAlert", "");
            });
            FormAlert alert = Open();
            Assert.Equal(Range(-3, 0), Dates(alert));
            Select(alert, "moduleGrid", 8);
            Assert.Equal(Range(0, 2), Dates(alert));
        }

        [Fact]
        public void CustomerModeChoosesTheCustomerModules()
        {
            // The same double-click succeeds in DoubleClickOpensTheDocumentsModuleWindow. With
            // CustomerMathod set to 1 it is refused for lack of a module right, so the option
            // changes the module checked for that type.
            WriteData(data => SetOption(data, "CustomerMathod", "1"));
            FormAlert alert = Open();
            Select(alert, "moduleGrid", 2);
            Assert.Equal(new[] { "没有该模块权限" }, Answer(() => DoubleClick(alert, "billDataGrid", 0)));
        }

        [Fact]
        public void ConversionsAreNullSafe()
        {
            // Null, DBNull and non-numeric text give 0 rather than throwing, and surrounding
            // spaces are trimmed before parsing. DBNull converts to an empty string. IsCheck
            // accepts "Y", true and "1" and rejects "0" and null.
            Assert.Equal(0, GenericObject.ConvertToInt(null));
            Assert.Equal(0, DBNull.Value.ConvertToInt());
            Assert.Equal(0, "三".ConvertToInt());
            Assert.Equal(12, " 12 ".ConvertToInt());
            Assert.Equal("", DBNull.Value.ConvertToString());
            Assert.True(GenericObject.IsCheck("Y") && GenericObject.IsCheck(true) && GenericObject.IsCheck("1"));
            Assert.False(GenericObject.IsCheck("0") || GenericObject.IsCheck(null));
        }
    }
}
