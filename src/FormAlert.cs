/*
 * Shows a two-pane reminder window: the left grid lists warning categories with their bill counts,
 * and the right grid lists the bills of the focused category for a date range. On load, the form
 * builds the caption table, fetches or receives the category counts, binds them, and then builds
 * the table that maps each category ID to a form assembly. Changing focus, changing the filter or
 * clicking Query calls QueryWarningData. That method fetches one category's rows, caches them by
 * category ID and binds them with captions taken from gridCaptionData. Double-clicking a bill, or
 * clicking its action link, looks up moduleAssembly by ID, checks the user's rights and opens the
 * matching business form under the same MDI parent.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Regent;
using Regent.Windows;
using DevExpress.Utils;
using Regent.Generic;
using Regent.Common;
using Torvoza.Fgs.Agent;
using Torvoza.Common;
using System.Threading;
using Torvoza.Com.Agent;
using Regent.FgsForms;
using Torvoza.Core;
using System.Linq;

namespace Torvoza.Eip
{
    public class FormAlert : Torvoza.Controls.Form
    {
        #region 初始化

        /// <summary>
        /// Maps a data column name (FieldName, the primary key) to the caption shown in the bill
        /// grid. The primary key lets Rows.Find look up a name and return null when no caption is
        /// known.
        /// </summary>
        private DataTable gridCaptionData = new DataTable();
        /// <summary>
        /// Holds the rows and date range already fetched for each category ID, so returning to a
        /// category rebinds it without another server call. Clicking Query removes the current
        /// entry to force a refetch.
        /// </summary>
        private readonly Dictionary<int, WarningDataStruct> cacheData = new Dictionary<int, WarningDataStruct>();

        /// <summary>
        /// DateTime.MinValue marks "not supplied by the caller"; QueryWarningModule replaces it
        /// with computed defaults.
        /// </summary>
        private DateTime defaultBeginDate = DateTime.MinValue;
        private DateTime defaultEndDate = DateTime.MinValue;

        /// <summary>
        /// ID of the category whose bills are bound in the right grid; it stays 0 until the first
        /// category is loaded, and the double-click handler ignores clicks while it is 0.
        /// </summary>
        private int currentID = 0;
        /// <summary>
        /// Lookup of category ID to module ID, assembly file, form type and bill handling mode,
        /// filled once by InitializeAssemblyData and keyed by ID.
        /// </summary>
        private readonly DataTable moduleAssembly = new DataTable();

        /// <summary>
        /// Set by the double-click handler from the focused promotion row and read by
        /// ConvertSPromoModuleID and OpenSPromoForm, so they must be filled before either is
        /// called.
        /// </summary>
        private string spromoModuleName = "";
        private string spromoFullTypeName = "";
        private PluginManager.PluginManager PluginManager = new PluginManager.PluginManager();
        /// <summary>
        /// Supplies the hover text of the small button beside the end date.
        /// </summary>
        private ToolTip ttpSettings = new ToolTip();

        private Torvoza.Fgs.Agent.FgsService.RegentWarehouse service;
        /// <summary>
        /// Date range of the last category query; it comes from the pickers, the defaults or the
        /// purchase delivery rule, depending on the caller.
        /// </summary>
        private DateTime beginDate;
        private DateTime endDate;
        /// <summary>
        /// Category list with ID, Caption and RecordCount columns; RecordCount is rewritten with
        /// the real row count each time a category is fetched.
        /// </summary>
        private DataTable warningModuleData;
        /// <summary>
        /// Focused row handle of the category grid, passed in by the caller as text.
        /// </summary>
        private string rowHandle;
        /// <summary>
        /// Promotion modules the user has rights to, loaded on the first query of category 13 and
        /// used to resolve promotion module IDs.
        /// </summary>
        private DataTable moduleData;
        /// <summary>
        /// Created on first use when a promotion bill is opened.
        /// </summary>
        private WebServiceRegentGeneric regentGeneric;
        private MainConsole mainConsole;
        #endregion

        #region 控件
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DataGridViewRegent moduleGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView moduleView;
        private DataGridViewRegent billDataGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView billDataView;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private DevExpress.XtraEditors.DateEdit dteEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.DateEdit dteBegin;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarButtonItem bbiQuery;
        private DevExpress.XtraBars.BarButtonItem bbiClose;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem bbiExport;
        private DevExpress.XtraEditors.SimpleButton simplePopup;
        #endregion

        #region 构造函数
        /// <summary>
        /// Leaves every default unset, so the Load handler computes the date range and asks the
        /// server for the category counts.
        /// </summary>
        public FormAlert()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lets the caller pass an existing date range and count table, for example when reopening
        /// the form. Load then skips the default dates and the count query, and tries to refocus
        /// the row given by RowHandle.
        /// </summary>
        public FormAlert(DateTime beginDate, DateTime endDate, DataTable data, string RowHandle)
        {
            InitializeComponent();
            this.defaultBeginDate = beginDate;
            this.defaultEndDate = endDate;
            this.warningModuleData = data;
            this.rowHandle = RowHandle;
        }
        #endregion

        /// <summary>
        /// True while the category grid is being bound, so the focus changes raised by the binding
        /// do not trigger a detail query.
        /// </summary>
        private bool bindingData = false;
        /// <summary>
        /// Order matters: handlers are attached first, and the caption table must exist before
        /// QueryWarningModule hands it to the plugin. BindingWarningModule fires the first detail
        /// query through focus and filter events, then builds moduleAssembly.
        /// </summary>
        private void FormAlert_Load(object sender, EventArgs e)
        {
            InitializeControl();
            InitializeGridCaptionData();
            QueryWarningModule();
            BindingWarningModule();
        }

        /// <summary>
        /// Fills in any missing default dates and the category counts, then merges in counts from
        /// an IAddStockAlertData plugin if one is registered.
        /// </summary>
        private void QueryWarningModule()
        {
            // With no supplied begin date, the end date defaults to the server's date with the
            // time removed.
            if (defaultBeginDate == DateTime.MinValue)
            {
                //设置默认截止时间为当前日期
                defaultEndDate = Torvoza.Com.Agent.Common.GetServerDate().Date;
            }

            if (defaultBeginDate == DateTime.MinValue)
            {
                //设置默认的开始时间为截止时间前若干天(默认3天)

                int days = 0;
                // The number of days comes from the BusinessMsgDateLimit option and falls back to
                // 3 when the option is empty.
                string cache = CacheManager.GetOption("BusinessMsgDateLimit");
                if (!string.IsNullOrEmpty(cache))
                    days = GenericObject.ConvertToInt(cache);
                else
                    days = 3;

                // Example: with the default of 3 days and an end date of today, the begin date is
                // three days before today at midnight. An option value of 0 makes begin and end
                // the same day.
                defaultBeginDate = defaultEndDate.AddDays(-days).Date;
            }

            // Counts passed in through the constructor are kept; only a missing table is fetched
            // for the current user and range.
            if (warningModuleData == null)
            {
                //查询单据数
                //通用预警
                warningModuleData = Warning.GetWarningCount(GlobalRegent.GlobalRegentObject.UserID, defaultBeginDate, defaultEndDate);
            }
            var pm = new PluginManager.PluginManager();
            //找客户的扩展菜单
            var obj = pm.GetPluginFunction(typeof(IAddStockAlertData).Name);
            if (obj != null)
            {
                var ctr = (IAddStockAlertData)obj;
                // The plugin receives the caption table and the same user and date range, and
                // returns its own category counts as the first table of a DataSet.
                var getData = ctr.GetIWarningCount(gridCaptionData, GlobalRegent.GlobalRegentObject.UserID, defaultBeginDate, defaultEndDate, null);
                // Merge adds the plugin's rows to the category table, so plugin categories appear
                // in the same list as the built-in ones.
                warningModuleData.Merge(getData.Tables[0]);
            }
        }

        /// <summary>
        /// Binds the category list and sets its headers, the pickers, the "only with data" filter
        /// and the restored focus, then builds moduleAssembly.
        /// </summary>
        private void BindingWarningModule()
        {
            // Binding moves the focused row; the flag makes gvModule_FocusedRowChanged ignore that
            // move.
            bindingData = true;
            moduleGrid.DataSource = warningModuleData;
            bindingData = false;
            // ID is kept in the data for lookups but hidden from the user.
            moduleView.Columns["ID"].Visible = false;
            moduleView.Columns["Caption"].Caption = "业务类型";
            moduleView.Columns["RecordCount"].Caption = "单据数";
            moduleView.BestFitColumns();
            dteBegin.DateTime = defaultBeginDate;
            dteEnd.DateTime = defaultEndDate;
            // If the box was not already checked, its handler applies the "RecordCount > 0" filter
            // and focuses the first row, which fires the first detail query.
            checkEdit1.Checked = true;
            // rowHandle is a row handle passed in by the caller as text, used to restore the row the
            // user had selected. An empty string keeps the grid's own focus.
            if (rowHandle != "")
            {
                moduleView.FocusedRowHandle = rowHandle.ConvertToInt();
            }
            InitializeAssemblyData();
        }

        /// <summary>
        /// Dropping the cached entry first makes QueryWarningData fetch again with the picker
        /// dates, rather than restoring the cached rows and dates.
        /// </summary>
        private void bbiQuery_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (cacheData.ContainsKey(currentID))
            {
                cacheData.Remove(currentID);
            }
            QueryWarningData(bbiQuery);
        }

        private void bbiExport_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            billDataView.GridViewExportToExcel(true, true);
        }

        private void bbiExit_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Toggles between showing only categories with bills and showing all of them.
        /// </summary>
        private void checkEdit1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkEdit1.Checked)
                moduleView.ActiveFilterString = "RecordCount > 0";
            else
                moduleView.ActiveFilterString = "";
            // Moving focus to the first visible row fires FocusedRowChanged when the row changes,
            // which loads that category's bills.
            moduleView.FocusedRowHandle = 0;
        }

        /// <summary>
        /// Adjusts which date pickers are enabled from the focused category's caption, then loads
        /// that category's bills with the default range.
        /// </summary>
        private void gvModule_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Ignores the focus moves that happen while BindingWarningModule assigns the data
            // source.
            if (bindingData) return;

            // For this category the whole filter panel is disabled, the help button included.
            if (moduleView.GetRowCellValue(e.FocusedRowHandle, "Caption").ConvertToString().Trim().Equals("即将失效促销单"))
            {
                tableLayoutPanel1.Enabled = false;
            }
            else
            {
                tableLayoutPanel1.Enabled = true;
            }
            // These categories ignore the begin date picker, so it is disabled.
            if (new List<string> { "库存预警", "店铺库存预警", "采购交货预警" }.Contains(moduleView.GetRowCellValue(e.FocusedRowHandle, "Caption").ConvertToString().Trim()))
                dteBegin.Enabled = false;
            else
                dteBegin.Enabled = true;
            // The purchase delivery category computes its own range in QueryWarningData, so the
            // end date picker is disabled as well.
            if (new List<string> { "采购交货预警" }.Contains(moduleView.GetRowCellValue(e.FocusedRowHandle, "Caption").ConvertToString().Trim()))
                dteEnd.Enabled = false;
            else
                dteEnd.Enabled = true;
            QueryWarningData(sender);
        }

        /// <summary>
        /// Changing the filter can move the focused row, so the bill grid is reloaded to match.
        /// </summary>
        private void moduleView_ColumnFilterChanged(object sender, EventArgs e)
        {
            QueryWarningData(sender);
        }

        /// <summary>
        /// Attaches the grid and checkbox handlers in code and locks column layout. The handlers
        /// are attached before the first binding, which is why bindingData is needed.
        /// </summary>
        private void InitializeControl()
        {
            billDataView.DoubleClick += gvUnPost_DoubleClick;
            moduleView.FocusedRowChanged += gvModule_FocusedRowChanged;
            moduleView.ColumnFilterChanged += moduleView_ColumnFilterChanged;
            checkEdit1.CheckedChanged += checkEdit1_CheckedChanged;
            moduleView.OptionsCustomization.AllowColumnMoving = false;
            moduleView.OptionsCustomization.AllowQuickHideColumns = false;
            billDataView.OptionsCustomization.AllowQuickHideColumns = false;
            // Overrides the designer setting so users can filter the bill list.
            billDataView.OptionsCustomization.AllowFilter = true;
        }

        /// <summary>
        /// Builds the ID-to-module table once. A second call would throw, because the columns would
        /// already exist. The IDs match the category IDs in warningModuleData; categories without a
        /// row here cannot be opened by double-click.
        /// </summary>
        private void InitializeAssemblyData()
        {
            string moduleid = "";
            moduleAssembly.Columns.Add("ID", typeof(int));
            moduleAssembly.Columns.Add("ModuleID");
            moduleAssembly.Columns.Add("FileName");
            moduleAssembly.Columns.Add("AssemblyType");
            //-1:不传类型
            //0:默认
            //1:待审核
            //2:准备中;
            moduleAssembly.Columns.Add("HandleBillType", typeof(int));
            // ID is the primary key, so Rows.Find(id) returns the single row for a category or
            // null.
            moduleAssembly.PrimaryKey = new[] { moduleAssembly.Columns["ID"] };
            // The CustomerMathod setting picks between the two prefixed module IDs. The same
            // choice is repeated for rows 4 and 7.
            moduleid = GenericObject.IsCheck(GlobalRegent.CustomerMathod) ? "CMoveOut" : "LMoveOut";
            moduleAssembly.Rows.Add(new object[] { 1, moduleid, "Torvoza.Eip.ShopLoadOut.dll", "Torvoza.Eip.ShopLoadOutForm", 1 });
            moduleid = "Wout";
            moduleAssembly.Rows.Add(new object[] { 2, moduleid, "Torvoza.Eip.WareDelivery.dll", "Torvoza.Eip.WareDeliveryForm", 1 });
            moduleid = "Renotice";
            moduleAssembly.Rows.Add(new object[] { 3, moduleid, "Torvoza.Eip.Renotice.dll", "Torvoza.Eip.RenoticeForm", 1 });
            moduleid = GenericObject.IsCheck(GlobalRegent.CustomerMathod) ? "CMoveOut" : "LMoveOut";
            moduleAssembly.Rows.Add(new object[] { 4, moduleid, "Torvoza.Eip.ShopApplyOut.dll", "Torvoza.Eip.ShopApplyOutForm", -1 });
            moduleid = "ReNewOrder";
            moduleAssembly.Rows.Add(new object[] { 5, moduleid, "Torvoza.Eip.Orders.dll", "Torvoza.Eip.OrdersForm", 2 });
            moduleid = "WSorting";
            moduleAssembly.Rows.Add(new object[] { 6, moduleid, "Torvoza.Eip.Sorting.dll", "Torvoza.Eip.SortingForm", 1 });
            moduleid = GenericObject.IsCheck(GlobalRegent.CustomerMathod) ? "CShopRtn" : "LShopRtn";
            moduleAssembly.Rows.Add(new object[] { 7, moduleid, "Torvoza.Eip.ShopDealereturn.dll", "Torvoza.Eip.ShopDealereturnForm", 1 });//渠道退货

           
            moduleid = "WMoveOut";
            moduleAssembly.Rows.Add(new object[] { 8, moduleid, "Torvoza.Eip.WareLoadOut.dll", "Torvoza.Eip.WareLoadOutForm", -1 });//仓库调出
            moduleid = "ApplyOut";
            moduleAssembly.Rows.Add(new object[] { 9, moduleid, "Torvoza.Eip.ApplyOut.dll", "Torvoza.Eip.ApplyOutForm", -1 });//仓库调拨
            moduleid = "WReceipt";
            moduleAssembly.Rows.Add(new object[] { 10, moduleid, "Torvoza.Eip.WareArrival.dll", "Torvoza.Eip.WareArrivalForm", -1 });//仓库收货
            moduleid = "WPurchaseRtn";
            moduleAssembly.Rows.Add(new object[] { 11, moduleid, "Torvoza.Eip.WarePuRenotice.dll", "Torvoza.Eip.WarePuRenoticeForm", -1 });
            moduleid = "CompareProcess";
            moduleAssembly.Rows.Add(new object[] { 12, moduleid, "Torvoza.Eip.Subscription.dll", "Torvoza.Eip.SubscriptionForm", -1 });

            // The promotion row has no file or type: promotion bills are opened through
            // OpenSPromoForm, which picks the form type from the bill row.
            moduleAssembly.Rows.Add(new object[] { 13, "Spromo", "", "", -1 });//促销
            moduleAssembly.Rows.Add(new object[] { 15, "ShopArrivalBySupply", "Torvoza.Eip.ShopArrival.dll", "Torvoza.Eip.ShopArrivalForm", -1 });
            moduleAssembly.Rows.Add(new object[] { 18, "WPurchase", "Torvoza.Eip.Purchase.dll", "Torvoza.Eip.PurchaseForm", -1 });
            moduleAssembly.Rows.Add(new object[] { 117, "CPayment", "Torvoza.Eip.Payment.dll", "Torvoza.Eip.PaymentForm", -1 });
            moduleAssembly.Rows.Add(new object[] { 118, "Subscription", "Torvoza.Eip.Payment.dll", "Torvoza.Eip.PaymentForm", -1 });
            moduleAssembly.Rows.Add(new object[] { 119, "SubscriptionCF", "Torvoza.Eip.SubscriptionCF.dll", "Torvoza.Eip.SubscriptionCFForm", -1 });
            moduleAssembly.Rows.Add(new object[] { 120, "CreditShort", "Torvoza.Eip.CreditShort.dll", "Torvoza.Eip.CreditShortForm", -1 });
            moduleAssembly.Rows.Add(new object[] { 121, "Renotice", "Torvoza.Eip.Renotice.dll", "Torvoza.Eip.RenoticeForm", -1 });
            moduleid = "WPurchase";
            moduleAssembly.Rows.Add(new object[] { 122, moduleid, "Torvoza.Eip.Purchase.dll", "Torvoza.Eip.PurchaseForm", -1 });
            moduleAssembly.Rows.Add(new object[] { 123, "Arrival", "Torvoza.Eip.WareArrival.dll", "Torvoza.Eip.WareArrivalForm", -1 });
            moduleAssembly.Rows.Add(new object[] { 124, "WReturn", "Torvoza.Eip.WareReceiveReturn.dll", "Torvoza.Eip.WareReceiveReturnForm", -1 });//渠道退货
            moduleAssembly.Rows.Add(new object[] { 125, "WMoveIn", "Torvoza.Eip.WareLoadIn.dll", "Torvoza.Eip.WareLoadInForm", -1 });//仓库调入
        }

        /// <summary>
        /// Fills the FieldName-to-caption table; each FieldName may appear only once, because of
        /// the primary key, although several names can share a caption.
        /// </summary>
        private void InitializeGridCaptionData()
        {
            gridCaptionData.Columns.Add("FieldName");
            gridCaptionData.Columns.Add("Caption");
            gridCaptionData.PrimaryKey = new[] { gridCaptionData.Columns["FieldName"] };
            gridCaptionData.Rows.Add(new object[] { "ShopToutID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "DeliveryID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "RenoticeID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "ShopApplyoutID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "OrderID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "SortingID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "DealeReturnID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "ApplyOutID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "ArrivalID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "PuRenoticeID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "Purchase_ID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "Manual_ID", "手工单号" });
            gridCaptionData.Rows.Add(new object[] { "BillDate", "单据日期" });
            gridCaptionData.Rows.Add(new object[] { "Deliver_Date", "交货日期" });
            gridCaptionData.Rows.Add(new object[] { "Explain", "说明" });
            gridCaptionData.Rows.Add(new object[] { "PurOweQty", "采购欠数" });
            gridCaptionData.Rows.Add(new object[] { "Warehouse_No", "仓库编号" });
            gridCaptionData.Rows.Add(new object[] { "Warehouse_Na", "仓库名称" });
            gridCaptionData.Rows.Add(new object[] { "TOutWarehouse_No", "调出仓库编号" });
            gridCaptionData.Rows.Add(new object[] { "TOutWarehouse_Na", "调出仓库名称" });
            gridCaptionData.Rows.Add(new object[] { "ToWarehouse_No", "调入仓库编号" });
            gridCaptionData.Rows.Add(new object[] { "ToWarehouse_Na", "调入仓库名称" });
            gridCaptionData.Rows.Add(new object[] { "TinWarehouse_No", "调入仓库编号" });
            gridCaptionData.Rows.Add(new object[] { "TinWarehouse_Na", "调入仓库名称" });
            gridCaptionData.Rows.Add(new object[] { "Supply_No", "供应商编号" });
            gridCaptionData.Rows.Add(new object[] { "Supply_Abv", "供应商简称" });
            gridCaptionData.Rows.Add(new object[] { "Customer_ID", "渠道编号" });
            gridCaptionData.Rows.Add(new object[] { "Abbrev", "渠道简称" });
            gridCaptionData.Rows.Add(new object[] { "TOutShop", "调出渠道编号" });
            gridCaptionData.Rows.Add(new object[] { "TOutShopAbbrev", "调出渠道简称" });
            gridCaptionData.Rows.Add(new object[] { "TInShop", "调入渠道编号" });
            gridCaptionData.Rows.Add(new object[] { "TInShopAbbrev", "调入渠道简称" });
            gridCaptionData.Rows.Add(new object[] { "Operator", "操作员" });
            gridCaptionData.Rows.Add(new object[] { "UserName", "操作员姓名" });
            gridCaptionData.Rows.Add(new object[] { "Quantity", "数量" });
            gridCaptionData.Rows.Add(new object[] { "BillName", "单据名称" });
            gridCaptionData.Rows.Add(new object[] { "BillID", "单号" });
            gridCaptionData.Rows.Add(new object[] { "OutItemID", "出货方编号" });
            gridCaptionData.Rows.Add(new object[] { "OutItemName", "出货方名称" });
            gridCaptionData.Rows.Add(new object[] { "InItemID", "收货方编号" });
            gridCaptionData.Rows.Add(new object[] { "InItemName", "收货方名称" });
            gridCaptionData.Rows.Add(new object[] { "Goods_No", "货号" });
            gridCaptionData.Rows.Add(new object[] { "Goods_Name", "货品名称" });
            gridCaptionData.Rows.Add(new object[] { "ColorID", "颜色编号" });
            gridCaptionData.Rows.Add(new object[] { "Color", "颜色说明" });
            gridCaptionData.Rows.Add(new object[] { "Long", "内长" });
            gridCaptionData.Rows.Add(new object[] { "Size", "尺码" });
            gridCaptionData.Rows.Add(new object[] { "OutQuantity", "原单数" });
            gridCaptionData.Rows.Add(new object[] { "InQuantity", "实收数" });
            gridCaptionData.Rows.Add(new object[] { "CompareQuantity", "差异数" });
            gridCaptionData.Rows.Add(new object[] { "ProcessMode", "处理方式" });
            gridCaptionData.Rows.Add(new object[] { "ProcessBillID", "处理单号" });
            gridCaptionData.Rows.Add(new object[] { "IsProcessed", "是否处理" });
            gridCaptionData.Rows.Add(new object[] { "Remark", "备注" });
            gridCaptionData.Rows.Add(new object[] { "OrderType", "订货类型" });
            gridCaptionData.Rows.Add(new object[] { "SPromoID", "促销单号" });
            gridCaptionData.Rows.Add(new object[] { "SPromoType", "促销类型" });
            gridCaptionData.Rows.Add(new object[] { "TakeEffectDate", "生效日期" });
            gridCaptionData.Rows.Add(new object[] { "LapseDate", "失效日期" });
            gridCaptionData.Rows.Add(new object[] { "ScBackstoreApplyID", "维修退仓申请单" });
            gridCaptionData.Rows.Add(new object[] { "ScBackstoreApplyDate", "维修退仓申请日期" });
            gridCaptionData.Rows.Add(new object[] { "OperatorName", "操作员姓名" });
            gridCaptionData.Rows.Add(new object[] { "ChannelID", "项目编号" });
            gridCaptionData.Rows.Add(new object[] { "ChannelName", "项目名称" });
            gridCaptionData.Rows.Add(new object[] { "ChannelType", "项目类型" });
            gridCaptionData.Rows.Add(new object[] { "LowerLimit", "预警下限" });
            gridCaptionData.Rows.Add(new object[] { "UpperLimit", "预警上限" });
            gridCaptionData.Rows.Add(new object[] { "StockQuantity", "库存" });
            gridCaptionData.Rows.Add(new object[] { "StockAlertType", "预警类型" });
            gridCaptionData.Rows.Add(new object[] { "BillType", "单据类型" });
            gridCaptionData.Rows.Add(new object[] { "OChannelID", "发货方编号" });
            gridCaptionData.Rows.Add(new object[] { "OChannelName", "发货方名称" });
            gridCaptionData.Rows.Add(new object[] { "IChannelID", "收货方编号" });
            gridCaptionData.Rows.Add(new object[] { "IChannelName", "收货方名称" });
            gridCaptionData.Rows.Add(new object[] { "Amount", "金额" });
            gridCaptionData.Rows.Add(new object[] { "InputOperator", "制单人" });
        }

        /// <summary>
        /// Works out the date range for the focused category, then binds its bills from the cache
        /// or from the server. The result is cached, and the category's RecordCount is set to the
        /// number of rows returned.
        /// </summary>
        private void QueryWarningData(object sender)
        {
            // With no focused category, for example when the filter hides every row, there is
            // nothing to query.
            var moduleViewFocusedRow = moduleView.GetFocusedDataRow();
            if (moduleViewFocusedRow == null)
                return;
            //业务模块
            if (new List<string> { "采购交货预警" }.Contains(moduleView.GetRowCellValue(moduleView.FocusedRowHandle, "Caption").ConvertToString().Trim()))
            {
                // Purchase delivery uses a forward window from today. With the option missing or
                // 0, day is 3, so the range is today to today plus 2 days, three days inclusive.
                int day = CacheManager.GetOption("PurchaseDeliveryDateAlert").ConvertToInt();
                if (day == 0)
                    day = 3;
                var beginCurrentDate = Com.Agent.Common.GetServerDate().Date;
                beginDate = beginCurrentDate;
                endDate = beginCurrentDate.AddDays(day - 1);
            }
            else
            {
                // Only the Query button applies the pickers; focus and filter changes reset to the
                // default range.
                if (sender.Equals(bbiQuery))
                {
                    beginDate = dteBegin.DateTime;
                    endDate = dteEnd.DateTime;

                }
                else
                {
                    beginDate = defaultBeginDate;
                    endDate = defaultEndDate;
                }
            }

            // The category grid's ID column must hold an int for this cast.
            currentID = (int)moduleViewFocusedRow["ID"];
            // A cached category restores the dates it was fetched with into the pickers, so the
            // computed range above is not used.
            if (cacheData.ContainsKey(currentID))
            {
                //缓存有该数据集则读出用于绑定
                dteBegin.DateTime = cacheData[currentID].BeginDate;
                dteEnd.DateTime = cacheData[currentID].EndDate;
                BindingWarningData(cacheData[currentID].WarningData, currentID);
            }
            else
            {
                // Category 13 needs the promotion module list, which is loaded once and kept for
                // later double-clicks.
                if (currentID == 13)//促销
                {
                    if (moduleData == null)
                    {
                        // Keeps only the modules from the promotion assembly; ToTable copies the
                        // filtered view into a separate table.
                        DataTable dt = Torvoza.Fgs.Agent.Right.GetUIModuleNetByRight(GlobalObject.UserID, AccessRightManager.IsCompatibleMode).Tables[0];
                        dt.DefaultView.RowFilter = @"FileName = 'Torvoza.Eip.Promotion.dll'";
                        moduleData = dt.DefaultView.ToTable();
                    }
                }
                dteBegin.DateTime = beginDate;
                dteEnd.DateTime = endDate;

                var data = new WarningDataStruct();

                data.BeginDate = beginDate;
                data.EndDate = endDate;
                var pm = new PluginManager.PluginManager();
                //找客户的扩展菜单
                var obj = pm.GetPluginFunction(typeof(IAddStockAlertData).Name);
                //缺货预警带一个参数
                if (obj != null && currentID == 17)
                {
                    var ctr = (IAddStockAlertData)obj;
                    var getData = ctr.GetIWarningDataByID(currentID, GlobalRegent.GlobalRegentObject.UserID, beginDate, endDate, null);
                    data.WarningData = getData.Tables[0];
                }
                else
                {
                    data.WarningData = Warning.GetWarningDataByID(currentID,
                                                         GlobalRegent.GlobalRegentObject.UserID,
                                                         beginDate,
                                                         endDate);
                }
                // Add throws if the key already exists. This branch only runs when the cache lacks
                // currentID, and bbiQuery removes the entry beforehand.
                cacheData.Add(currentID, data);
                // The count shown in the category list is replaced with the number of rows just
                // fetched, so it matches the bill grid.
                moduleView.GetFocusedDataRow()["RecordCount"] = data.WarningData.Rows.Count;

                BindingWarningData(data.WarningData, currentID);
            }
            // Applies category-specific header hints once the columns exist.
            GridViewColumnsPopupSetting(currentID);
        }

        /// <summary>
        /// Binds a table to the bill grid without an action column and renames each column whose
        /// FieldName has an entry in gridCaptionData. Columns without an entry keep their field
        /// name.
        /// </summary>
        private void BindingWarningData(DataTable data)
        {
            billDataView.BeginUpdate();
            billDataView.Columns.Clear();
            billDataGrid.DataSource = data;
            string caption = "";
            DataRow r;
            for (int i = 0; i < billDataView.Columns.Count; i++)
            {
                caption = billDataView.Columns[i].FieldName;
                // Find returns null for columns without a caption entry, and those are left
                // unchanged.
                r = gridCaptionData.Rows.Find(caption);
                if (r != null)
                {
                    billDataView.Columns[caption].Caption = r["Caption"].ToString();
                }
            }

            // Turning off auto width lets BestFitColumns size each column to its content instead
            // of squeezing all of them into the grid width.
            billDataView.OptionsView.ColumnAutoWidth = false;
            billDataView.BestFitColumns();
            billDataView.EndUpdate();
        }
        /// <summary>
        /// 绑定数据 处理操作类型预警
        /// </summary>
        /// <param name="data">数据集</param>
        /// <param name="CurrentID">当前类型</param>
        private void BindingWarningData(DataTable data, int CurrentID)
        {
            // The switch reads the currentID field; every call shown passes that same field as
            // CurrentID, so the two agree.
            bool isAction = false;
            billDataView.BeginUpdate();
            billDataView.Columns.Clear();
            switch (currentID)
            {
                case 5:
                    isAction = false;
                    break;
                case 6:
                case 7:
                case 8:
                    // The check matters because a cached table is the same object bound again;
                    // without it, revisiting the category would try to add a second Action column
                    // and throw.
                    if (!data.Columns.Contains("Action"))
                    {
                        //添加操作列
                        var colAction = data.Columns.Add("Action");
                        // Putting Action first shifts the bill number into the grid's second
                        // column, which is why the handlers for 6, 7 and 8 read Columns[1].
                        colAction.SetOrdinal(0);
                        //数据行添加默认值
                        foreach (DataRow dr in data.Rows)
                        {
                            dr["Action"] = "马上操作";
                        }
                    }
                    isAction = true;
                    break;
                default:
                    isAction = false;
                    break;
            }

            // Setting the source to null before assigning it means rebinding the same cached table
            // still rebuilds the columns cleared above.
            billDataGrid.DataSource = null;
            billDataGrid.DataSource = data;
            string caption = "";
            DataRow r;
            for (int i = 0; i < billDataView.Columns.Count; i++)
            {
                caption = billDataView.Columns[i].FieldName;
                r = gridCaptionData.Rows.Find(caption);
                if (r != null)
                {
                    billDataView.Columns[caption].Caption = r["Caption"].ToString();
                }
            }

            // Only the Action column is editable, so that its link can be clicked; every other
            // cell stays read-only.
            if (isAction)
            {
                //对操作列设置可编辑
                billDataView.OptionsBehavior.Editable = true;
                billDataView.Columns["Action"].Caption = "操作";
                foreach (DevExpress.XtraGrid.Columns.GridColumn item in billDataView.Columns)
                {
                    if (item.FieldName == "Action")
                        item.OptionsColumn.AllowEdit = true;
                    else
                        item.OptionsColumn.AllowEdit = false;
                }
                // A new hyperlink editor and click handler are created on each bind that has an
                // action column.
                var riHyperLinkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
                riHyperLinkEdit.Click += new EventHandler(riHyperLinkEdit_Click);
                billDataView.Columns["Action"].ColumnEdit = riHyperLinkEdit;
                billDataView.BestFitColumns();
            }
            else
            {
                billDataView.OptionsBehavior.Editable = false;
            }

            billDataView.OptionsView.ColumnAutoWidth = false;
            billDataView.BestFitColumns();
            billDataView.EndUpdate();
        }
        /// <summary>
        /// 有操作类型预警 点击操作执行方法
        /// </summary>
        private void riHyperLinkEdit_Click(object sender, EventArgs e)
        {
            // Maps the focused category to the moduleAssembly row of the form that carries out the
            // action: 6 to row 2, 7 to row 124, 8 to row 125. Any other category leaves id at 0,
            // Find returns null, and the click does nothing.
            int id = 0;
            switch (currentID)
            {
                case 6:
                    #region 马上配货
                    id = 2;
                    #endregion
                    break;
                case 7:
                    #region 马上退货
                    id = 124;
                    #endregion
                    break;
                case 8:
                    #region 马上调入
                    id = 125;
                    #endregion
                    break;
                default:
                    break;
            }

            DataRow row = moduleAssembly.Rows.Find(id);
            if (row == null)
                return;
            //业务模块
            string modulename = row["ModuleID"].ToString().ToLower();

            #region 权限验证
            //没有模块权直接返回
            if (!GlobalRegent.GlobalRegentObject.RightListObject.IsHaveModuleRight(modulename))
            {
                // Reached when the user has no access to the module. The AddNew check below runs
                // only after this passes; either failure ends the click without opening a form.
                BusinessCommon.ShowMessage("没有该模块权限,不允许操作", "提示", MessageBoxIcon.Asterisk);
                return;
            }
            //如果没有新增权限 则不允许操作
            if (!AccessRightManager.IsHaveRight(modulename, "AddNew"))
            {
                BusinessCommon.ShowMessage("没有该模块的新增权限,不允许操作", "提示", MessageBoxIcon.Asterisk);
                return;
            }
            #endregion

            // The assembly file is expected in the application's startup folder; Assembly.LoadFile
            // throws if it is missing.
            string filename = String.Format(@"{0}\{1}", Application.StartupPath, row["FileName"]);
            Assembly.LoadFile(filename);
            Type[] types = null;
            object[] param = null;
            // Column 0 is the inserted Action column, so the bill number sits in column 1.
            string billid = billDataView.GetFocusedRowCellValue(billDataView.Columns[1]).ToString();
            switch (currentID)
            {
                case 5:
                    ShowWaitMsg("订货单未配货");
                    break;
                case 6:
                    #region 
                    //如果是零售订单不能让他跳转
                    var type = Torvoza.Fgs.Agent.Generic.GetTableData("Sorting", "*", " AND SortingID = '" + billid.Replace("'", "''") + "' AND ISNULL(RetailOrderID,'') <> ''").Tables[0];
                    // The SortingID is inserted as a quoted SQL literal with single quotes
                    // doubled. A Sorting row with that ID and a non-empty RetailOrderID means a
                    // retail order, which is sent to another module instead.
                    if (type.Rows.Count > 0)
                    {
                        BusinessCommon.ShowMessage("零售订单请前往电商发货模块操作！", "提示", MessageBoxIcon.Asterisk);
                        return;
                    }
                    #endregion
                    ShowWaitMsg("配货单未出货");
                    // Forms opened from an action link take a bill ID and HandleBillType.DEFAULT,
                    // whereas double-click opens use AUDIT or the bill ID alone.
                    types = new[] { typeof(string), typeof(HandleBillType) };
                    param = new object[] { billid, HandleBillType.DEFAULT };
                    break;
                case 7:
                    ShowWaitMsg("渠道退货未收退货");
                    types = new[] { typeof(string), typeof(HandleBillType) };
                    param = new object[] { billid, HandleBillType.DEFAULT };
                    break;
                case 8:
                    ShowWaitMsg("仓库调出未调入");
                    types = new[] { typeof(string), typeof(HandleBillType) };
                    param = new object[] { billid, HandleBillType.DEFAULT };
                    break;
                default:
                    break;
            }
            // The type array and the argument array are passed together, so they must match in
            // count and order.
            BusinessCommon.OpenFormByCheckPlugin(row["AssemblyType"].ToString(),
                                                 row["FileName"].ToString(),
                                                 types, param, this.MdiParent);
        }

        /// <summary>
        /// Shows a wait dialog, blocks the UI thread for one second, then closes it when the using
        /// block disposes it.
        /// </summary>
        private void ShowWaitMsg(string Msg)
        {
            using (var wait = new WaitDialogForm(Msg, "正在加载,请稍候..."))
            {
                Thread.Sleep(1000);
            }
        }

        private void gvUnPost_DoubleClick(object sender, EventArgs e)
        {
            // A handle below 0 means the focus is not on a data row, and currentID 0 means no
            // category has been loaded yet.
            if (currentID == 0 || billDataView.FocusedRowHandle < 0)
                return;

            // Categories without a moduleAssembly row, such as those supplied by a plugin, cannot
            // be opened this way.
            DataRow row = moduleAssembly.Rows.Find(currentID);
            if (row == null)
                return;

            string moduleid = "";
            string moduleName = row["ModuleID"].ToString().ToLower();

            //促销模块

            if (moduleName == "spromo")
            {
                // SPromoType is expected to hold a type token and a module name separated by a
                // space. For example, "X Y" gives the type Torvoza.Eip.PromoTypeXForm and the
                // window text Y. A value with no space makes types[1] throw.
                string sproType = billDataView.GetFocusedRowCellValue("SPromoType").ToString();
                if (sproType != null)
                {
                    string[] types = sproType.Split(' ');
                    spromoFullTypeName = "Torvoza.Eip.PromoType" + types[0] + "Form";
                    spromoModuleName = types[1];
                }
                // moduleData was loaded when category 13 was first queried, so it is already
                // present whenever a promotion bill is shown.
                moduleid = ConvertSPromoModuleID(moduleName);
            }

            // Promotion bills are checked against the specific promotion module found above, and
            // all other bills against their category's module.
            if (!GlobalRegent.GlobalRegentObject.RightListObject.IsHaveModuleRight(moduleid == "" ? moduleName : moduleid))
            {
                BusinessCommon.ShowMessage("没有该模块权限", "提示", MessageBoxIcon.Exclamation);
                return;
            }
            if (moduleName == "compareprocess")
            {
                OpenCompareForm();
            }
            //促销明细
            else if (moduleName == "spromo")
            {
                OpenSPromoForm();
            }
            else
            {
                //业务模块打开
                OpenModuleForm(row);
            }
        }

        //促销模块的modleid
        private string ConvertSPromoModuleID(string moduleID)
        {
            // Case-insensitive, so the lower-cased "spromo" from the caller matches. Other IDs are
            // returned unchanged.
            if (!moduleID.Equals("SPromo", StringComparison.OrdinalIgnoreCase))
                return moduleID;

            // Finds the promotion module whose FullTypeName equals the form type taken from the
            // bill. If none matches, the generic ID is returned and the rights check uses it.
            DataRow[] result = moduleData.Select(@"FullTypeName = '" + spromoFullTypeName + "'");

            if (result.Length == 0)
                return moduleID;
            else
                return result[0]["ModuleID"].ToString();
        }

        //加载差异处理form
        private void OpenCompareForm()
        {
            // Builds the comparison query from the focused bill's BillID and BillName and the date
            // part of both pickers, then opens the differences form with the result.
            DataSet queryCompareCondition = Utility.GetFilterDataSet();
            Utility.AddFilter("BillID", GenericObject.ConvertToString(billDataView.GetFocusedRowCellValue("BillID")), queryCompareCondition.Tables[0]);
            Utility.AddFilter("BillName", GenericObject.ConvertToString(billDataView.GetFocusedRowCellValue("BillName")), queryCompareCondition.Tables[0]);
            Utility.AddFilter("beginDate", dteBegin.DateTime.Date, queryCompareCondition.Tables[0]);
            Utility.AddFilter("endDate", dteEnd.DateTime.Date, queryCompareCondition.Tables[0]);
            DataTable data = CompareProcess.GetCompareProcessData(queryCompareCondition);
            // The Selected column is removed before the table is handed to
            // FormDifferencesTreatment.
            if (data.Columns.Contains("Selected"))
            {
                data.Columns.Remove("Selected");
            }

            FormDifferencesTreatment compare = new FormDifferencesTreatment(GlobalRegent.GlobalRegentObject, data, true);
            compare.MdiParent = MdiParent;
            compare.Show();
        }

        /// <summary>
        /// Sets the hover text from the focused category on every mouse move; categories other than
        /// purchase delivery get an empty tip.
        /// </summary>
        private void simplePopup_MouseMove(object sender, MouseEventArgs e)
        {
            string curTip = string.Empty;
            string calcTypeName = moduleView.GetRowCellValue(moduleView.FocusedRowHandle, "Caption").ConvertToString().Trim();
            if (calcTypeName.Equals("采购交货预警"))
                curTip = "按系统选项【采购交货预警天数设置】取值";

            ttpSettings.SetToolTip(simplePopup, curTip);
        }

        private void OpenSPromoForm()
        {
            // Quietly does nothing if the promotion assembly is absent from the startup folder.
            string filename = Application.StartupPath + @"\Torvoza.Eip.Promotion.dll";
            if (!File.Exists(filename))
                return;

            Assembly assembly = Assembly.LoadFile(filename);
            if (assembly == null)
                return;

            if (regentGeneric == null)
                regentGeneric = new WebServiceRegentGeneric();

            // Promotion bills have no Action column, so the bill ID is in the first column.
            string billId = this.billDataView.GetFocusedRowCellValue(this.billDataView.Columns[0]).ToString();

            // Creates the form by its type name, ignoring case. The type must derive from
            // FormBillNormalEx or the cast throws, and an unknown type name gives null, which
            // skips the show.
            Form mf = (Torvoza.Controls.FormBillNormalEx)assembly.CreateInstance(spromoFullTypeName, true, BindingFlags.Default, null, null, null, null);
            if (mf != null)
            {
                // The form type must expose a public settable BillID property; otherwise
                // GetProperty returns null and the call throws.
                mf.GetType().GetProperty("BillID").SetValue(mf, billId, null);
                mf.Text = spromoModuleName;
                mf.MdiParent = this.MdiParent;
                mf.Show();
            }
        }

        /// <summary>
        /// Opens the business form for a double-clicked bill. The constructor arguments depend on
        /// the moduleAssembly row: order forms get the bill and module ID, ID 11 gets them in
        /// reverse, and the other forms get either the bill alone or the bill with AUDIT.
        /// </summary>
        private void OpenModuleForm(DataRow row)
        {
            int moduleid = (int)row["ID"];
            string billId = this.billDataView.GetFocusedRowCellValue(this.billDataView.Columns[0]).ToString();
            switch (moduleid)
            {
                case 6:
                case 7:
                case 8:
                    // For these categories column 0 is the Action column, so the bill number is
                    // read from column 1.
                    billId = this.billDataView.GetFocusedRowCellValue(this.billDataView.Columns[1]).ToString();
                    break;
                default:
                    break;
            }

            string filename = String.Format(@"{0}\{1}", Application.StartupPath, row["FileName"]);
            Assembly.LoadFile(filename);

            Type[] types;
            object[] param;

            if (moduleid == 5)
            {
                //type 字段Type为0为渠道订单1期货订单2电教订单（因为配货不存在电教，所以期货和订单）
                types = new[] { typeof(string), typeof(string) };

                var moduleID = row["ModuleID"].ToString();
                var orderType = this.billDataView.GetFocusedRowCellValue("OrderType").ConvertToString().Trim();

                // A futures order ("期货") opens under the OrderFutures module ID instead of the
                // row's own ID.
                if (orderType == "期货")
                {
                    moduleID = "OrderFutures";
                }

                param = new object[] { billId, moduleID };
            }
            else if (moduleid == 11)
            {
                // This form takes the module ID first and the bill ID second, the reverse of the
                // order used for row 5.
                types = new[] { typeof(string), typeof(string) };
                param = new object[] { row["ModuleID"].ToString(), billId };
            }
            else
            {
                // HandleBillType -1 marks forms whose constructor takes only a bill ID. Example:
                // row 10 gives (billId), while row 2, with value 1, gives (billId, AUDIT).
                if ((int)row["HandleBillType"] == -1)
                {
                    types = new[] { typeof(string) };
                    param = new object[] { billId };
                }
                else
                {
                    types = new[] { typeof(string), typeof(HandleBillType) };
                    param = new object[] { billId, HandleBillType.AUDIT };
                }
            }

            BusinessCommon.OpenFormByCheckPlugin(row["AssemblyType"].ToString(),
                                                 row["FileName"].ToString(),
                                                 types, param, this.MdiParent);
        }

        //桌面跳转到相应的业务窗体
        private void OpenModuleForm(int currentID, string billID)
        {
            // The currentID parameter hides the field of the same name. The ID must exist in
            // moduleAssembly, because a null row makes the next line throw. The order type is
            // still read from the bill grid's focused row.
            DataRow row = moduleAssembly.Rows.Find(currentID);
            int moduleid = (int)row["ID"];

            string filename = String.Format(@"{0}\{1}", Application.StartupPath, row["FileName"]);
            Assembly.LoadFile(filename);

            Type[] types;
            object[] param;

            if (moduleid == 5)
            {
                //type 字段Type为0为渠道订单1期货订单2电教订单（因为配货不存在电教，所以期货和订单）
                types = new[] { typeof(string), typeof(string) };

                var moduleID = row["ModuleID"].ToString();
                var orderType = this.billDataView.GetFocusedRowCellValue("OrderType").ConvertToString().Trim();

                if (orderType == "期货")
                {
                    moduleID = "OrderFutures";
                }

                param = new object[] { billID, moduleID };
            }
            else if (moduleid == 11)
            {
                types = new[] { typeof(string), typeof(string) };
                param = new object[] { row["ModuleID"].ToString(), billID };
            }
            else
            {
                if ((int)row["HandleBillType"] == -1)
                {
                    types = new[] { typeof(string) };
                    param = new object[] { billID };
                }
                else
                {
                    types = new[] { typeof(string), typeof(HandleBillType) };
                    param = new object[] { billID, HandleBillType.AUDIT };
                }
            }

            BusinessCommon.OpenFormByCheckPlugin(row["AssemblyType"].ToString(),
                                                 row["FileName"].ToString(),
                                                 types, param, this.MdiParent);
        }

        /// <summary>
        /// 业务明细视图列pupop的显示设置
        /// </summary>
        private void GridViewColumnsPopupSetting(int nModuleViewFocusedRowType)
        {
            // Only category 18 gets a hint: its PurOweQty header gains a tooltip and an underline,
            // so users can see that it has one.
            foreach (DevExpress.XtraGrid.Columns.GridColumn item in billDataView.Columns)
            {
                if (nModuleViewFocusedRowType == 18)
                {
                    if (item.FieldName == "PurOweQty")
                    {
                        item.ToolTip = "采购数量-厂家来货数量";
                        item.AppearanceHeader.Font = new System.Drawing.Font(item.AppearanceHeader.Font, System.Drawing.FontStyle.Underline);
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the designer container and, when set, the service proxy, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (service != null)
                {
                    service.Dispose();
                    service = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the left split panel holds the category grid above the "only with
        /// data" checkbox, and the right panel holds the date filter group above the bill grid. The
        /// toolbar's Query, Export and Close items and the Load event are wired here, while the
        /// grid handlers are attached later in InitializeControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAlert));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.dteEnd = new DevExpress.XtraEditors.DateEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dteBegin = new DevExpress.XtraEditors.DateEdit();
            this.billDataGrid = new DataGridViewRegent();
            this.billDataView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.moduleGrid = new DataGridViewRegent();
            this.moduleView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.bbiQuery = new DevExpress.XtraBars.BarButtonItem();
            this.bbiExport = new DevExpress.XtraBars.BarButtonItem();
            this.bbiClose = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.simplePopup = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dteEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteBegin.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteBegin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billDataGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.billDataView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.moduleGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.moduleView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.tableLayoutPanel1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(529, 51);
            this.groupControl1.TabIndex = 7;
            this.groupControl1.Text = "过滤条件";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.simplePopup, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.dteEnd, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.dteBegin, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(2, 22);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(525, 27);
            this.tableLayoutPanel1.TabIndex = 6;
            // 
            // dteEnd
            // 
            this.dteEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dteEnd.EditValue = null;
            this.dteEnd.Location = new System.Drawing.Point(245, 3);
            this.dteEnd.Name = "dteEnd";
            this.dteEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteEnd.Size = new System.Drawing.Size(114, 20);
            this.dteEnd.TabIndex = 40;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Right;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 25);
            this.label1.TabIndex = 37;
            this.label1.Text = "开始日期";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Right;
            this.label2.Location = new System.Drawing.Point(184, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 25);
            this.label2.TabIndex = 38;
            this.label2.Text = "截止日期";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dteBegin
            // 
            this.dteBegin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dteBegin.EditValue = null;
            this.dteBegin.Location = new System.Drawing.Point(64, 3);
            this.dteBegin.Name = "dteBegin";
            this.dteBegin.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteBegin.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteBegin.Size = new System.Drawing.Size(114, 20);
            this.dteBegin.TabIndex = 39;
            // 
            // billDataGrid
            // 
            this.billDataGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.billDataGrid.Location = new System.Drawing.Point(0, 51);
            this.billDataGrid.MainView = this.billDataView;
            this.billDataGrid.Name = "billDataGrid";
            this.billDataGrid.Size = new System.Drawing.Size(529, 430);
            this.billDataGrid.TabIndex = 5;
            this.billDataGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.billDataView});
            // 
            // billDataView
            // 
            this.billDataView.GridControl = this.billDataGrid;
            this.billDataView.Name = "billDataView";
            this.billDataView.OptionsBehavior.Editable = false;
            this.billDataView.OptionsBehavior.FocusLeaveOnTab = true;
            this.billDataView.OptionsCustomization.AllowFilter = false;
            this.billDataView.OptionsNavigation.EnterMoveNextColumn = true;
            this.billDataView.OptionsNavigation.UseTabKey = false;
            this.billDataView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.billDataView.OptionsView.ShowGroupPanel = false;
            // 
            // moduleGrid
            // 
            this.moduleGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.moduleGrid.Location = new System.Drawing.Point(0, 0);
            this.moduleGrid.MainView = this.moduleView;
            this.moduleGrid.Name = "moduleGrid";
            this.moduleGrid.Size = new System.Drawing.Size(239, 453);
            this.moduleGrid.TabIndex = 3;
            this.moduleGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.moduleView});
            // 
            // moduleView
            // 
            this.moduleView.GridControl = this.moduleGrid;
            this.moduleView.Name = "moduleView";
            this.moduleView.OptionsBehavior.Editable = false;
            this.moduleView.OptionsBehavior.FocusLeaveOnTab = true;
            this.moduleView.OptionsCustomization.AllowFilter = false;
            this.moduleView.OptionsNavigation.EnterMoveNextColumn = true;
            this.moduleView.OptionsNavigation.UseTabKey = false;
            this.moduleView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.moduleView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.moduleView.OptionsView.ShowGroupPanel = false;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 31);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.moduleGrid);
            this.splitContainerControl1.Panel1.Controls.Add(this.checkEdit1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.billDataGrid);
            this.splitContainerControl1.Panel2.Controls.Add(this.groupControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(773, 481);
            this.splitContainerControl1.SplitterPosition = 239;
            this.splitContainerControl1.TabIndex = 6;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // checkEdit1
            // 
            this.checkEdit1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.checkEdit1.Location = new System.Drawing.Point(0, 453);
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.AutoHeight = false;
            this.checkEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            this.checkEdit1.Properties.Caption = "只看有数据的信息";
            this.checkEdit1.Size = new System.Drawing.Size(239, 28);
            this.checkEdit1.TabIndex = 14;
            // 
            // barManager1
            // 
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.bbiQuery,
            this.bbiClose,
            this.bbiExport});
            this.barManager1.MaxItemId = 3;
            // 
            // bar1
            // 
            this.bar1.BarName = "自定义3";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.bbiQuery, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.bbiExport),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.bbiClose, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "自定义3";
            // 
            // bbiQuery
            // 
            this.bbiQuery.Caption = "查询";
            this.bbiQuery.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiQuery.Glyph")));
            this.bbiQuery.Id = 0;
            this.bbiQuery.ImageIndex = 0;
            this.bbiQuery.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiQuery.LargeGlyph")));
            this.bbiQuery.Name = "bbiQuery";
            this.bbiQuery.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiQuery_ItemClick);
            // 
            // bbiExport
            // 
            this.bbiExport.Caption = "导出";
            this.bbiExport.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiExport.Glyph")));
            this.bbiExport.Id = 2;
            this.bbiExport.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiExport.LargeGlyph")));
            this.bbiExport.Name = "bbiExport";
            this.bbiExport.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.bbiExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExport_ItemClick);
            // 
            // bbiClose
            // 
            this.bbiClose.Caption = "关闭";
            this.bbiClose.Glyph = ((System.Drawing.Image)(resources.GetObject("bbiClose.Glyph")));
            this.bbiClose.Id = 1;
            this.bbiClose.ImageIndex = 1;
            this.bbiClose.LargeGlyph = ((System.Drawing.Image)(resources.GetObject("bbiClose.LargeGlyph")));
            this.bbiClose.Name = "bbiClose";
            this.bbiClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.bbiExit_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(773, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 512);
            this.barDockControlBottom.Size = new System.Drawing.Size(773, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 481);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(773, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 481);
            // 
            // simplePopup
            // 
            this.simplePopup.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.simplePopup.Image = ((System.Drawing.Image)(resources.GetObject("simplePopup.Image")));
            this.simplePopup.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.simplePopup.Location = new System.Drawing.Point(365, 3);
            this.simplePopup.Name = "simplePopup";
            this.simplePopup.Size = new System.Drawing.Size(22, 19);
            this.simplePopup.TabIndex = 128;
            this.simplePopup.MouseMove += new System.Windows.Forms.MouseEventHandler(this.simplePopup_MouseMove);
            // 
            // FormAlert
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.ClientSize = new System.Drawing.Size(773, 512);
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "FormAlert";
            this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultLocation;
            this.Text = "业务提醒";
            this.Load += new System.EventHandler(this.FormAlert_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dteEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteBegin.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteBegin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billDataGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.billDataView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.moduleGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.moduleView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
