/*
 * Carries one slider value change for a session from the front end.
 */
namespace CORE.Grasshopper.Platypus

{
    public class FrontEndSliderUpdate
    {
        public string session;
        public string sliderGUID;
        public decimal Val;
    }
}
