// Stand-ins for the product's other module windows, which 业务提醒 loads from the program folder
// by file name. Each window only shows in its title what it was opened with.
using System.Linq;
using Torvoza.Common;

namespace Torvoza.Eip
{
    /// <summary>
    /// A module window whose title is its type and the arguments it was opened with.
    /// </summary>
    public class ModuleWindow : System.Windows.Forms.Form
    {
        public ModuleWindow(params object[] args)
        {
            Text = string.Join(" ", new object[] { GetType().Name }.Concat(args));
        }
    }

    public class ShopLoadOutForm : ModuleWindow { public ShopLoadOutForm(string billId, HandleBillType mode) : base(billId, mode) { } }
    public class WareDeliveryForm : ModuleWindow { public WareDeliveryForm(string billId, HandleBillType mode) : base(billId, mode) { } }
    public class RenoticeForm : ModuleWindow { public RenoticeForm(string billId) : base(billId) { } public RenoticeForm(string billId, HandleBillType mode) : base(billId, mode) { } }
    public class ShopApplyOutForm : ModuleWindow { public ShopApplyOutForm(string billId) : base(billId) { } }
    public class OrdersForm : ModuleWindow { public OrdersForm(string billId, string moduleId) : base(billId, moduleId) { } }
    public class SortingForm : ModuleWindow { public SortingForm(string billId, HandleBillType mode) : base(billId, mode) { } }
    public class ShopDealereturnForm : ModuleWindow { public ShopDealereturnForm(string billId, HandleBillType mode) : base(billId, mode) { } }
    public class WareLoadOutForm : ModuleWindow { public WareLoadOutForm(string billId) : base(billId) { } }
    public class ApplyOutForm : ModuleWindow { public ApplyOutForm(string billId) : base(billId) { } }
    public class WareArrivalForm : ModuleWindow { public WareArrivalForm(string billId) : base(billId) { } }
    public class WarePuRenoticeForm : ModuleWindow { public WarePuRenoticeForm(string moduleId, string billId) : base(moduleId, billId) { } }
    public class ShopArrivalForm : ModuleWindow { public ShopArrivalForm(string billId) : base(billId) { } }
    public class PurchaseForm : ModuleWindow { public PurchaseForm(string billId) : base(billId) { } }
    public class PaymentForm : ModuleWindow { public PaymentForm(string billId) : base(billId) { } }
    public class SubscriptionCFForm : ModuleWindow { public SubscriptionCFForm(string billId) : base(billId) { } }
    public class CreditShortForm : ModuleWindow { public CreditShortForm(string billId) : base(billId) { } }
    public class WareReceiveReturnForm : ModuleWindow { public WareReceiveReturnForm(string billId) : base(billId) { } public WareReceiveReturnForm(string billId, HandleBillType mode) : base(billId, mode) { } }
    public class WareLoadInForm : ModuleWindow { public WareLoadInForm(string billId) : base(billId) { } public WareLoadInForm(string billId, HandleBillType mode) : base(billId, mode) { } }

    public class PromoType1Form : Torvoza.Controls.FormBillNormalEx { }
    public class PromoType2Form : Torvoza.Controls.FormBillNormalEx { }
}
