// Stand-in for the DevExpress WinForms controls: the editors.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter }

    /// <summary>A date picker in short date format.</summary>
    public class DateEdit : DateTimePicker
    {
        public DateEdit()
        {
            Format = DateTimePickerFormat.Short;
        }

        public RepositoryItemDateEdit Properties { get; } = new RepositoryItemDateEdit();

        /// <summary>The value as an object; null or a non-date leaves it unchanged.</summary>
        public object EditValue
        {
            get => Value;
            set { if (value is System.DateTime d) DateTime = d; }
        }

        /// <summary>The date, clamped to the picker's range.</summary>
        public DateTime DateTime
        {
            get => Value;
            set { Value = value < MinDate ? MinDate : value > MaxDate ? MaxDate : value; }
        }
    }

    /// <summary>A check box whose caption is set through Properties.</summary>
    public class CheckEdit : CheckBox
    {
        public CheckEdit()
        {
            Properties = new RepositoryItemCheckEdit(this);
        }

        public RepositoryItemCheckEdit Properties { get; }
    }

    public class SimpleButton : Button
    {
        public BorderStyles ButtonStyle { get; set; }

        public ImageLocation ImageLocation { get; set; }
    }

    public class GroupControl : GroupBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    /// <summary>Two panels with a splitter; Panel1 keeps its width on resize.</summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        public SplitContainerControl()
        {
            FixedPanel = FixedPanel.Panel1;
        }

        public int SplitterPosition
        {
            get => SplitterDistance;
            set
            {
                try { SplitterDistance = value; }
                catch (ArgumentException) { }
            }
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Ellipsis, Combo, DropDown }

    public enum BorderStyles { Default, NoBorder, Simple, Flat, UltraFlat }

    /// <summary>A button of a button editor (designer setting).</summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Base of editor settings.</summary>
    public class RepositoryItem : ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    /// <summary>Settings of an editor with buttons.</summary>
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public List<EditorButton> Buttons { get; } = new List<EditorButton>();
    }

    /// <summary>Settings of a date editor.</summary>
    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemButtonEdit CalendarTimeProperties { get; } = new RepositoryItemButtonEdit();
    }

    /// <summary>Settings of a check editor.</summary>
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        private readonly Control owner;

        internal RepositoryItemCheckEdit(Control owner)
        {
            this.owner = owner;
        }

        public bool AutoHeight { get; set; } = true;

        public BorderStyles BorderStyle { get; set; }

        public string Caption
        {
            get => owner.Text;
            set { owner.Text = value; }
        }
    }

    /// <summary>A hyperlink cell editor; Click is raised when its cell is clicked.</summary>
    public class RepositoryItemHyperLinkEdit : RepositoryItem
    {
        public event EventHandler Click;

        internal void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
    }
}
