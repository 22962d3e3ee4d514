/*
 * Defines the string keys XmAdSettings uses when filling its targeting map. The fields are static
 * but neither const nor readonly, so reassigning one at runtime changes the key that every later
 * setter call writes.
 */
namespace XMediateAds.Api.AdSettings
{
    public class XmTargetingParams
    {
        public static string REQUEST_AGENT       = "x-mediate";
        public static string AGE                 = "age";
        public static string GENDER              = "gender";
        public static string DOB                 = "dob";
        public static string INCOME              = "income";
        public static string EDUCATION           = "education";
        public static string AREA_CODE           = "area_code";
        public static string LANGUAGE            = "language";
        public static string MARITAL_STATUS      = "marital_status";
        public static string SEXUAL_ORIENTATION  = "sexual_orientation";
        public static string KEYWORDS            = "keywords";
        public static string EXTRA_PARAMS        = "extra_params";
    }
}
