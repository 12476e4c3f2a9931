/*
 * Shows two single-line, read-only rich text boxes, origin above target, and highlights their
 * character differences. Each box has an icon and a tooltip title showing whether its text is an
 * element value or an attribute value. Setting either text raises TextChanged, which sizes the
 * shared horizontal scroll bar to the longer text and recolours both boxes from a DiffPlex
 * character diff. Moving that one bar sends the same WM_HSCROLL message to both boxes so they
 * scroll together. Clearing a text resets its value kind to None.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DiffPlex.Model;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;
using FormsUtilities;
using Xompare.Helpers;

namespace Xompare
{
    public class HorizontalTextBoxCompareControl : UserControl
    {
        /// <summary>
        /// Background given to every character that falls inside a diff block.
        /// </summary>
        private static readonly Color s_diffBackColor = Color.LightBlue;
        private const string c_elementValue = "Element Value";
        private const string c_attributeValue = "Attribute Value";

        /// <summary>
        /// Size of one character in the text box font, measured once in InitializeControl; its
        /// width becomes the scroll bar's arrow step.
        /// </summary>
        private SizeF m_letterSize;
        private XmlValueKind m_originValueKind = XmlValueKind.None;
        private XmlValueKind m_targetValueKind = XmlValueKind.None;

        private System.Windows.Forms.RichTextBox originRichTextBox;
        private System.Windows.Forms.RichTextBox targetRichTextBox;
        private HScrollBar scrollBarAggregate;
        private PictureBox originPictureBox;
        private PictureBox targetPictureBox;
        private Panel panelOrigin;
        private Panel panelTarget;
        private ToolTip targetToolTip;
        private ToolTip originToolTip;
        private IContainer components = null;

        public HorizontalTextBoxCompareControl()
            : base()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because it measures with the rich text box's font
            // and sets the scroll bar created there.
            InitializeControl();
        }

        public String OriginText
        {
            get { return originRichTextBox.Text; }
            // Only an empty text changes the value kind, to None; a non-empty text keeps the
            // previous kind, so callers set OriginValueKind separately.
            set
            {
                originRichTextBox.Text = value;
                if (String.IsNullOrEmpty(value))
                {
                    OriginValueKind = XmlValueKind.None;
                }
            }
        }

        public String TargetText
        {
            get { return targetRichTextBox.Text; }
            set
            {
                targetRichTextBox.Text = value;
                if (String.IsNullOrEmpty(value))
                {
                    TargetValueKind = XmlValueKind.None;
                }
            }
        }

        public XmlValueKind OriginValueKind
        {
            get { return m_originValueKind; }
            set
            {
                // Visibility, image and tooltip title change together; an undefined enum value
                // throws before the stored kind is updated.
                switch (value)
                {
                    case XmlValueKind.None:
                        originPictureBox.Visible = false;
                        originToolTip.ToolTipTitle = String.Empty;
                        break;
                    case XmlValueKind.ElementValue:
                        originPictureBox.Visible = true;
                        originPictureBox.Image = MiscResources.GetImage(Assembly.GetExecutingAssembly(), XompareResourceNames.CElementImageName);
                        originToolTip.ToolTipTitle = c_elementValue;
                        break;
                    case XmlValueKind.AttributeValue:
                        originPictureBox.Visible = true;
                        originPictureBox.Image = MiscResources.GetImage(Assembly.GetExecutingAssembly(), XompareResourceNames.CAttributeImageName);
                        originToolTip.ToolTipTitle = c_attributeValue;
                        break;
                    default:
                        throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "{0} is not a recognized 'XmlValueKind' value.", value));
                }
                m_originValueKind = value;
            }
        }

        public XmlValueKind TargetValueKind
        {
            get { return m_targetValueKind; }
            set
            {
                switch (value)
                {
                    case XmlValueKind.None:
                        targetPictureBox.Visible = false;
                        targetToolTip.ToolTipTitle = String.Empty;
                        break;
                    case XmlValueKind.ElementValue:
                        targetPictureBox.Visible = true;
                        targetPictureBox.Image = MiscResources.GetImage(Assembly.GetExecutingAssembly(), XompareResourceNames.CElementImageName);
                        targetToolTip.ToolTipTitle = c_elementValue;
                        break;
                    case XmlValueKind.AttributeValue:
                        targetPictureBox.Visible = true;
                        targetPictureBox.Image = MiscResources.GetImage(Assembly.GetExecutingAssembly(), XompareResourceNames.CAttributeImageName);
                        targetToolTip.ToolTipTitle = c_attributeValue;
                        break;
                    default:
                        throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "{0} is not a recognized 'XmlValueKind' value.", value));
                }
                m_targetValueKind = value;
            }
        }

        /// <summary>
        /// Defaults to true, so differences are coloured as soon as both texts are set.
        /// </summary>
        private bool m_allowDifferenceColoring = true;
        public bool AllowDifferenceColoring
        {
            get { return m_allowDifferenceColoring; }
            set
            {
                // Turning colouring back on recolours at once, because texts set while it was off
                // were not coloured. The field is set to true first because ColorDifferences
                // returns early while it is false.
                if (!m_allowDifferenceColoring && value)
                {
                    m_allowDifferenceColoring = true;
                    ColorDifferences();
                }

                m_allowDifferenceColoring = value;
            }
        }

        private void SetScrollbarByTexts()
        {
            // Compares by character count, not measured width; on a tie the target text is used.
            string longestText = originRichTextBox.Text.Length > targetRichTextBox.Text.Length ?
                                    originRichTextBox.Text : targetRichTextBox.Text;
            using (Graphics g = CreateGraphics())
            {
                SizeF textSize = g.MeasureString(longestText, originRichTextBox.Font);
                Size visibleSize = originRichTextBox.ClientSize;

                // If the text fits, Maximum 0 gives the bar no range. Otherwise the range is the
                // text width in pixels and a page is the visible width. For example, a 500-pixel
                // text in a 228-pixel box gives Maximum 500 and LargeChange 228, so the highest
                // reachable value is 500 - 228 + 1 = 273.
                if (visibleSize.Width >= textSize.Width)
                {
                    scrollBarAggregate.Maximum = 0;
                    return;
                }

                scrollBarAggregate.Maximum = (Int32)textSize.Width;
                scrollBarAggregate.LargeChange = visibleSize.Width;
            }
        }

        private void InitializeControl()
        {
            using (Graphics g = this.CreateGraphics())
            {
                // The width of a single letter sets the scroll step, so each arrow click moves
                // both boxes by about one character.
                m_letterSize = g.MeasureString("A", originRichTextBox.Font);
            }

            scrollBarAggregate.SmallChange = (Int32)m_letterSize.Width;
        }

        private void ColorDifferences()
        {
            if (!AllowDifferenceColoring)
            {
                return;
            }

            // A diff needs both sides, so nothing is recoloured while either box is empty.
            if (String.IsNullOrEmpty(originRichTextBox.Text) || String.IsNullOrEmpty(targetRichTextBox.Text))
            {
                return;
            }

            var differ = new DiffPlex.Differ();
            DiffResult result = differ.CreateCharacterDiffs(originRichTextBox.Text, targetRichTextBox.Text, false);
            // Both boxes are first repainted in their own background, which erases highlights left
            // from the previous texts before the new blocks are painted.
            ColorTextInBox(originRichTextBox, 0, originRichTextBox.TextLength, originRichTextBox.BackColor);
            ColorTextInBox(targetRichTextBox, 0, targetRichTextBox.TextLength, targetRichTextBox.BackColor);
            foreach (DiffBlock change in result.DiffBlocks)
            {
                // A block's deleted range lies in the origin and its inserted range in the target.
                // For example, "cat" against "cut" gives one block with DeleteStartA 1,
                // DeleteCountA 1, InsertStartB 1 and InsertCountB 1, so only "a" and "u" are
                // highlighted.
                ColorTextInBox(originRichTextBox, change.DeleteStartA, change.DeleteCountA, s_diffBackColor);
                ColorTextInBox(targetRichTextBox, change.InsertStartB, change.InsertCountB, s_diffBackColor);
            }
        }

        private void ColorTextInBox(RichTextBox container, Int32 startPosition, Int32 length, Color markingColor)
        {
            // The range is clipped to the text: a start at or past the end does nothing, and a
            // range running past the end is shortened. For example, start 8 with length 5 in an
            // 11-character text becomes length 11 - 8 = 3.
            if (startPosition >= container.TextLength)
            {
                return;
            }

            if (startPosition + length - 1 >= container.TextLength)
            {
                length = container.TextLength - startPosition;
            }

            // Colouring works through the selection, so afterwards the selection is left on the
            // last range painted.
            container.SelectionStart = startPosition;
            container.SelectionLength = length;
            container.SelectionBackColor = markingColor;
        }

        /// <summary>
        /// A change on either side can change which text is longer and what differs, so the scroll
        /// range and the colours are both recomputed.
        /// </summary>
        private void originRichTextBox_TextChanged(object sender, EventArgs e)
        {
            SetScrollbarByTexts();
            ColorDifferences();
        }

        private void targetRichTextBox_TextChanged(object sender, EventArgs e)
        {
            SetScrollbarByTexts();
            ColorDifferences();
        }

        /// <summary>
        /// Resizing changes how much text fits, so only the scroll range is recomputed; the colours
        /// do not depend on size.
        /// </summary>
        private void HorizontalTextBoxCompareControl_Resize(object sender, EventArgs e)
        {
            SetScrollbarByTexts();
        }

        private void scrollBarAggregate_Scroll(object sender, ScrollEventArgs e)
        {
            // The high word carries the position and the low word is SB_THUMBPOSITION (4); position
            // 30 gives 30 * 65536 + 4 = 1966084. Both boxes get the message so they scroll in step.
            IntPtr wparam = new IntPtr(e.NewValue * 0x10000 + (int)WinMsgUtils.ScrollBarCommands.SB_THUMBPOSITION);
            WinMsgUtils.SendMessage(originRichTextBox.Handle, WinMsgUtils.WM_HSCROLL, wparam, IntPtr.Zero);
            WinMsgUtils.SendMessage(targetRichTextBox.Handle, WinMsgUtils.WM_HSCROLL, wparam, IntPtr.Zero);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            // Both tooltips were created inside components, so disposing it releases them.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout: the origin panel sits at the top, the target panel below it, and the scroll bar
        /// fills the remaining strip. Each panel docks its 16-pixel icon to the left of a text box
        /// that fills the rest of the panel. Neither text box shows its own scroll bars.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.originRichTextBox = new System.Windows.Forms.RichTextBox();
            this.targetRichTextBox = new System.Windows.Forms.RichTextBox();
            this.scrollBarAggregate = new System.Windows.Forms.HScrollBar();
            this.originPictureBox = new System.Windows.Forms.PictureBox();
            this.targetPictureBox = new System.Windows.Forms.PictureBox();
            this.panelOrigin = new System.Windows.Forms.Panel();
            this.panelTarget = new System.Windows.Forms.Panel();
            this.targetToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.originToolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.originPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetPictureBox)).BeginInit();
            this.panelOrigin.SuspendLayout();
            this.panelTarget.SuspendLayout();
            this.SuspendLayout();
            // 
            // originRichTextBox
            // 
            this.originRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.originRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.originRichTextBox.Location = new System.Drawing.Point(16, 0);
            this.originRichTextBox.Multiline = false;
            this.originRichTextBox.Name = "originRichTextBox";
            this.originRichTextBox.ReadOnly = true;
            this.originRichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.originRichTextBox.Size = new System.Drawing.Size(228, 16);
            this.originRichTextBox.TabIndex = 0;
            this.originRichTextBox.Text = "Hello World";
            this.originToolTip.SetToolTip(this.originRichTextBox, "Origin Side.");
            this.originRichTextBox.WordWrap = false;
            this.originRichTextBox.TextChanged += new System.EventHandler(this.originRichTextBox_TextChanged);
            // 
            // targetRichTextBox
            // 
            this.targetRichTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.targetRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.targetRichTextBox.Location = new System.Drawing.Point(16, 0);
            this.targetRichTextBox.Multiline = false;
            this.targetRichTextBox.Name = "targetRichTextBox";
            this.targetRichTextBox.ReadOnly = true;
            this.targetRichTextBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.targetRichTextBox.Size = new System.Drawing.Size(228, 16);
            this.targetRichTextBox.TabIndex = 1;
            this.targetRichTextBox.Text = "Hello World";
            this.targetToolTip.SetToolTip(this.targetRichTextBox, "Target Side.");
            this.targetRichTextBox.WordWrap = false;
            this.targetRichTextBox.TextChanged += new System.EventHandler(this.targetRichTextBox_TextChanged);
            // 
            // scrollBarAggregate
            // 
            this.scrollBarAggregate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollBarAggregate.LargeChange = 1;
            this.scrollBarAggregate.Location = new System.Drawing.Point(0, 32);
            this.scrollBarAggregate.Maximum = 0;
            this.scrollBarAggregate.Name = "scrollBarAggregate";
            this.scrollBarAggregate.Size = new System.Drawing.Size(244, 13);
            this.scrollBarAggregate.TabIndex = 2;
            this.scrollBarAggregate.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrollBarAggregate_Scroll);
            // 
            // originPictureBox
            // 
            this.originPictureBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.originPictureBox.Location = new System.Drawing.Point(0, 0);
            this.originPictureBox.Name = "originPictureBox";
            this.originPictureBox.Size = new System.Drawing.Size(16, 16);
            this.originPictureBox.TabIndex = 3;
            this.originPictureBox.TabStop = false;
            // 
            // targetPictureBox
            // 
            this.targetPictureBox.Dock = System.Windows.Forms.DockStyle.Left;
            this.targetPictureBox.Location = new System.Drawing.Point(0, 0);
            this.targetPictureBox.Name = "targetPictureBox";
            this.targetPictureBox.Size = new System.Drawing.Size(16, 16);
            this.targetPictureBox.TabIndex = 4;
            this.targetPictureBox.TabStop = false;
            // 
            // panelOrigin
            // 
            this.panelOrigin.Controls.Add(this.originRichTextBox);
            this.panelOrigin.Controls.Add(this.originPictureBox);
            this.panelOrigin.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelOrigin.Location = new System.Drawing.Point(0, 0);
            this.panelOrigin.Name = "panelOrigin";
            this.panelOrigin.Size = new System.Drawing.Size(244, 16);
            this.panelOrigin.TabIndex = 5;
            // 
            // panelTarget
            // 
            this.panelTarget.Controls.Add(this.targetRichTextBox);
            this.panelTarget.Controls.Add(this.targetPictureBox);
            this.panelTarget.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTarget.Location = new System.Drawing.Point(0, 16);
            this.panelTarget.Name = "panelTarget";
            this.panelTarget.Size = new System.Drawing.Size(244, 16);
            this.panelTarget.TabIndex = 6;
            // 
            // HorizontalTextBoxCompareControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scrollBarAggregate);
            this.Controls.Add(this.panelTarget);
            this.Controls.Add(this.panelOrigin);
            this.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "HorizontalTextBoxCompareControl";
            this.Size = new System.Drawing.Size(244, 45);
            this.Resize += new System.EventHandler(this.HorizontalTextBoxCompareControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.originPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.targetPictureBox)).EndInit();
            this.panelOrigin.ResumeLayout(false);
            this.panelTarget.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
