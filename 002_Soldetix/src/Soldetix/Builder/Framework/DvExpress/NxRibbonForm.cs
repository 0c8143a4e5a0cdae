/*
 * Ribbon form whose constructor clears every paint style of the process-wide
 * BarAndDockingController.Default and adds one NxBarManagerPaintStyle. Each new form repeats this
 * reset.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class NxRibbonForm : RibbonForm
    {
        public NxRibbonForm() 
        {
            BarAndDockingController.Default.PaintStyles.Clear();
            BarAndDockingController.Default.PaintStyles.Add(new NxBarManagerPaintStyle(BarAndDockingController.Default.PaintStyles));
        }
    }
}
