/*
 * Keeps the steel section catalogue in static dictionaries and fills them from text resources.
 * Init_SteelCatalog's constructor calls Load once per family. Load parses each row and builds the
 * section through its type's single public constructor, sending imperial and metric rows to
 * separate dictionaries. The dictionaries are shared static state, so a second run of the
 * constructor makes Dictionary.Add throw on the names already present. SteelCatalogInitialized
 * turns true only after every family has loaded.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CORE.Grasshopper.Toolbox
{
    /// <summary>
    /// The steel section catalogue, keyed by section name: imperial and metric tables per family, and
    /// the rectangular HSS tubes also by their decimal name. Init_SteelCatalog fills it once.
    /// </summary>
    public static class SteelCatalog
    {
        /// <summary>
        /// It is set last, so if a table throws while loading, it stays false while the earlier
        /// families are already filled.
        /// </summary>
        public static bool SteelCatalogInitialized = false;
        public static Dictionary<string, WShape> myWShapes = new Dictionary<string, WShape>(), myWShapesMetric = new Dictionary<string, WShape>();
        public static Dictionary<string, MShape> myMShapes = new Dictionary<string, MShape>(), myMShapesMetric = new Dictionary<string, MShape>();
        public static Dictionary<string, SShape> mySShapes = new Dictionary<string, SShape>(), mySShapesMetric = new Dictionary<string, SShape>();
        public static Dictionary<string, HPShape> myHPShapes = new Dictionary<string, HPShape>(), myHPShapesMetric = new Dictionary<string, HPShape>();
        public static Dictionary<string, CChannel> myCChannels = new Dictionary<string, CChannel>(), myCChannelsMetric = new Dictionary<string, CChannel>();
        public static Dictionary<string, MCChannel> myMCChannels = new Dictionary<string, MCChannel>(), myMCChannelsMetric = new Dictionary<string, MCChannel>();
        public static Dictionary<string, Angle> myAngles = new Dictionary<string, Angle>(), myAnglesMetric = new Dictionary<string, Angle>();
        public static Dictionary<string, WTShape> myWTShapes = new Dictionary<string, WTShape>(), myWTShapesMetric = new Dictionary<string, WTShape>();
        public static Dictionary<string, MTShape> myMTShapes = new Dictionary<string, MTShape>(), myMTShapesMetric = new Dictionary<string, MTShape>();
        public static Dictionary<string, STShape> mySTShapes = new Dictionary<string, STShape>(), mySTShapesMetric = new Dictionary<string, STShape>();
        /// <summary>
        /// myHSSTubesDecimal holds the same imperial tube objects as myHSSTubes, keyed by the
        /// second column instead of the first, and gets no metric rows.
        /// </summary>
        public static Dictionary<string, HSSTube> myHSSTubes = new Dictionary<string, HSSTube>(), myHSSTubesMetric = new Dictionary<string, HSSTube>(), myHSSTubesDecimal = new Dictionary<string, HSSTube>();
        public static Dictionary<string, HSSPipe> myHSSPipes = new Dictionary<string, HSSPipe>(), myHSSPipesMetric = new Dictionary<string, HSSPipe>();
        public static Dictionary<string, Pipe> myPipes = new Dictionary<string, Pipe>(), myPipesMetric = new Dictionary<string, Pipe>();
        public static Dictionary<string, LLShape> myLLShapes = new Dictionary<string, LLShape>(), myLLShapesMetric = new Dictionary<string, LLShape>();
    }

    /// <summary>
    /// Fills the SteelCatalog from the string resources: one table per family, a section a line
    /// (name, then the values its constructor takes, in order), imperial rows first, then a line
    /// "SI" and the metric rows.
    /// </summary>
    public class Init_SteelCatalog
    {
        public Init_SteelCatalog()
        {
            Load(Properties.Resources.WShapes, SteelCatalog.myWShapes, SteelCatalog.myWShapesMetric);
            Load(Properties.Resources.MShapes, SteelCatalog.myMShapes, SteelCatalog.myMShapesMetric);
            Load(Properties.Resources.SShapes, SteelCatalog.mySShapes, SteelCatalog.mySShapesMetric);
            Load(Properties.Resources.HPShapes, SteelCatalog.myHPShapes, SteelCatalog.myHPShapesMetric);
            Load(Properties.Resources.CChannels, SteelCatalog.myCChannels, SteelCatalog.myCChannelsMetric);
            Load(Properties.Resources.MCChannels, SteelCatalog.myMCChannels, SteelCatalog.myMCChannelsMetric);
            Load(Properties.Resources.Angles, SteelCatalog.myAngles, SteelCatalog.myAnglesMetric);
            Load(Properties.Resources.WTShapes, SteelCatalog.myWTShapes, SteelCatalog.myWTShapesMetric);
            Load(Properties.Resources.MTShapes, SteelCatalog.myMTShapes, SteelCatalog.myMTShapesMetric);
            Load(Properties.Resources.STShapes, SteelCatalog.mySTShapes, SteelCatalog.mySTShapesMetric);
            Load(Properties.Resources.HSSTubes, SteelCatalog.myHSSTubes, SteelCatalog.myHSSTubesMetric, SteelCatalog.myHSSTubesDecimal);
            Load(Properties.Resources.HSSPipes, SteelCatalog.myHSSPipes, SteelCatalog.myHSSPipesMetric);
            Load(Properties.Resources.Pipes, SteelCatalog.myPipes, SteelCatalog.myPipesMetric);
            Load(Properties.Resources.LLShapes, SteelCatalog.myLLShapes, SteelCatalog.myLLShapesMetric);
            SteelCatalog.SteelCatalogInitialized = true;
        }

        /// <summary>
        /// Builds each section through its constructor; MN and QS have no column in the table and
        /// stay 0. A table with a decimal dictionary carries the decimal name as its second column.
        /// </summary>
        private static void Load<T>(string table, Dictionary<string, T> imperial, Dictionary<string, T> metric, Dictionary<string, T> byDecimalName = null) where T : SteelShape
        {
            // Single throws unless T has exactly one public constructor, because the columns are
            // matched against that one parameter list.
            var ctor = typeof(T).GetConstructors().Single();
            var target = imperial;
            // CR and LF both split lines and empty entries are dropped, so blank lines and either
            // line-ending style are passed over.
            foreach (var line in table.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.StartsWith("#")) continue;
                // Every row after the SI marker goes to the metric dictionary; nothing in a table
                // switches back to imperial.
                if (line == "SI") { target = metric; continue; }
                var cells = line.Split(',');
                // Column 0 is the name, and for a table with a decimal dictionary column 1 is the
                // decimal name, so values start at column 1 or 2.
                int next = byDecimalName == null ? 1 : 2;
                // Parameters are filled in declaration order: the first gets the name, those named
                // mn or qs get 0.0 without using a cell, and each other one takes the next cell.
                // For a constructor (name, d, mn, bf) and the row N,8,4 this gives (N, 8.0, 0.0,
                // 4.0). Renaming or reordering a constructor parameter changes the column it
                // reads, and a row with too few cells throws IndexOutOfRangeException.
                var args = ctor.GetParameters().Select((p, i) => i == 0 ? (object)cells[0]
                    : p.Name == "mn" || p.Name == "qs" ? 0.0
                    : ParseValue(cells[next++])).ToArray();
                var shape = (T)ctor.Invoke(args);
                // Add throws on a repeated name, so section names must be unique within each unit
                // system of a family.
                target.Add(cells[0], shape);
                if (byDecimalName != null && target == imperial) byDecimalName.Add(cells[1], shape);
            }
        }

        private static object ParseValue(string cell)
        {
            // An empty cell reads as 0.0. Other cells are parsed in the invariant culture, so the
            // decimal mark is '.', and text that is not a number throws FormatException.
            return cell.Length == 0 ? 0.0 : double.Parse(cell, CultureInfo.InvariantCulture);
        }
    }
}
