/*
 * Static events that announce when the server link opens, is about to close and has closed. Each
 * internal Rs_ method raises one event and does nothing when there are no subscribers.
 */
using System;

namespace CyroRo.Apps
{

    public static class ClientEvents
    {

        public static event Action ServerLinkOpened;
        public static event Action ServerLinkClosing;
        public static event Action ServerLinkClosed;


        internal static void Rs_ServerLinkOpened()
        {

            if (ServerLinkOpened != null)
                ServerLinkOpened();

        }


        internal static void Rs_ServerLinkClosing()
        {

            if (ServerLinkClosing != null)
                ServerLinkClosing();

        }


        internal static void Rs_ServerLinkClosed()
        {

            if (ServerLinkClosed != null)
                ServerLinkClosed();

        }

    }

}
