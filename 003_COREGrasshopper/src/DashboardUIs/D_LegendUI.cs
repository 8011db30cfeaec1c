/*
 * Shows a borderless WinForms legend window with four parts: a title, a stretched colour-bar
 * image, a thin segment strip beside a grid of value labels, and a description. Callers fill it in
 * three steps. First they set the images and labels. Then they rebuild the value grid in
 * tableLayoutPanel2 with one of the three Dynamic* generators. Last they restyle it with the
 * matching text-options method, since each of those expects the cell shapes its generator built.
 * Light gray is the transparency key, so unpainted areas stay see-through until SetStyleOptions
 * paints a background; clicking the colour bar hides the border, double-clicking shows a sizable
 * one, and closing only hides the form.
 */
namespace CORE.Grasshopper.DashboardUIs
{
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using System;
    using System.Drawing.Imaging;
    using System.Collections.Generic;
    using GH_IO;
    using GH_IO.Serialization;

    public class D_LegendUI : Form
    {
        /// <summary>
        /// Form location seen at the previous Resize; comparing the current location against it
        /// tells the handler whether the left edge moved.
        /// </summary>
        Point oldFormLocation;
        /// <summary>
        /// Edge the last resize is taken to come from; the Resize handler sets it and then picks
        /// the fixed split panel from it.
        /// </summary>
        Direction dir;
        private enum Direction
        {
            Left,
            Right
        };

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label ui_Title;
        private System.Windows.Forms.Label ui_Description;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.PictureBox pictureBox2;
        /// <summary>
        /// Value grid beside the segment strip. Every Dynamic* generator disposes its children and
        /// rebuilds its counts and styles, and the text-option methods walk it column by column,
        /// then row by row.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;

        /// <summary>
        /// Tooltip shown when the pointer hovers over the colour bar.
        /// </summary>
        ToolTip tip = new System.Windows.Forms.ToolTip();

        private System.ComponentModel.IContainer components = null;

        public D_LegendUI()
        {
            // InitializeComponent must run first because the lines below restyle controls it
            // creates, replacing its 12 pt title and 8.25 pt description with Arial 10 bold and
            // Arial 5 regular.
            InitializeComponent();
            this.FormBorderStyle = FormBorderStyle.None;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.LightGray;
            // Pixels painted in exactly this light gray become see-through, so the transparent
            // child backgrounds below show the desktop until SetStyleOptions draws a background
            // image.
            this.TransparencyKey = this.BackColor;
            this.tableLayoutPanel1.SendToBack();

            this.splitContainer1.SplitterWidth = 4;
            this.splitContainer1.IsSplitterFixed = false;

            FontFamily f1 = new FontFamily("Arial");
            float size1 = 10;
            float size2 = 5;
            this.ui_Title.Font = new Font(f1, size1, FontStyle.Bold);
            this.ui_Description.Font = new Font(f1, size2, FontStyle.Regular);
            this.tableLayoutPanel2.Font = new Font(f1, size2, FontStyle.Regular);

            this.ui_Title.ForeColor = Color.Black;
            this.ui_Description.ForeColor = Color.Black;
            this.tableLayoutPanel2.ForeColor = Color.Black;

            this.splitContainer1.Panel1.BackColor = Color.Transparent;
            this.splitContainer1.Panel2.BackColor = Color.Transparent;
            this.tableLayoutPanel1.BackColor = Color.Transparent;
            this.tableLayoutPanel2.BackColor = Color.Transparent;
            this.tableLayoutPanel3.BackColor = Color.Transparent;



            // Seeds the resize comparison before the Resize handler is attached here rather than
            // in InitializeComponent.
            oldFormLocation = this.Location;
            this.Resize += new System.EventHandler(this.D_LegendUI_Resize);
        }

        /// <summary>
        /// Sets the colour bar image. SetStyleOptions later copies this image to draw its stroke
        /// over, so call this first.
        /// </summary>
        public void setimage(Bitmap a)
        {
            pictureBox1.Image = a;
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        /// <summary>
        /// Sets the image for the narrow strip, which is 20 pixels wide, beside the value grid.
        /// </summary>
        public void setSegments(Bitmap a)
        {
            this.pictureBox2.Image = a;
            this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
        }

        /// <summary>
        /// Also resets both fonts to the constructor's Arial 10 bold and Arial 5 regular. This
        /// discards fonts from SetFont_T, SetFont_D or a text-options call, so call this before
        /// those.
        /// </summary>
        public void Setlabels(String title, String description)
        {
            ui_Title.Text = title;
            ui_Description.Text = description;

            FontFamily f1 = new FontFamily("Arial");
            float size1 = 10;
            float size2 = 5;
            this.ui_Title.Font = new Font(f1, size1, FontStyle.Bold);
            this.ui_Description.Font = new Font(f1, size2, FontStyle.Regular);
        }

        // Sets the Description's font
        public void SetFont_D(Font font)
        {
            this.ui_Description.Font = font;
        }

        //sets the Title's font
        public void SetFont_T(Font font)
        {
            this.ui_Title.Font = font;
        }

        // Generates continous visualization data representation
        public void DynamicGenerateTable(int ColumCount, int RowCount, double maxval, double minval, int numstep)
        {
            // numbers holds numstep values stepping down from maxval, leaving maxval out and
            // ending with minval. For example, maxval 10, minval 0 and numstep 5 give a step of 2
            // and the values 8, 6, 4, 2, 0. Row r shows numbers[r], so RowCount must not exceed
            // numstep.
            List<double> numbers = new List<double>();
            double stepvalue = (maxval - minval) / numstep;
            double v = maxval;

            for (int i = 1; i < numstep; i++)
            {
                numbers.Add(Math.Round(v - i * stepvalue, 2));
            }
            numbers.Add(Math.Round(minval, 2));

            while (this.tableLayoutPanel2.Controls.Count > 0) this.tableLayoutPanel2.Controls[0].Dispose();
            // The disposal loop above ends because disposing a child takes it out of Controls;
            // with cells and styles gone, the grid is rebuilt from empty.
            this.tableLayoutPanel2.ColumnStyles.Clear();
            this.tableLayoutPanel2.RowStyles.Clear();

            this.tableLayoutPanel2.ColumnCount = ColumCount;
            this.tableLayoutPanel2.RowCount = RowCount;
            this.tableLayoutPanel2.Dock = DockStyle.Fill;

            // The division is done on integers before the cast. RowCount 3 gives 33 percent per
            // row, and RowCount 0 throws DivideByZeroException.
            double number_RowSize = 100 / RowCount;
            float fnumber_RowSize = (float)number_RowSize;

            for (int c = 0; c < ColumCount; c++)
            {
                this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                for (int r = 0; r < RowCount; r++)
                {
                    // Row styles are added only while walking the first column, so each row gets
                    // exactly one style.
                    if (c == 0)
                    {
                        this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, fnumber_RowSize));
                    }

                    // Row 0 of each column gets a nested two-row panel so it can show maxval on
                    // top and numbers[0] underneath; in the example above that is 10 over 8. Other
                    // rows get a single bottom-docked label.
                    if (r == 0)
                    {
                        TableLayoutPanel n = new TableLayoutPanel();
                        n.Dock = DockStyle.Fill;
                        n.Controls.Clear();
                        n.ColumnStyles.Clear();
                        n.RowStyles.Clear();
                        n.ColumnCount = 1;
                        n.RowCount = 2;

                        n.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                        n.RowStyles.Add(new RowStyle(SizeType.Percent, 50));

                        Label labelName = new Label();
                        labelName.Text = Math.Round(maxval, 2).ToString();
                        labelName.ForeColor = Color.Black;
                        labelName.Dock = DockStyle.Top;

                        n.Controls.Add(labelName, 0, 0);

                        n.RowStyles.Add(new RowStyle(SizeType.Percent, 50));

                        Label labelValue = new Label();
                        labelValue.Text = numbers[r].ToString();
                        labelValue.ForeColor = Color.Black;
                        labelValue.Dock = DockStyle.Bottom;

                        n.Controls.Add(labelValue, 0, 1);

                        this.tableLayoutPanel2.Controls.Add(n, c, r);
                        n.Margin = new Padding(0);
                    }
                    else
                    {
                        Label labelValue = new Label();
                        labelValue.Text = numbers[r].ToString();
                        labelValue.ForeColor = Color.Black;
                        labelValue.Dock = DockStyle.Bottom;
                        this.tableLayoutPanel2.Controls.Add(labelValue, c, r);
                    }
                }
            }
        }

        //Generates the  stepped visualization data representation
        public void DynamicGenerateTable_stepped(int ColumCount, int RowCount, double maxval, double minval, int numstep, List<string> Values)
        {
            // valuecolors pads Values to RowCount by repeating its last entry. For example, Values
            // a, b with RowCount 3 gives a, b, b.
            List<string> valuecolors = new List<string>();
            List<string> outrange = new List<string>();

            if (Values.Count > 0)
            {
                for (int i = 0; i < RowCount; i++)
                {
                    if (Values.Count > i)
                    {
                        valuecolors.Add(Values[i]);
                    }
                    else
                    {
                        valuecolors.Add(Values[Values.Count - 1]);
                    }
                }
            }


            // outrange is read only when Values is empty. One step yields just the midpoint.
            // Otherwise it holds numstep values from maxval down to minval inclusive: maxval 10,
            // minval 0 and 3 steps give a step of 5 and the values 10, 5, 0.
            if (numstep == 1)
            {
                outrange.Add(((maxval + minval) / 2).ToString());
            }
            else
            {
                List<double> numbers = new List<double>();
                double stepvalue = (maxval - minval) / (numstep - 1);
                double v = maxval;

                for (int i = 0; i < numstep; i++)
                {
                    numbers.Add(Math.Round(v - i * stepvalue, 2));
                }
                foreach (var item in numbers)
                {
                    outrange.Add(item.ToString());
                }
            }



            while (this.tableLayoutPanel2.Controls.Count > 0) this.tableLayoutPanel2.Controls[0].Dispose();
            this.tableLayoutPanel2.ColumnStyles.Clear();
            this.tableLayoutPanel2.RowStyles.Clear();

            this.tableLayoutPanel2.ColumnCount = ColumCount;
            this.tableLayoutPanel2.RowCount = RowCount;
            this.tableLayoutPanel2.Dock = DockStyle.Fill;

            double number_RowSize = 100 / RowCount;
            float fnumber_RowSize = (float)number_RowSize;

            for (int c = 0; c < ColumCount; c++)
            {
                this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                for (int r = 0; r < RowCount; r++)
                {
                    if (c == 0)
                    {
                        this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, fnumber_RowSize));
                    }

                    Label labelValue = new Label();
                    if (Values.Count > 0)
                    {
                        // Rows read valuecolors backwards, so the example a, b, b shows b, b, a
                        // from top to bottom and the last Values entry sits at the top.
                        labelValue.Text = valuecolors[valuecolors.Count - 1 - r];
                    }
                    else
                    {
                        // outrange is not padded, so a RowCount larger than its length throws
                        // ArgumentOutOfRangeException here.
                        labelValue.Text = outrange[r];
                    }
                    labelValue.ForeColor = Color.Black;
                    labelValue.Dock = DockStyle.Fill;
                    labelValue.TextAlign = ContentAlignment.MiddleLeft;
                    this.tableLayoutPanel2.Controls.Add(labelValue, c, r);
                }
            }
        }

        //Generates the Label visualization data representation
        public void DynamiclyGenerateLabel(int ColumnCount, int RowCount, List<string> Names, List<string> Values, List<Color> Pallatte)
        {
            // When the list lengths differ, the method returns at once and leaves the existing
            // grid and its styles untouched.
            if (Names.Count != Values.Count || Names.Count != Pallatte.Count)
            {
                return;
            }

            while (this.tableLayoutPanel2.Controls.Count > 0) this.tableLayoutPanel2.Controls[0].Dispose();
            this.tableLayoutPanel2.ColumnStyles.Clear();
            this.tableLayoutPanel2.RowStyles.Clear();

            this.tableLayoutPanel2.ColumnCount = ColumnCount;
            this.tableLayoutPanel2.RowCount = RowCount;
            this.tableLayoutPanel2.Dock = DockStyle.Fill;

            double number_RowSize = 100 / RowCount;
            float fnumber_RowSize = (float)number_RowSize;

            for (int c = 0; c < ColumnCount; c++)
            {
                this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

                for (int r = 0; r < RowCount; r++)
                {
                    this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, fnumber_RowSize));



                    // Each cell is a nested one-column, two-row panel with a bold name above its
                    // value, both coloured by Pallatte[r]. All three lists are indexed by row
                    // only, so every column repeats the same entries and RowCount must not exceed
                    // the list length.
                    TableLayoutPanel n = new TableLayoutPanel();
                    n.Dock = DockStyle.Fill;
                    n.Controls.Clear();
                    n.ColumnStyles.Clear();
                    n.RowStyles.Clear();
                    n.ColumnCount = 1;
                    n.RowCount = 2;

                    n.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                    n.RowStyles.Add(new RowStyle(SizeType.Percent, 50));

                    Label labelName = new Label();
                    labelName.Text = Names[r];
                    labelName.ForeColor = Pallatte[r];
                    labelName.Font = new Font(labelName.Font.FontFamily, labelName.Font.Size, FontStyle.Bold);

                    n.Controls.Add(labelName, 0, 0);
                    labelName.Dock = DockStyle.Bottom;

                    // Caps the name label at the size its nested cell reports at this moment, so
                    // the AutoSize set below lets the label grow only up to that size.
                    TableLayoutPanelCellPosition cellPosition = n.GetCellPosition(labelName);

                    int columnWidth = n.GetColumnWidths()[cellPosition.Column];
                    int rowHeight = n.GetRowHeights()[cellPosition.Row];

                    labelName.MaximumSize = new Size(columnWidth, rowHeight);
                    labelName.TextAlign = ContentAlignment.BottomLeft;
                    labelName.AutoSize = true;

                    n.RowStyles.Add(new RowStyle(SizeType.Percent, 50));

                    Label labelValue = new Label();
                    labelValue.Text = Values[r];
                    labelValue.ForeColor = Pallatte[r];
                    labelValue.Dock = DockStyle.Top;

                    n.Controls.Add(labelValue, 0, 1);

                    this.tableLayoutPanel2.Controls.Add(n, c, r);
                    n.Margin = new Padding(0);
                }
            }
        }


        /// <summary>
        /// Applies the title and description colours and fonts, then the label font and colour
        /// across the grid built by DynamicGenerateTable.
        /// </summary>
        public void SetTtxtOptions(Options_text txtsettings)
        {
            this.ui_Title.ForeColor = txtsettings.Color_title;
            this.ui_Description.ForeColor = txtsettings.Color_description;
            this.ui_Title.Font = txtsettings.Font_title;
            this.ui_Description.Font = txtsettings.Font_description;

            // GetControlFromPosition takes column then row, so the outer loop walks columns and
            // the inner loop rows.
            int rowCount = this.tableLayoutPanel2.RowCount;
            int columnCount = this.tableLayoutPanel2.ColumnCount;
            for (int i = 0; i < columnCount; i++)
            {
                for (int j = 0; j < rowCount; j++)
                {
                    // Only the nested panel at column 0, row 0 is opened, and both of its labels
                    // are restyled. The as cast below yields null for nested panels, so every
                    // other cell is restyled only when it is a plain Label.
                    if (i == 0 & j == 0)
                    {
                        TableLayoutPanel b = (this.tableLayoutPanel2.GetControlFromPosition(i, j)) as TableLayoutPanel;
                        Label b1 = (b.GetControlFromPosition(0, 0)) as Label;
                        b1.Font = txtsettings.Font_label;
                        b1.ForeColor = txtsettings.Color_label;

                        Label b2 = (b.GetControlFromPosition(0, 1)) as Label;
                        b2.Font = txtsettings.Font_label;
                        b2.ForeColor = txtsettings.Color_label;
                    }

                    Label a = (this.tableLayoutPanel2.GetControlFromPosition(i, j)) as Label;
                    if (a != null)
                    {
                        a.Font = txtsettings.Font_label;
                        a.ForeColor = txtsettings.Color_label;
                    }


                }
            }
        }


        /// <summary>
        /// For the stepped grid, whose cells are all plain Labels; the null check skips any cell
        /// that is not a Label.
        /// </summary>
        public void SetTtxtOptions_stepped(Options_text txtsettings)
        {
            this.ui_Title.ForeColor = txtsettings.Color_title;
            this.ui_Description.ForeColor = txtsettings.Color_description;
            this.ui_Title.Font = txtsettings.Font_title;
            this.ui_Description.Font = txtsettings.Font_description;

            int rowCount = this.tableLayoutPanel2.RowCount;
            int columnCount = this.tableLayoutPanel2.ColumnCount;
            for (int i = 0; i < columnCount; i++)
            {
                for (int j = 0; j < rowCount; j++)
                {
                    Label a = (this.tableLayoutPanel2.GetControlFromPosition(i, j)) as Label;
                    if (a != null)
                    {
                        a.Font = txtsettings.Font_label;
                        a.ForeColor = txtsettings.Color_label;
                    }


                }
            }
        }

        /// <summary>
        /// For the grid built by DynamiclyGenerateLabel. Every cell must be a nested panel, because
        /// a is used without a null check. Colours change only when isItem is set; otherwise the
        /// palette colours from the generator stay.
        /// </summary>
        public void SetTxtOptions_label(Options_text txtsettings)
        {
            this.ui_Title.ForeColor = txtsettings.Color_title;
            this.ui_Description.ForeColor = txtsettings.Color_description;
            this.ui_Title.Font = txtsettings.Font_title;
            this.ui_Description.Font = txtsettings.Font_description;

            int rowCount = this.tableLayoutPanel2.RowCount;
            int columnCount = this.tableLayoutPanel2.ColumnCount;
            for (int i = 0; i < columnCount; i++)
            {
                for (int j = 0; j < rowCount; j++)
                {
                    TableLayoutPanel a = (this.tableLayoutPanel2.GetControlFromPosition(i, j)) as TableLayoutPanel;

                    Label b1 = (a.GetControlFromPosition(0, 0)) as Label;
                    b1.Font = txtsettings.Font_label;
                    // Replaces the font set just above with a bold font of the same family and
                    // size, keeping names bold as the generator made them.
                    b1.Font = new Font(txtsettings.Font_label.FontFamily, txtsettings.Font_label.Size, FontStyle.Bold);

                    Label b2 = (a.GetControlFromPosition(0, 1)) as Label;
                    b2.Font = txtsettings.Font_label;
                    if (txtsettings.isItem)
                    {
                        b1.ForeColor = txtsettings.Color_label;
                        b2.ForeColor = txtsettings.Color_label;
                    }
                }
            }
        }

        public void SetStyleOptions(Options_style styleOptions)
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;

            //background
            Bitmap bg = new Bitmap(this.Width, this.Height);
            // A form-sized bitmap filled with the background colour becomes BackgroundImage; the
            // transparent BackColor and child backgrounds let it show through.
            Graphics g1 = Graphics.FromImage(bg);
            Rectangle rec = this.ClientRectangle;
            Brush brush = new SolidBrush(styleOptions.Color_background);
            g1.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.GammaCorrected;
            g1.FillRectangle(brush, rec);
            g1.Dispose();
            brush.Dispose();

            // Releases the bitmap from the previous call before the new one replaces it.
            this.BackgroundImage?.Dispose();
            this.BackgroundImage = bg;

            this.ui_Title.BackColor = Color.Transparent;
            this.ui_Description.BackColor = Color.Transparent;
            this.splitContainer1.Panel1.BackColor = Color.Transparent;
            this.splitContainer1.Panel2.BackColor = Color.Transparent;
            this.tableLayoutPanel1.BackColor = Color.Transparent;
            this.tableLayoutPanel2.BackColor = Color.Transparent;
            this.tableLayoutPanel3.BackColor = Color.Transparent;

            //stroke
            Rectangle b = pictureBox1.ClientRectangle;
            // The stroke is drawn on a copy of the current colour bar scaled to the control's
            // size, and that copy becomes the new Image. A second call therefore draws over the
            // first stroke; call setimage again to start from a plain bar.
            Bitmap bb = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            Graphics g2 = Graphics.FromImage(bb);
            if (pictureBox1.Image != null) g2.DrawImage(pictureBox1.Image, pictureBox1.ClientRectangle);

            // Draws the stroke 10 pixels inside the colour bar's edges, over the bar.
            b.Inflate(-10, -10);
            ControlPaint.DrawBorder(g2, b, styleOptions.Color_stroke, ButtonBorderStyle.Solid);
            g2.Dispose();
            pictureBox1.Image = bb;
        }

        /// <summary>
        /// Restores the constructor's borderless look with its light-gray transparency key. A
        /// background image set by SetStyleOptions stays in place.
        /// </summary>
        public void SetDefaultStyleOptions()
        {
            // the option is to set the form to  default 
            this.FormBorderStyle = FormBorderStyle.None;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.LightGray;
            this.TransparencyKey = this.BackColor;

        }

        /// <summary>
        /// Double-click shows a sizable tool-window border so the user can resize the form and drag
        /// the splitter. The single-click handler below removes the border but does not turn
        /// transparent back colour support back on.
        /// </summary>
        private void pictureBox1_DoubleClick(object sender, EventArgs e)
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.AutoSizeMode = AutoSizeMode.GrowOnly;

            this.AutoScaleMode = AutoScaleMode.Font;
            this.ForeColor = Color.Black;

            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.tableLayoutPanel1.SendToBack();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            this.FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>
        /// The splitter is held fixed while the panels resize, then one split panel is chosen to
        /// keep its size. A changed X means the left edge was dragged, so Panel2 with the strip and
        /// values keeps its width and the colour bar absorbs the change. Otherwise Panel1 keeps its
        /// width.
        /// </summary>
        private void D_LegendUI_Resize(object sender, EventArgs e)
        {
            splitContainer1.IsSplitterFixed = true;

            if (this.Location.X != oldFormLocation.X)
            {
                dir = Direction.Left;
            }
            else
            {
                dir = Direction.Right;
            }

            if (dir == Direction.Left)
            {
                splitContainer1.FixedPanel = FixedPanel.Panel2;
            }
            if (dir == Direction.Right)
            {
                splitContainer1.FixedPanel = FixedPanel.Panel1;
            }


            // Stored for the next resize comparison; the splitter is then freed so the user can
            // drag it again.
            oldFormLocation = this.Location;
            splitContainer1.IsSplitterFixed = false;
        }

        /// <summary>
        /// Cancelling the close and hiding instead keeps this instance and its built grid, so the
        /// owner can show it again.
        /// </summary>
        private void D_LegendUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Visible = false;
        }

        /// <summary>
        /// Mirrors pictureBox1_Click.
        /// </summary>
        private void pictures_Click(object sender, EventArgs e)
        {
            this.FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>
        /// Mirrors pictureBox1_DoubleClick.
        /// </summary>
        private void pictures_DoubleClick(object sender, EventArgs e)
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.AutoSizeMode = AutoSizeMode.GrowOnly;

            this.AutoScaleMode = AutoScaleMode.Font;
            this.ForeColor = Color.Black;

            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.tableLayoutPanel1.SendToBack();
        }

        private void pictureBox1_MouseHover(object sender, EventArgs e)
        {
            tip.Show("Single click to hide the window's border. \nDouble click to show the windows border and to adjust the proportions of the Legend's elements.", pictureBox1);
        }

        /// <summary>
        /// Only the components container is disposed here; the child controls are released through
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout in tableLayoutPanel1, which has five rows. The title spans row 0. The
        /// split container sits at column 1, row 2, and the description at column 1, row 4. The
        /// split container's Panel1 holds the colour bar, and Panel2 holds tableLayoutPanel3 with
        /// the 20-pixel strip and the value grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.ui_Title = new System.Windows.Forms.Label();
            this.ui_Description = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(106, 306);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.DoubleClick += new System.EventHandler(this.pictureBox1_DoubleClick);
            this.pictureBox1.MouseHover += new System.EventHandler(this.pictureBox1_MouseHover);
            // 
            // ui_Title
            // 
            this.ui_Title.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.ui_Title, 2);
            this.ui_Title.Dock = System.Windows.Forms.DockStyle.Left;
            this.ui_Title.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ui_Title.Location = new System.Drawing.Point(3, 0);
            this.ui_Title.Name = "ui_Title";
            this.ui_Title.Size = new System.Drawing.Size(54, 66);
            this.ui_Title.TabIndex = 1;
            this.ui_Title.Text = "TITLE";
            this.ui_Title.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // ui_Description
            // 
            this.ui_Description.AutoSize = true;
            this.ui_Description.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ui_Description.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ui_Description.Location = new System.Drawing.Point(26, 394);
            this.ui_Description.Name = "ui_Description";
            this.ui_Description.Size = new System.Drawing.Size(205, 68);
            this.ui_Description.TabIndex = 2;
            this.ui_Description.Text = "Description";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.90991F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 90.09009F));
            this.tableLayoutPanel1.Controls.Add(this.ui_Description, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.splitContainer1, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.ui_Title, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(234, 462);
            this.tableLayoutPanel1.TabIndex = 5;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(26, 79);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.pictureBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel3);
            this.splitContainer1.Size = new System.Drawing.Size(205, 306);
            this.splitContainer1.SplitterDistance = 106;
            this.splitContainer1.TabIndex = 3;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.pictureBox2, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 1, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(95, 306);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox2.Location = new System.Drawing.Point(0, 0);
            this.pictureBox2.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(20, 306);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 5;
            this.pictureBox2.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Location = new System.Drawing.Point(23, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(69, 231);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // D_LegendUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(234, 462);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(125, 250);
            this.Name = "D_LegendUI";
            this.Text = "D_LegendUI";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.D_LegendUI_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
