/*
 * Implements a dialog for picking an ordered list of section names, from the steel catalogs or
 * from caller-supplied strings. Whenever either combo box changes, DetermineShapeType refills the
 * left list for the chosen section type and unit system. The arrow buttons copy names into the
 * right list, remove them, or reorder them there. The right list is never cleared by a type or
 * units change, so picks from several catalogs build up together. A caller can preload choices
 * with SetSelected and UserStringList, show the form, and after OK read the result through
 * GetSelectedSectionNames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CORE.Grasshopper.Toolbox;

namespace CORE.Grasshopper
{
    public partial class SectionSelectorForm : Form
    {

        /// <summary>
        /// Backing store for the "UserStrings" entry. It is created once and only ever appended to
        /// or cleared, never replaced.
        /// </summary>
        private List<string> _userStringList = new List<string>();
        /// <summary>
        /// Assigning this property appends to the existing strings instead of replacing them. For
        /// example, setting {"A"} and then {"B"} leaves {"A","B"}. Call ResetUserStringList first
        /// to start fresh.
        /// </summary>
        public List<string> UserStringList
        {
            get { return _userStringList; }
            set
            {
                _userStringList.AddRange(value);
                // The visible list is rebuilt only when "UserStrings" is the active type.
                // Otherwise the new strings appear when that type is next chosen. This read
                // depends on the constructor having already selected an item.
                if (sectionTypeComboBox.SelectedItem.ToString() == "UserStrings")
                {
                    DetermineShapeType(sectionTypeComboBox.SelectedItem.ToString());
                }
            }
        }

        /// <summary>
        /// InitializeComponent has to run first, because every control referenced afterwards is
        /// created there.
        /// </summary>
        public SectionSelectorForm()
        {
            InitializeComponent();

            // The left list allows multi-selection so several names can be copied at once. The
            // right list allows exactly one selection, which the move buttons depend on, since
            // they work on a single SelectedIndex.
            availableSectionsListBox.SelectionMode = SelectionMode.MultiExtended;
            selectedSectionsListBox.SelectionMode = SelectionMode.One;

            // Selecting the combo items fires their change handlers, so the left list is already
            // filled when the constructor returns.
            InitializeComboBoxes();
        }

        /// <summary>
        /// Fills the right list only while it is empty, so repeated calls (for example, reopening
        /// the dialog) do not duplicate entries. If it already holds anything, the argument is
        /// ignored.
        /// </summary>
        public void SetSelected(List<string> selectedStrings)
        {
            if (selectedSectionsListBox.Items.Count == 0)
            {
                foreach (string s in selectedStrings)
                {
                    selectedSectionsListBox.Items.Add(s);
                }
            }

        }

        /// <summary>
        /// Empties the user-string store. The left list is cleared right away only if it is
        /// currently showing user strings; otherwise it is rebuilt from catalog data when next
        /// shown anyway.
        /// </summary>
        public void ResetUserStringList()
        {
            _userStringList.Clear();
            if (sectionTypeComboBox.SelectedItem.ToString() == "UserStrings")
            {
                availableSectionsListBox.Items.Clear();
            }
        }

        /// <summary>
        /// Order matters here. The section type gets its index before the units do, because the
        /// units handler reads sectionTypeComboBox.SelectedItem. Trace: setting the type index to 0
        /// runs InitializeWShape while units is still -1, so the metric branch fills the list.
        /// Setting units to 0 then rebuilds it from the imperial catalog.
        /// </summary>
        private void InitializeComboBoxes()
        {
            unitsComboBox.Items.AddRange(new object[] { "Imperial", "Metric" });
            sectionTypeComboBox.Items.AddRange(new object[] { "WShape", "MShape", "SShape", "HPShape", "CChannel", "MCChannel", "Angle", "WTShape", "MTShape", "STShape", "HSSTube", "HSSPipe", "Pipe", "LLShape", "UserStrings" });
            sectionTypeComboBox.SelectedIndex = 0;
            unitsComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Maps the combo text to the matching fill method. The strings must match the items added
        /// in InitializeComboBoxes exactly. Any other text falls through to default and leaves the
        /// left list as it was.
        /// </summary>
        private void DetermineShapeType(string type)
        {
            switch (type)
            {
                case "WShape":
                    InitializeWShape();
                    break;
                case "HSSPipe":
                    InitializeHSSPipe();
                    break;
                case "MShape":
                    InitializeMShape();
                    break;
                case "HPShape":
                    InitializeHPShape();
                    break;
                case "SShape":
                    InitializeSShape();
                    break;
                case "CChannel":
                    InitializeCChannel();
                    break;
                case "MCChannel":
                    InitializeMCChannel();
                    break;
                case "Angle":
                    InitializeAngle();
                    break;
                case "WTShape":
                    InitializeWTShape();
                    break;
                case "MTShape":
                    InitializeMTShape();
                    break;
                case "STShape":
                    InitializeSTShape();
                    break;
                case "HSSTube":
                    InitializeHSSTube();
                    break;
                case "Pipe":
                    InitializePipe();
                    break;
                case "LLShape":
                    InitializeLLShape();
                    break;
                case "UserStrings":
                    InitializeUserStrings();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Each catalog fill method follows the same pattern. It clears the left list, picks the
        /// imperial dictionary when units index is 0 (otherwise the metric one), and lists the NAME
        /// of each value in reverse enumeration order. It then selects the first entry.
        /// </summary>
        private void InitializeWShape()
        {
            availableSectionsListBox.Items.Clear();
            List<WShape> steelSections = new List<WShape>();

            // Any units index other than 0, including -1 before the units combo is set, takes the
            // metric branch.
            if (unitsComboBox.SelectedIndex == 0)
            {
                // Reverse flips the order in which the dictionary yields its values. A catalog
                // enumerating W4, W5, W6 would be shown as W6, W5, W4.
                steelSections = SteelCatalog.myWShapes.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myWShapesMetric.Values.Reverse().ToList();
            }

            foreach (WShape i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }
            // Preselecting the first entry lets the single-arrow button copy something without the
            // user having to click the list first.
            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern as InitializeWShape, reading the M-shape dictionaries.
        /// </summary>
        private void InitializeMShape()
        {
            availableSectionsListBox.Items.Clear();
            List<MShape> steelSections = new List<MShape>();

            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.myMShapes.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myMShapesMetric.Values.Reverse().ToList();
            }

            foreach (MShape i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }
            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the S-shape dictionaries.
        /// </summary>
        private void InitializeSShape()
        {
            availableSectionsListBox.Items.Clear();
            List<SShape> steelSections = new List<SShape>();

            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.mySShapes.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.mySShapesMetric.Values.Reverse().ToList();
            }

            foreach (SShape i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }

            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the HP-shape dictionaries.
        /// </summary>
        private void InitializeHPShape()
        {
            availableSectionsListBox.Items.Clear();
            List<HPShape> steelSections = new List<HPShape>();

            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.myHPShapes.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myHPShapesMetric.Values.Reverse().ToList();
            }


            foreach (HPShape i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }
            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the C-channel dictionaries.
        /// </summary>
        private void InitializeCChannel()
        {
            availableSectionsListBox.Items.Clear();
            List<CChannel> steelSections = new List<CChannel>();

            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.myCChannels.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myCChannelsMetric.Values.Reverse().ToList();
            }


            foreach (CChannel i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }

            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the MC-channel dictionaries.
        /// </summary>
        private void InitializeMCChannel()
        {
            availableSectionsListBox.Items.Clear();
            List<MCChannel> steelSections = new List<MCChannel>();

            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.myMCChannels.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myMCChannelsMetric.Values.Reverse().ToList();
            }

            foreach (MCChannel i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }

            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the angle dictionaries.
        /// </summary>
        private void InitializeAngle()
        {
            availableSectionsListBox.Items.Clear();
            List<Angle> steelSections = new List<Angle>();

            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.myAngles.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myAnglesMetric.Values.Reverse().ToList();
            }


            foreach (Angle i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }

            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the WT-shape dictionaries.
        /// </summary>
        private void InitializeWTShape()
        {
            availableSectionsListBox.Items.Clear();
            List<WTShape> steelSections = new List<WTShape>();

            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.myWTShapes.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myWTShapesMetric.Values.Reverse().ToList();
            }


            foreach (WTShape i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }
            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the MT-shape dictionaries.
        /// </summary>
        private void InitializeMTShape()
        {
            availableSectionsListBox.Items.Clear();
            List<MTShape> steelSections = new List<MTShape>();

            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.myMTShapes.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myMTShapesMetric.Values.Reverse().ToList();
            }


            foreach (MTShape i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }
            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the ST-shape dictionaries.
        /// </summary>
        private void InitializeSTShape()
        {
            availableSectionsListBox.Items.Clear();
            List<STShape> steelSections = new List<STShape>();

            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.mySTShapes.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.mySTShapesMetric.Values.Reverse().ToList();
            }


            foreach (STShape i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }
            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the HSS tube dictionaries.
        /// </summary>
        private void InitializeHSSTube()
        {
            availableSectionsListBox.Items.Clear();
            List<HSSTube> steelSections = new List<HSSTube>();

            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.myHSSTubes.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myHSSTubesMetric.Values.Reverse().ToList();
            }


            foreach (HSSTube i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }
            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the HSS pipe dictionaries.
        /// </summary>
        private void InitializeHSSPipe()
        {
            availableSectionsListBox.Items.Clear();
            List<HSSPipe> steelSections = new List<HSSPipe>();


            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.myHSSPipes.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myHSSPipesMetric.Values.Reverse().ToList();
            }

            foreach (HSSPipe i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }
            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the pipe dictionaries.
        /// </summary>
        private void InitializePipe()
        {
            availableSectionsListBox.Items.Clear();
            List<Pipe> steelSections = new List<Pipe>();


            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.myPipes.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myPipesMetric.Values.Reverse().ToList();
            }

            foreach (Pipe i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }
            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern, reading the LL-shape dictionaries.
        /// </summary>
        private void InitializeLLShape()
        {
            availableSectionsListBox.Items.Clear();
            List<LLShape> steelSections = new List<LLShape>();

            if (unitsComboBox.SelectedIndex == 0)
            {
                steelSections = SteelCatalog.myLLShapes.Values.Reverse().ToList();
            }
            else
            {
                steelSections = SteelCatalog.myLLShapesMetric.Values.Reverse().ToList();
            }


            foreach (LLShape i in steelSections)
            {
                availableSectionsListBox.Items.Add(i.NAME);
            }
            availableSectionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Lists the user strings in insertion order, with no reversal. The units selection is
        /// ignored here.
        /// </summary>
        private void InitializeUserStrings()
        {
            availableSectionsListBox.Items.Clear();

            foreach (string s in _userStringList)
            {
                availableSectionsListBox.Items.Add(s);
            }

            // The user list may be empty, and setting SelectedIndex to 0 on an empty ListBox
            // throws, so selection is skipped in that case.
            if (availableSectionsListBox.Items.Count > 0)
            {
                availableSectionsListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Changing units reloads the currently chosen section type from the other unit system's
        /// catalog. The right list keeps its names, whatever their units.
        /// </summary>
        private void unitsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DetermineShapeType(sectionTypeComboBox.SelectedItem.ToString());
        }

        private void sectionTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DetermineShapeType(sectionTypeComboBox.SelectedItem.ToString());
        }

        /// <summary>
        /// Copies every highlighted name in list order. Duplicates are not checked, so copying the
        /// same name twice adds it twice.
        /// </summary>
        private void selectSectionButton_Click(object sender, EventArgs e)
        {
            foreach (string i in availableSectionsListBox.SelectedItems)
            {
                selectedSectionsListBox.Items.Add(i);
            }
        }

        private void deleteSectionButton_Click(object sender, EventArgs e)
        {
            // The right list allows a single selection, so SelectedIndices holds at most one index
            // and at most one item is removed per click.
            foreach (int i in selectedSectionsListBox.SelectedIndices)
            {
                selectedSectionsListBox.Items.RemoveAt(i);
            }
        }

        /// <summary>
        /// Appends every name in the left list, even ones already in the right list.
        /// </summary>
        private void selectAllSectionButton_Click(object sender, EventArgs e)
        {
            foreach (string i in availableSectionsListBox.Items)
            {
                selectedSectionsListBox.Items.Add(i);
            }
        }

        private void deleteAllSectionButton_Click(object sender, EventArgs e)
        {
            selectedSectionsListBox.Items.Clear();
        }

        /// <summary>
        /// Setting DialogResult lets a modal ShowDialog caller see OK. That caller then reads
        /// GetSelectedSectionNames, since the result is taken from the right list rather than
        /// returned here.
        /// </summary>
        private void OKbutton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Returns a new list in the order shown on screen, so changes to it do not touch the
        /// dialog.
        /// </summary>
        public List<string> GetSelectedSectionNames()
        {
            List<string> selectedSectionNames = new List<string>();

            foreach (string i in selectedSectionsListBox.Items)
            {
                selectedSectionNames.Add(i);
            }

            return selectedSectionNames;
        }

        /// <summary>
        /// Swaps the selected item with the one above it, using insert-then-remove. Trace with
        /// [A,B,C] and C selected (index 2): Insert(1, C) gives [A,C,B,C]. RemoveAt(3) drops the
        /// old copy, giving [A,C,B]. Selection moves to index 1.
        /// </summary>
        private void moveUpButton_Click(object sender, EventArgs e)
        {
            int index = selectedSectionsListBox.SelectedIndex;
            // Index 0 (already on top) and -1 (nothing selected) both do nothing.
            if (index > 0)
            {
                selectedSectionsListBox.Items.Insert(index - 1, selectedSectionsListBox.Items[index]);
                selectedSectionsListBox.Items.RemoveAt(index + 1);
                selectedSectionsListBox.SelectedIndex = index - 1;
            }
        }

        private void moveDownButton_Click(object sender, EventArgs e)
        {
            int index = selectedSectionsListBox.SelectedIndex;
            // The last item and "no selection" both do nothing.
            if (index >= 0 && index < selectedSectionsListBox.Items.Count - 1)
            {
                // The copy has to land after the item below the selected one, at index + 2. When
                // that equals Count it is appended instead. Trace with [A,B,C] and index 1: 3 >=
                // 3, so Add(B) gives [A,B,C,B]. RemoveAt(1) then gives [A,C,B].
                if (index + 2 >= selectedSectionsListBox.Items.Count)
                {
                    selectedSectionsListBox.Items.Add(selectedSectionsListBox.Items[index]);
                }
                else
                {
                    // Trace with [A,B,C] and index 0: Insert(2, A) gives [A,B,A,C]. RemoveAt(0)
                    // gives [B,A,C], and selection moves to index 1.
                    selectedSectionsListBox.Items.Insert(index + 2, selectedSectionsListBox.Items[index]);
                }
                selectedSectionsListBox.Items.RemoveAt(index);
                selectedSectionsListBox.SelectedIndex = index + 1;
            }
        }

        /// <summary>
        /// Moves the selected item to the front. Inserting at 0 shifts the original down by one, so
        /// it is removed at index + 1. Trace: [A,B,C] with index 2 gives [C,A,B,C], then [C,A,B].
        /// </summary>
        private void moveTopButton_Click(object sender, EventArgs e)
        {
            int index = selectedSectionsListBox.SelectedIndex;
            if (index > 0)
            {
                selectedSectionsListBox.Items.Insert(0, selectedSectionsListBox.Items[index]);
                selectedSectionsListBox.Items.RemoveAt(index + 1);
                selectedSectionsListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Moves the selected item to the end. The copy is appended first, then the original is
        /// removed at its unshifted index, and the new last item is selected. Trace: [A,B,C] with
        /// index 0 gives [A,B,C,A], then [B,C,A], with selection at index 2.
        /// </summary>
        private void moveBottomButton_Click(object sender, EventArgs e)
        {
            int index = selectedSectionsListBox.SelectedIndex;
            if (index >= 0 && index < selectedSectionsListBox.Items.Count - 1)
            {
                selectedSectionsListBox.Items.Add(selectedSectionsListBox.Items[index]);
                selectedSectionsListBox.Items.RemoveAt(index);
                selectedSectionsListBox.SelectedIndex = (selectedSectionsListBox.Items.Count - 1);
            }
        }
    }
}
