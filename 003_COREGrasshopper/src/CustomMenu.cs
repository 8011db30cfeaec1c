/*
 * A WinForms form with four drop-down lists (unit system, steel shape family, section name and
 * justification) whose chosen positions are exposed as properties for a caller to read back. The
 * section list depends on the other two boxes: it is filled from the SteelCatalog dictionary for
 * the chosen shape family, imperial or metric according to the unit box. Building therefore runs
 * in the order units, shapes, section names, justification. The section fill reads the unit and
 * shape boxes, and the reset path of a fill writes to the justification box, which only happens
 * once all four exist. Changing units refills the section names and keeps the stored section
 * position. Changing shape refills them from a default position and sets justification to
 * centroid.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;

using GH_IO;
using GH_IO.Serialization;

using CORE.Grasshopper.Toolbox;
namespace CORE.Grasshopper
{
    public class CustomMenu : Form
    {
        /// <summary>
        /// Position 0 is "Imperial"; every fill method picks the metric catalog for any other
        /// position.
        /// </summary>
        private ComboBox unitTypeCB;
        public int UnitTypeIndex { get; set; }
        /// <summary>
        /// Gets the same value as UnitTypeIndex, but only in the unit handler; the constructor and
        /// Reset leave it untouched.
        /// </summary>
        public int UnitType { get; set; }

        private ComboBox shapeTypeCB;

        /// <summary>
        /// Position in the shape list, which is not the same as the ShapeType code.
        /// </summary>
        public int ShapeTypeIndex { get; set; }
        /// <summary>
        /// Code returned by DetermineShapeType, which follows its own order: "Angle" sits at list
        /// position 6 but yields code 13.
        /// </summary>
        public int ShapeType { get; set; }

        private ComboBox sNameCB;
        /// <summary>
        /// Position in the section list, reused to restore the selection whenever a fill runs
        /// without reset.
        /// </summary>
        public int SNameIndex { get; set; }
        public string SNameString { get; set; }

        private ComboBox justificationCB;

        /// <summary>
        /// Position in the justification list; the items must stay in the order of
        /// ShapeSweeper.eJustification, because the fill methods assign the integer value of
        /// Centroid directly as a list position.
        /// </summary>
        public int JustificationIndex { get; set; }

        /// <summary>
        /// Each index is assigned straight to a SelectedIndex, so it must be a valid position in
        /// its list; sectionNameIndex must exist in the catalog chosen by the shape and unit
        /// indices.
        /// </summary>
        public CustomMenu(int shapeTypeIndex, int sectionNameIndex, int justificationIndex, int unitTypeIndex = 0)
        {
            this.UnitTypeIndex = unitTypeIndex;
            this.ShapeTypeIndex = shapeTypeIndex;
            this.SNameIndex = sectionNameIndex;
            this.JustificationIndex = justificationIndex;

            // InitializeSectionNameCB reads unitTypeCB and shapeTypeCB, so those two must be built
            // before it.
            InitializeUnitTypeCB();
            InitializeShapeTypeCB();
            InitializeSectionNameCB();
            InitializeJustification();
        }

        /// <summary>
        /// Disposes the combo boxes and builds a fresh set from the given indices in their place.
        /// </summary>
        public void Reset(int shapeTypeIndex, int sectionNameIndex, int justificationIndex, int unitTypeIndex)
        {
            this.UnitTypeIndex = unitTypeIndex;
            this.ShapeTypeIndex = shapeTypeIndex;
            this.SNameIndex = sectionNameIndex;
            this.JustificationIndex = justificationIndex;

            unitTypeCB.Dispose();
            shapeTypeCB.Dispose();
            sNameCB.Dispose();
            justificationCB.Dispose();

            // Same build order as the constructor, for the same reason: the section fill reads the
            // newly built unit and shape boxes.
            InitializeUnitTypeCB();
            InitializeShapeTypeCB();
            InitializeSectionNameCB();
            InitializeJustification();
        }

        private void InitializeUnitTypeCB()
        {
            unitTypeCB = new ComboBox();
            unitTypeCB.Name = "unitTypeCB";
            // DropDownList blocks typed text, so SelectedItem is always one of the listed items or
            // null.
            unitTypeCB.DropDownStyle = ComboBoxStyle.DropDownList;
            unitTypeCB.DropDownWidth = 100;
            unitTypeCB.DropDownHeight = 110;
            unitTypeCB.Items.AddRange(new object[] { "Imperial", "Metric" });
            unitTypeCB.Size = new Size(100, 20);
            unitTypeCB.TabIndex = 0;

            // The selection is made before the handler is attached, because the unit handler would
            // otherwise run now and read a shape box that does not exist yet.
            unitTypeCB.SelectedIndex = this.UnitTypeIndex;
            this.Controls.Add(unitTypeCB);
            unitTypeCB.SelectedIndexChanged += new EventHandler(unitTypeCB_SelectedIndexChanged);
        }

        private void InitializeShapeTypeCB()
        {
            shapeTypeCB = new ComboBox();
            shapeTypeCB.Name = "shapeTypeCB";
            shapeTypeCB.DropDownStyle = ComboBoxStyle.DropDownList;
            shapeTypeCB.DropDownWidth = 100;
            shapeTypeCB.DropDownHeight = 110;
            shapeTypeCB.Items.AddRange(new object[] { "WShape", "MShape", "SShape", "HPShape", "CChannel", "MCChannel", "Angle", "WTShape", "MTShape", "STShape", "HSSTube", "HSSPipe", "Pipe", "LLShape" });
            shapeTypeCB.Size = new Size(100, 20);
            shapeTypeCB.TabIndex = 1;

            // Selecting before attaching the handler avoids a reset fill here, which would write
            // to a justification box not yet built.
            shapeTypeCB.SelectedIndex = this.ShapeTypeIndex;
            this.Controls.Add(shapeTypeCB);
            shapeTypeCB.SelectedIndexChanged += new EventHandler(shapeTypeCB_SelectedIndexChanged);
        }

        private void InitializeSectionNameCB()
        {
            sNameCB = new ComboBox();
            sNameCB.Name = "shapeCB";
            sNameCB.DropDownStyle = ComboBoxStyle.DropDownList;
            sNameCB.DropDownWidth = 100;
            sNameCB.DropDownHeight = 85;
            sNameCB.Size = new Size(100, 20);
            sNameCB.TabIndex = 2;

            // No items or selection are set here: DetermineShapeType fills and selects the list
            // through the matching Initialize method using the stored SNameIndex, and its return
            // code becomes ShapeType.
            this.ShapeType = DetermineShapeType(shapeTypeCB.SelectedItem.ToString());
            this.Controls.Add(sNameCB);
            sNameCB.SelectedIndexChanged += new EventHandler(sNameCB_SelectedIndexChanged);
        }

        private void InitializeJustification()
        {
            justificationCB = new ComboBox();
            justificationCB.Name = "justificationCB";
            justificationCB.DropDownStyle = ComboBoxStyle.DropDownList;
            justificationCB.DropDownWidth = 100;
            justificationCB.DropDownHeight = 65;
            justificationCB.Items.AddRange(new Object[] { "Top Left", "Top Center", "Top Right", "Center Left", "Centroid", "Center Right", "Bottom Left", "Bottom Center", "Bottom Right" });
            justificationCB.Size = new Size(100, 20);
            justificationCB.TabIndex = 3;

            // JustificationIndex already holds this value, so the handler is attached only after
            // the selection.
            justificationCB.SelectedIndex = this.JustificationIndex;
            this.Controls.Add(justificationCB);
            justificationCB.SelectedIndexChanged += new EventHandler(justificationCB_SelectedIndexChanged);
        }

        /// <summary>
        /// Maps a shape list entry to its code and, as a side effect, refills the section list for
        /// that family, passing resetIndexes on to the fill. Each of the 14 shape list entries has
        /// a case, and the codes 0 to 13 are each used once. Any other name returns -1 and leaves
        /// the section list as it was.
        /// </summary>
        private int DetermineShapeType(string type, bool resetIndexes = false)
        {
            switch (type)
            {
                case "WShape":
                    InitializeWShape(resetIndexes);
                    return 0;
                case "HSSPipe":
                    InitializeHSSPipe(resetIndexes);
                    return 9;
                case "MShape":
                    InitializeMShape(resetIndexes);
                    return 6;
                case "HPShape":
                    InitializeHPShape(resetIndexes);
                    return 11;
                case "SShape":
                    InitializeSShape(resetIndexes);
                    return 3;
                case "CChannel":
                    InitializeCChannel(resetIndexes);
                    return 12;
                case "MCChannel":
                    InitializeMCChannel(resetIndexes);
                    return 7;
                case "Angle":
                    InitializeAngle(resetIndexes);
                    return 13;
                case "WTShape":
                    InitializeWTShape(resetIndexes);
                    return 1;
                case "MTShape":
                    InitializeMTShape(resetIndexes);
                    return 5;
                case "STShape":
                    InitializeSTShape(resetIndexes);
                    return 2;
                case "HSSTube":
                    InitializeHSSTube(resetIndexes);
                    return 10;
                case "Pipe":
                    InitializePipe(resetIndexes);
                    return 4;
                case "LLShape":
                    InitializeLLShape(resetIndexes);
                    return 8;
                default:
                    return -1;
            }
        }

        // methods to initialize sNameCB
        // SAME FOR METRIC AND IMPERIAL
        private void InitializeWShape(bool resetIndex)
        {
            // Every fill method follows this pattern: clear, list the NAME of each catalog entry
            // in dictionary order, select, then copy the selected text to SNameString.
            sNameCB.Items.Clear();
            IEnumerable<WShape> collection;
            // The choice of catalog reads the unit box itself, not UnitTypeIndex.
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myWShapes.Values;
            }
            else
            {
                collection = SteelCatalog.myWShapesMetric.Values;
            }

            foreach (WShape w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            // On reset, justification goes to "Centroid" and the stored index is kept in step.
            if (resetIndex)
            {
                // WShape alone resets to position 191 instead of 0, so its catalog must hold at
                // least 192 entries in either unit system.
                sNameCB.SelectedIndex = 191;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                // Reusing the stored position is how a unit change keeps the same place in the
                // other system's list.
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            // Once the section handler is attached, the selection above already sets SNameString
            // and SNameIndex through it; on the first build no handler is attached yet, so this
            // line supplies the string.
            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeHSSPipe(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<HSSPipe> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myHSSPipes.Values;
            }
            else
            {
                collection = SteelCatalog.myHSSPipesMetric.Values;
            }

            foreach (HSSPipe w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                // Every family other than WShape resets to its first section.
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeMShape(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<MShape> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myMShapes.Values;
            }
            else
            {
                collection = SteelCatalog.myMShapesMetric.Values;
            }

            foreach (MShape w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeHPShape(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<HPShape> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myHPShapes.Values;
            }
            else
            {
                collection = SteelCatalog.myHPShapesMetric.Values;
            }

            foreach (HPShape w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeSShape(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<SShape> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.mySShapes.Values;
            }
            else
            {
                collection = SteelCatalog.mySShapesMetric.Values;
            }

            foreach (SShape w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeCChannel(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<CChannel> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myCChannels.Values;
            }
            else
            {
                collection = SteelCatalog.myCChannelsMetric.Values;
            }

            foreach (CChannel w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeMCChannel(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<MCChannel> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myMCChannels.Values;
            }
            else
            {
                collection = SteelCatalog.myMCChannelsMetric.Values;
            }

            foreach (MCChannel w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeWTShape(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<WTShape> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myWTShapes.Values;
            }
            else
            {
                collection = SteelCatalog.myWTShapesMetric.Values;
            }

            foreach (WTShape w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeMTShape(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<MTShape> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myMTShapes.Values;
            }
            else
            {
                collection = SteelCatalog.myMTShapesMetric.Values;
            }

            foreach (MTShape w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeSTShape(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<STShape> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.mySTShapes.Values;
            }
            else
            {
                collection = SteelCatalog.mySTShapesMetric.Values;
            }

            foreach (STShape w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeHSSTube(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<HSSTube> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myHSSTubes.Values;
            }
            else
            {
                collection = SteelCatalog.myHSSTubesMetric.Values;
            }

            foreach (HSSTube w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeAngle(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<Angle> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myAngles.Values;
            }
            else
            {
                collection = SteelCatalog.myAnglesMetric.Values;
            }

            foreach (Angle w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializePipe(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<Pipe> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myPipes.Values;
            }
            else
            {
                collection = SteelCatalog.myPipesMetric.Values;
            }

            foreach (Pipe w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void InitializeLLShape(bool resetIndex)
        {
            sNameCB.Items.Clear();
            IEnumerable<LLShape> collection;
            if (this.unitTypeCB.SelectedIndex == 0)
            {
                collection = SteelCatalog.myLLShapes.Values;
            }
            else
            {
                collection = SteelCatalog.myLLShapesMetric.Values;
            }

            foreach (LLShape w in collection)
            {
                sNameCB.Items.Add(w.NAME);
            }

            if (resetIndex)
            {
                sNameCB.SelectedIndex = 0;
                justificationCB.SelectedIndex = (int)ShapeSweeper.eJustification.Centroid;
                this.JustificationIndex = justificationCB.SelectedIndex;
            }
            else
            {
                sNameCB.SelectedIndex = this.SNameIndex;
            }

            this.SNameString = sNameCB.SelectedItem.ToString();
        }

        private void unitTypeCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both unit properties get the same position. The shape code is recomputed so that the
            // section names are refilled for the new unit system without reset, which leaves
            // justification alone.
            this.UnitType = unitTypeCB.SelectedIndex;
            this.UnitTypeIndex = unitTypeCB.SelectedIndex;
            this.ShapeType = DetermineShapeType(shapeTypeCB.SelectedItem.ToString());
            this.ShapeTypeIndex = shapeTypeCB.SelectedIndex;
        }

        private void shapeTypeCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new shape family resets the section choice and justification, since the old
            // section position does not carry over to another family's list.
            this.ShapeType = DetermineShapeType(shapeTypeCB.SelectedItem.ToString(), true);
            // ShapeTypeIndex is stored only after the refill has run.
            this.ShapeTypeIndex = shapeTypeCB.SelectedIndex;
        }

        /// <summary>
        /// Clearing the items on a refill also fires this handler; with no selection it leaves the
        /// stored name and index to the refill.
        /// </summary>
        private void sNameCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sNameCB.SelectedItem == null) return;
            this.SNameString = sNameCB.SelectedItem.ToString();
            this.SNameIndex = sNameCB.SelectedIndex;
        }

        private void justificationCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Also fires when a reset fill sets justification to centroid, storing the same value
            // that the fill stores itself.
            this.JustificationIndex = justificationCB.SelectedIndex;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CustomMenu
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "CustomMenu";
            this.Load += new System.EventHandler(this.CustomMenu_Load);
            this.ResumeLayout(false);

        }

        private void CustomMenu_Load(object sender, EventArgs e)
        {

        }
    }
}
