namespace CORE.Grasshopper
{
    partial class SectionSelectorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.OKbutton = new System.Windows.Forms.Button();
            this.availableSectionsListBox = new System.Windows.Forms.ListBox();
            this.sectionTypeComboBox = new System.Windows.Forms.ComboBox();
            this.selectSectionButton = new System.Windows.Forms.Button();
            this.selectedSectionsListBox = new System.Windows.Forms.ListBox();
            this.deleteSectionButton = new System.Windows.Forms.Button();
            this.moveUpButton = new System.Windows.Forms.Button();
            this.moveDownButton = new System.Windows.Forms.Button();
            this.deleteAllSectionButton = new System.Windows.Forms.Button();
            this.selectAllSectionButton = new System.Windows.Forms.Button();
            this.moveTopButton = new System.Windows.Forms.Button();
            this.moveBottomButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.unitsComboBox = new System.Windows.Forms.ComboBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // OKbutton
            // 
            this.OKbutton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.OKbutton.Location = new System.Drawing.Point(386, 5);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(75, 25);
            this.OKbutton.TabIndex = 2;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // availableSectionsListBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.availableSectionsListBox, 2);
            this.availableSectionsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.availableSectionsListBox.FormattingEnabled = true;
            this.availableSectionsListBox.HorizontalScrollbar = true;
            this.availableSectionsListBox.Location = new System.Drawing.Point(3, 38);
            this.availableSectionsListBox.Name = "availableSectionsListBox";
            this.tableLayoutPanel1.SetRowSpan(this.availableSectionsListBox, 6);
            this.availableSectionsListBox.Size = new System.Drawing.Size(236, 314);
            this.availableSectionsListBox.TabIndex = 11;
            // 
            // sectionTypeComboBox
            // 
            this.sectionTypeComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.sectionTypeComboBox.FormattingEnabled = true;
            this.sectionTypeComboBox.Location = new System.Drawing.Point(131, 7);
            this.sectionTypeComboBox.Name = "sectionTypeComboBox";
            this.sectionTypeComboBox.Size = new System.Drawing.Size(100, 21);
            this.sectionTypeComboBox.TabIndex = 1;
            this.sectionTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.sectionTypeComboBox_SelectedIndexChanged);
            // 
            // selectSectionButton
            // 
            this.selectSectionButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.selectSectionButton.Image = global::CORE.Grasshopper.Properties.Resources.ArrowRight;
            this.selectSectionButton.Location = new System.Drawing.Point(254, 128);
            this.selectSectionButton.Name = "selectSectionButton";
            this.selectSectionButton.Size = new System.Drawing.Size(36, 25);
            this.selectSectionButton.TabIndex = 3;
            this.selectSectionButton.UseVisualStyleBackColor = true;
            this.selectSectionButton.Click += new System.EventHandler(this.selectSectionButton_Click);
            // 
            // selectedSectionsListBox
            // 
            this.selectedSectionsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedSectionsListBox.FormattingEnabled = true;
            this.selectedSectionsListBox.HorizontalScrollbar = true;
            this.selectedSectionsListBox.Location = new System.Drawing.Point(305, 38);
            this.selectedSectionsListBox.Name = "selectedSectionsListBox";
            this.tableLayoutPanel1.SetRowSpan(this.selectedSectionsListBox, 6);
            this.selectedSectionsListBox.Size = new System.Drawing.Size(237, 314);
            this.selectedSectionsListBox.TabIndex = 12;
            // 
            // deleteSectionButton
            // 
            this.deleteSectionButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.deleteSectionButton.Image = global::CORE.Grasshopper.Properties.Resources.ArrowLeft;
            this.deleteSectionButton.Location = new System.Drawing.Point(254, 163);
            this.deleteSectionButton.Name = "deleteSectionButton";
            this.deleteSectionButton.Size = new System.Drawing.Size(36, 25);
            this.deleteSectionButton.TabIndex = 4;
            this.deleteSectionButton.Text = "<";
            this.deleteSectionButton.UseVisualStyleBackColor = true;
            this.deleteSectionButton.Click += new System.EventHandler(this.deleteSectionButton_Click);
            // 
            // moveUpButton
            // 
            this.moveUpButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moveUpButton.Image = global::CORE.Grasshopper.Properties.Resources.ArrowUp;
            this.moveUpButton.Location = new System.Drawing.Point(558, 163);
            this.moveUpButton.Name = "moveUpButton";
            this.moveUpButton.Size = new System.Drawing.Size(36, 25);
            this.moveUpButton.TabIndex = 8;
            this.moveUpButton.UseVisualStyleBackColor = true;
            this.moveUpButton.Click += new System.EventHandler(this.moveUpButton_Click);
            // 
            // moveDownButton
            // 
            this.moveDownButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moveDownButton.Image = global::CORE.Grasshopper.Properties.Resources.ArrowDown;
            this.moveDownButton.Location = new System.Drawing.Point(558, 198);
            this.moveDownButton.Name = "moveDownButton";
            this.moveDownButton.Size = new System.Drawing.Size(36, 25);
            this.moveDownButton.TabIndex = 9;
            this.moveDownButton.UseVisualStyleBackColor = true;
            this.moveDownButton.Click += new System.EventHandler(this.moveDownButton_Click);
            // 
            // deleteAllSectionButton
            // 
            this.deleteAllSectionButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.deleteAllSectionButton.Image = global::CORE.Grasshopper.Properties.Resources.ArrowDoubleLeft;
            this.deleteAllSectionButton.Location = new System.Drawing.Point(254, 233);
            this.deleteAllSectionButton.Name = "deleteAllSectionButton";
            this.deleteAllSectionButton.Size = new System.Drawing.Size(36, 25);
            this.deleteAllSectionButton.TabIndex = 6;
            this.deleteAllSectionButton.UseVisualStyleBackColor = true;
            this.deleteAllSectionButton.Click += new System.EventHandler(this.deleteAllSectionButton_Click);
            // 
            // selectAllSectionButton
            // 
            this.selectAllSectionButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.selectAllSectionButton.Image = global::CORE.Grasshopper.Properties.Resources.ArrowDoubleRight;
            this.selectAllSectionButton.Location = new System.Drawing.Point(254, 198);
            this.selectAllSectionButton.Name = "selectAllSectionButton";
            this.selectAllSectionButton.Size = new System.Drawing.Size(36, 25);
            this.selectAllSectionButton.TabIndex = 5;
            this.selectAllSectionButton.UseVisualStyleBackColor = true;
            this.selectAllSectionButton.Click += new System.EventHandler(this.selectAllSectionButton_Click);
            // 
            // moveTopButton
            // 
            this.moveTopButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moveTopButton.Image = global::CORE.Grasshopper.Properties.Resources.ArrowDoubleUp;
            this.moveTopButton.Location = new System.Drawing.Point(558, 128);
            this.moveTopButton.Name = "moveTopButton";
            this.moveTopButton.Size = new System.Drawing.Size(36, 25);
            this.moveTopButton.TabIndex = 7;
            this.moveTopButton.UseVisualStyleBackColor = true;
            this.moveTopButton.Click += new System.EventHandler(this.moveTopButton_Click);
            // 
            // moveBottomButton
            // 
            this.moveBottomButton.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.moveBottomButton.Image = global::CORE.Grasshopper.Properties.Resources.ArrowDoubleDown;
            this.moveBottomButton.Location = new System.Drawing.Point(558, 233);
            this.moveBottomButton.Name = "moveBottomButton";
            this.moveBottomButton.Size = new System.Drawing.Size(36, 25);
            this.moveBottomButton.TabIndex = 10;
            this.moveBottomButton.UseVisualStyleBackColor = true;
            this.moveBottomButton.Click += new System.EventHandler(this.moveBottomButton_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.Controls.Add(this.unitsComboBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.OKbutton, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.availableSectionsListBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.selectedSectionsListBox, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.deleteAllSectionButton, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.selectAllSectionButton, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.deleteSectionButton, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.selectSectionButton, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.moveBottomButton, 4, 5);
            this.tableLayoutPanel1.Controls.Add(this.moveDownButton, 4, 4);
            this.tableLayoutPanel1.Controls.Add(this.moveUpButton, 4, 3);
            this.tableLayoutPanel1.Controls.Add(this.moveTopButton, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.sectionTypeComboBox, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 7;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(608, 355);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // unitsComboBox
            // 
            this.unitsComboBox.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.unitsComboBox.FormattingEnabled = true;
            this.unitsComboBox.Location = new System.Drawing.Point(10, 7);
            this.unitsComboBox.Name = "unitsComboBox";
            this.unitsComboBox.Size = new System.Drawing.Size(100, 21);
            this.unitsComboBox.TabIndex = 0;
            this.unitsComboBox.SelectedIndexChanged += new System.EventHandler(this.unitsComboBox_SelectedIndexChanged);
            // 
            // SectionSelectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(608, 355);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SectionSelectorForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Section Name Selector";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button OKbutton;
        private System.Windows.Forms.ListBox availableSectionsListBox;
        private System.Windows.Forms.ComboBox sectionTypeComboBox;
        private System.Windows.Forms.Button selectSectionButton;
        private System.Windows.Forms.ListBox selectedSectionsListBox;
        private System.Windows.Forms.Button deleteSectionButton;
        private System.Windows.Forms.Button moveUpButton;
        private System.Windows.Forms.Button moveDownButton;
        private System.Windows.Forms.Button deleteAllSectionButton;
        private System.Windows.Forms.Button selectAllSectionButton;
        private System.Windows.Forms.Button moveTopButton;
        private System.Windows.Forms.Button moveBottomButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ComboBox unitsComboBox;
    }
}
