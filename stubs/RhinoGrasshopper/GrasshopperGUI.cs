// Stand-in for Grasshopper's GUI side: Instances, the canvas and editor, number sliders, buttons, menu items.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.GUI.Base;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper
{
    public static class Instances
    {
        static GH_Canvas s_canvas;
        static GH_DocumentEditor s_editor;
        /// <summary>The canvas that shows the active document; its handle is made so that Invoke works.</summary>
        public static GH_Canvas ActiveCanvas
        {
            get
            {
                // Unlike Grasshopper, where the active canvas is null until the editor has been
                // loaded, this stub makes a canvas on first use and reads its Handle. Reading the
                // handle creates the window handle, so a later Invoke on the canvas runs instead
                // of throwing.
                if (s_canvas == null) { s_canvas = new GH_Canvas(); s_canvas.CreateControl(); var h = s_canvas.Handle; }
                return s_canvas;
            }
        }
        /// <summary>
        /// The editor is likewise made on first use here, whereas Grasshopper gives null until its
        /// window exists.
        /// </summary>
        public static GH_DocumentEditor DocumentEditor => s_editor ?? (s_editor = new GH_DocumentEditor());
    }
}

namespace Grasshopper.GUI.Canvas
{
    public class GH_Canvas : Control
    {
        public GH_Document Document { get; set; }
    }
}

namespace Grasshopper.GUI
{
    public class GH_DocumentEditor : Form
    {
        public GH_FormShepard FormShepard { get; } = new GH_FormShepard();
    }

    public class GH_FormShepard
    {
        public List<Form> Forms { get; } = new List<Form>();
        public void RegisterForm(Form form) { Forms.Add(form); form.Disposed += (s, e) => Forms.Remove(form); }
    }

    public class GH_MenuCustomControl
    {
        public delegate void CommitEventHandler(GH_MenuCustomControl sender, KeyEventArgs e);
    }
}

namespace Grasshopper.GUI.Base
{
    public enum GH_SliderAccuracy { Float, Integer, Even, Odd }

    public class GH_SliderBase
    {
        public decimal Minimum { get; set; } = 0;
        public decimal Maximum { get; set; } = 1;
        public GH_SliderAccuracy Type { get; set; } = GH_SliderAccuracy.Float;
        public int DecimalPlaces { get; set; } = 3;
        public decimal Value { get; set; }
        /// <summary>The distance between two ticks.</summary>
        public decimal Step
        {
            get
            {
                switch (Type)
                {
                    case GH_SliderAccuracy.Integer: return 1;
                    case GH_SliderAccuracy.Even:
                    case GH_SliderAccuracy.Odd: return 2;
                    default: return (decimal)Math.Pow(10, -DecimalPlaces);
                }
            }
        }
    }
}

namespace Grasshopper.Kernel.Special
{
    /// <summary>A number slider: a free-standing source whose value flows to what it is wired into.</summary>
    public class GH_NumberSlider : GH_Param<GH_Number>
    {
        public GH_NumberSlider() : base("Number Slider", "Slider", "Numeric slider for single values", "Params", "Input", GH_ParamAccess.item) { }
        public GH_SliderBase Slider { get; } = new GH_SliderBase();
        public decimal CurrentValue => Slider.Value;
        public string ImpliedNickName => string.IsNullOrEmpty(NickName) ? Slider.Value.ToString() : NickName;
        public int TickCount => (int)Math.Round((Slider.Maximum - Slider.Minimum) / Slider.Step);
        public int TickValue
        {
            get => (int)Math.Round((Slider.Value - Slider.Minimum) / Slider.Step);
            set => SetValue(Slider.Minimum + value * Slider.Step);
        }
        public bool TrySetSliderValue(decimal value)
        {
            if (value < Slider.Minimum || value > Slider.Maximum) return false;
            SetValue(value);
            return true;
        }
        void SetValue(decimal value)
        {
            if (Slider.Value == value) return;
            Slider.Value = value;
            ExpireSolution(false);
        }
        internal override void CollectData()
        {
            m_data.Clear();
            m_data.Append(new GH_Number((double)Slider.Value), new GH_Path(0));
        }
    }

    /// <summary>A button: a boolean source that is true while it is pressed.</summary>
    public class GH_ButtonObject : GH_Param<GH_Boolean>
    {
        public GH_ButtonObject() : base("Button", "Button", "Button object with two values", "Params", "Input", GH_ParamAccess.item) { }
        bool m_down;
        public bool ButtonDown
        {
            get => m_down;
            set { if (m_down == value) return; m_down = value; ExpireSolution(true); }
        }
        internal override void CollectData()
        {
            m_data.Clear();
            m_data.Append(new GH_Boolean(m_down), new GH_Path(0));
        }
    }
}
