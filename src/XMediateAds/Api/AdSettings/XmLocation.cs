/*
 * Holds a longitude, latitude and accuracy as public mutable doubles; XmAdSettings.SetLocation
 * creates it through the public constructor.
 */
namespace XMediateAds.Api.AdSettings
{
    public class XmLocation
    {
        public double longitude;
        public double latitude;
        public double accuracy;

        /// <summary>
        /// Leaves accuracy at 0.
        /// </summary>
        private XmLocation(double longitude, double latitude)
        {
            this.longitude = longitude;
            this.latitude = latitude;
        }

        public XmLocation(double longitude, double latitude, double accuracy)
        {
            this.latitude = latitude;
            this.longitude = longitude;
            this.accuracy = accuracy;
        }
    }
}
