/*
 * Captures what differs in the shell notification API between Windows versions: the NOTIFYICONDATA
 * size and data version, the tooltip flags, whether toast format applies, and how callback
 * messages are packed. GetStrategy picks one class per Windows family. Each newer class inherits
 * from the older one and overrides only what changed, so Win10 differs from Vista only in
 * ToastFormat.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using Soldetix.Auriga.Bs.Core;
using Soldetix.Auriga.Bs.Core.Extensions;
using Soldetix.Auriga.Bs.Win32.Enum;

namespace Soldetix.Auriga.App.WinForms.Notifications {
  [ExcludeFromCodeCoverage]
  internal abstract class NotificationStrategy {
    [ExcludeFromCodeCoverage]
    private class StrategyXp : NotificationStrategy {
      internal override NOTIFYICON_DATAVER DataVersion => NOTIFYICON_DATAVER.XP;
      internal override NOTIFYICON_FLAG TooltipFlags => NOTIFYICON_FLAG.tip;
      internal override bool ToastFormat => false;
      internal override int NotificationSize => 504;

      /// <summary>
      /// XP layout: LParam is the mouse or balloon event and the low word of WParam is the icon id.
      /// </summary>
      internal override void ExtractWmMessage(Message msg, out WMMESSAGE wmMessage, out int iconId) {
        wmMessage = (WMMESSAGE) (int) msg.LParam;
        iconId = msg.WParam.LoWord();
      } // ExtractWmMessage
    } // StrategyXp

    [ExcludeFromCodeCoverage]
    private class StrategyVista : StrategyXp {
      internal override NOTIFYICON_DATAVER DataVersion => NOTIFYICON_DATAVER.VISTA;
      internal override NOTIFYICON_FLAG TooltipFlags => NOTIFYICON_FLAG.tip | NOTIFYICON_FLAG.showtip;
      internal override int NotificationSize => 508;

      /// <summary>
      /// Vista layout: LParam holds the event in its low word and the icon id in its high word, and
      /// WParam is not read.
      /// </summary>
      internal override void ExtractWmMessage(Message msg, out WMMESSAGE wmMessage, out int iconId) {
        wmMessage = (WMMESSAGE) msg.LParam.LoWord();
        iconId = msg.LParam.HiWord();
      } // ExtractWmMessage
    } // StrategyVista

    [ExcludeFromCodeCoverage]
    private class StrategyWin10 : StrategyVista {
      internal override bool ToastFormat => true;
    } // StrategyWin10

    internal abstract NOTIFYICON_DATAVER DataVersion { get; }
    internal abstract NOTIFYICON_FLAG TooltipFlags { get; }
    internal abstract bool ToastFormat { get; }
    internal abstract int NotificationSize { get; }

    internal abstract void ExtractWmMessage(Message msg, out WMMESSAGE wmMessage, out int iconId);

    internal static NotificationStrategy GetStrategy() {
      // The newest family is tested first, because each check is a >= comparison that newer
      // families also pass.
      if( WindowsFamilyProvider.Instance.Family >= WindowsFamily.Windows10 )
        return new StrategyWin10();

      if( WindowsFamilyProvider.Instance.Family >= WindowsFamily.WindowsVista )
        return new StrategyVista();

      return new StrategyXp();
    } // GetStrategy
  } // NotificationStrategy
}
