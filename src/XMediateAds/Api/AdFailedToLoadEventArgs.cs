/*
 * Event data holding a settable failure message string.
 */
using System;

namespace XMediateAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message
        {
            get;
            set;
        }
    }
}
