namespace Torvoza.Controls
{
    /// <summary>
    /// The product's base window.
    /// </summary>
    public class Form : System.Windows.Forms.Form
    {
    }

    /// <summary>
    /// The base of bill windows, opened on the bill in BillID.
    /// </summary>
    public class FormBillNormalEx : Form
    {
        public string BillID { get; set; }
    }
}
