/*
 * Event data telling whether the application button content is opening or closing. The constructor
 * is private, so the two shared instances below are the only ones.
 */
using System;

namespace Soldetix.Builder.Framework.DvExpress
{
    public class ApplicationButtonEventArgs : EventArgs
    {
        public bool Opening { get; private set; }

        private ApplicationButtonEventArgs(bool opening) { Opening = opening; }

        public static readonly ApplicationButtonEventArgs OpeningArgs = new ApplicationButtonEventArgs(true);
        public static readonly ApplicationButtonEventArgs ClosingArgs = new ApplicationButtonEventArgs(false);
    }
}
