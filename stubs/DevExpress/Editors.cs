// Stand-in for DevExpress.XtraEditors (SplitContainerControl, MemoEdit, LabelControl, LabelAutoSizeMode,
// Controls.BorderStyles): only the members the callers use, over WinForms controls.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set { SplitterDistance = value; }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class RepositoryItemMemoEdit : ISupportInitialize
    {
        private readonly TextBox _owner;

        internal RepositoryItemMemoEdit(TextBox owner) { _owner = owner; }

        public bool ReadOnly
        {
            get { return _owner.ReadOnly; }
            set { _owner.ReadOnly = value; }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    // A multi-line text box with scroll bars.
    public class MemoEdit : TextBox
    {
        public MemoEdit()
        {
            Multiline = true;
            ScrollBars = ScrollBars.Both;
            Properties = new RepositoryItemMemoEdit(this);
        }

        public RepositoryItemMemoEdit Properties { get; }
    }

    /// <summary>
    /// This stub has only two sizing modes, while the DevExpress enum also has Horizontal and
    /// Vertical.
    /// </summary>
    public enum LabelAutoSizeMode { Default, None }

    public class LabelControl : Label
    {
        // Stored only; the label draws with its own defaults.
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public new LabelAutoSizeMode AutoSizeMode
        {
            get { return AutoSize ? LabelAutoSizeMode.Default : LabelAutoSizeMode.None; }
            set { AutoSize = value != LabelAutoSizeMode.None; }
        }

        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default; }
            set { base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// This stub has only two values, while DevExpress also has Simple, Flat, Style3D and others.
    /// </summary>
    public enum BorderStyles { Default, NoBorder }
}
