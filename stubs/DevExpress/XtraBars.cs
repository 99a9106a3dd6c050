// Stand-in for the DevExpress WinForms controls: the bars.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Top, Bottom, Left, Right, Standalone }

    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    /// <summary>Link settings that override the item's.</summary>
    [Flags]
    public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4 }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item)
        {
            Item = item;
        }

        public BarItem Item { get; }
    }

    /// <summary>Puts its bars as tool strips into the matching dock controls on EndInit.</summary>
    public class BarManager : Component, ISupportInitialize
    {
        private bool built;

        public BarManager(IContainer container)
        {
            container?.Add(this);
        }

        public List<Bar> Bars { get; } = new List<Bar>();

        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();

        public List<BarItem> Items { get; } = new List<BarItem>();

        public Control Form { get; set; }

        public int MaxItemId { get; set; }

        public bool AllowQuickCustomization { get; set; } = true;

        public bool AllowShowToolbarsPopup { get; set; } = true;

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit()
        {
            if (built)
                return;
            built = true;
            // Bars are built once, at the first EndInit. Unlike DevExpress, bars or links added
            // later never appear, DockCol, DockRow and OptionsBar neither place nor shape a bar,
            // and a bar whose dock style has no matching dock control is not shown.
            foreach (Bar bar in Bars)
            {
                BarDockControl host = DockControls.FirstOrDefault(d => d.Dock == (DockStyle)bar.DockStyle);
                if (host == null)
                    continue;
                bool vertical = host.Dock == DockStyle.Left || host.Dock == DockStyle.Right;
                var strip = new ToolStrip
                {
                    Name = bar.BarName,
                    Text = bar.Text,
                    GripStyle = ToolStripGripStyle.Hidden,
                    Dock = vertical ? DockStyle.Left : DockStyle.Top,
                };
                foreach (LinkPersistInfo link in bar.LinksPersistInfo)
                {
                    BarItem item = link.Item;
                    BarItemPaintStyle style = (link.UserDefines & BarLinkUserDefines.PaintStyle) != 0 ? link.PaintStyle : item.PaintStyle;
                    // Buttons show only Caption and Glyph; LargeGlyph and ImageIndex, which
                    // DevExpress can draw, go unused here.
                    var button = new ToolStripButton(item.Caption, item.Glyph) { Name = item.Name };
                    button.DisplayStyle = style == BarItemPaintStyle.CaptionGlyph ? ToolStripItemDisplayStyle.ImageAndText
                        : style == BarItemPaintStyle.Standard && item.Glyph != null ? ToolStripItemDisplayStyle.Image
                        : ToolStripItemDisplayStyle.Text;
                    button.Click += (s, e) => item.RaiseItemClick();
                    strip.Items.Add(button);
                }
                host.Controls.Add(strip);
                int n = host.Controls.Count;
                host.Size = new Size(Math.Max(host.Width, n * strip.PreferredSize.Width), Math.Max(host.Height, n * strip.PreferredSize.Height));
            }
        }
    }

    /// <summary>A tool bar: a row of item links.</summary>
    public class Bar
    {
        public string BarName { get; set; }

        public int DockCol { get; set; }

        public int DockRow { get; set; }

        public BarDockStyle DockStyle { get; set; }

        /// <summary>The linked items, in display order.</summary>
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();

        public BarOptions OptionsBar { get; } = new BarOptions();

        public string Text { get; set; }
    }

    /// <summary>Options of a bar (designer settings).</summary>
    public class BarOptions
    {
        public bool AllowQuickCustomization { get; set; } = true;
        public bool DrawDragBorder { get; set; } = true;
        public bool UseWholeRow { get; set; }
    }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item)
        {
            Item = item;
        }

        public LinkPersistInfo(BarLinkUserDefines userDefines, BarItem item, BarItemPaintStyle paintStyle)
        {
            UserDefines = userDefines;
            Item = item;
            PaintStyle = paintStyle;
        }

        public BarItem Item { get; }

        public BarLinkUserDefines UserDefines { get; }

        public BarItemPaintStyle PaintStyle { get; }
    }

    public class BarItem
    {
        public event ItemClickEventHandler ItemClick;

        public string Caption { get; set; }

        public Image Glyph { get; set; }

        public Image LargeGlyph { get; set; }

        public int Id { get; set; }

        public int ImageIndex { get; set; } = -1;

        /// <summary>The item's name; also the name of its tool strip button.</summary>
        public string Name { get; set; }

        public BarItemPaintStyle PaintStyle { get; set; }

        internal void RaiseItemClick() => ItemClick?.Invoke(this, new ItemClickEventArgs(this));
    }

    public class BarButtonItem : BarItem
    {
    }

    /// <summary>A docked area of a form that holds bars.</summary>
    public class BarDockControl : Control
    {
    }
}
