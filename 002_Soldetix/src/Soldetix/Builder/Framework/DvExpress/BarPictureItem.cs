/*
 * Bar static item with no members of its own, registered by NxBarManagerPaintStyle.
 */
using DevExpress.XtraBars;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class BarPictureItem : BarStaticItem
    {

    }
}
