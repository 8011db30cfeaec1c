/*
 * Abstract base for the toolbox's components. It passes its five descriptive strings straight to
 * GH_Component and adds timing and count fields that subclasses can use.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Grasshopper;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using GH_IO.Serialization;

//---New Imports-----
using System.Data.SqlClient;

/// This namespace is how grasshopper finds your component on the toolbar
/// </summary>
namespace CORE.Grasshopper
{
    public abstract class COREcomponent<TSelfReferenceType> : GH_Component
    {
        #region Variables
        /// <summary>
        /// These fields are internal, so components in this assembly can read or set them; nothing
        /// in this base class assigns them.
        /// </summary>
        internal DateTime startTime;
        internal DateTime endTime;
        internal int NumberOfHits = 0;
        internal int ElementsModified = 0;        
        #endregion


        public COREcomponent(string name, string nickname, string description, string category, string subCategory) : base(name, nickname, description, category, subCategory)
        {
        }
    }
}
