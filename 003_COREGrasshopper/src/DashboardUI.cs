/*
 * A borderless, always-on-top form that shows one large label. Its background colour is also the
 * transparency key, so only the label text stays visible. SetLabel writes a number directly into
 * the label, while the Label property also raises PropertyChanged through a privately held
 * delegate. Hovering over the label gives the form a tool-window frame, and leaving the form
 * removes that frame again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CORE.Grasshopper
{
    public class DashboardUI : Form
    {
        public string _label;
        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                InvokePropertyChanged(new PropertyChangedEventArgs("Label"));
                // PropertyChanged is raised before the text is set, so handlers see the new _label
                // while the label still shows the old text.
                label1.Text = Label;
            }
        }

        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Handlers are stored in _propertyChanged, which is marked NonSerialized.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _propertyChanged += value;
            }

            remove
            {
                _propertyChanged -= value;
            }
        }

        public DashboardUI()
        {
            InitializeComponent();
            ShowInTaskbar = false;
            TopMost = true;
            FormBorderStyle = FormBorderStyle.None;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.LightGray;
            // Pixels in LightGray are drawn transparent, which hides the form background and
            // leaves the white label text visible.
            this.TransparencyKey = this.BackColor;
            label1.ForeColor = Color.White;
            label1.Text = "Hello";
        }

        /// <summary>
        /// Bypasses the Label property, so _label keeps its value and PropertyChanged is not
        /// raised.
        /// </summary>
        public void SetLabel(decimal value)
        {
            label1.Text = value.ToString();
        }

        private void label1_MouseEnter(object sender, EventArgs e)
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            // DashboardUI_MouseLeave takes the frame away again, but it does not restore the style
            // or the ForeColor set here.
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ForeColor = Color.HotPink;
        }

        private void label1_MouseLeave(object sender, EventArgs e)
        {
        }

        private void DashboardUI_MouseLeave(object sender, EventArgs e)
        {
            FormBorderStyle = FormBorderStyle.None;
        }

        [NonSerialized]
        private PropertyChangedEventHandler _propertyChanged;
        private void InvokePropertyChanged(PropertyChangedEventArgs e)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave it null.
            PropertyChangedEventHandler handler = _propertyChanged;
            if (handler != null) handler(this, e);
        }










        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(33, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 37);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            this.label1.MouseEnter += new System.EventHandler(this.label1_MouseEnter);
            this.label1.MouseLeave += new System.EventHandler(this.label1_MouseLeave);
            // 
            // DashboardUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(184, 162);
            this.Controls.Add(this.label1);
            this.Name = "DashboardUI";
            this.MouseLeave += new System.EventHandler(this.DashboardUI_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
