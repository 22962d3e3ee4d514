/*
 * Collects the options for one ad request: a testing flag, test device IDs, a location, and string
 * targeting values keyed by the XmTargetingParams names. The views' LoadAd methods hand the object
 * to their client unchanged. Each targeting setter calls Dictionary.Add on one shared map, so
 * calling the same setter twice on one instance throws ArgumentException, and each key can be set
 * only once per instance.
 */
using System.Collections.Generic;

namespace XMediateAds.Api.AdSettings
{
    public class XmAdSettings
    {
        private bool             mTesting;
        private string[]         testDevices;
        private XmLocation       location;
        /// <summary>
        /// Created with the object, so GetTargetingParams never returns null even when no setter
        /// ran.
        /// </summary>
        private Dictionary<string, string> targetingParams = new Dictionary<string, string>();

        public void SetTesting(bool testing)
        {
            mTesting = testing;
        }

        public bool IsTesting()
        {
            return mTesting;
        }

        public void SetTestDevices(string[] testDevices)
        {
            this.testDevices = testDevices;
        }

        /// <summary>
        /// Gives an empty array instead of null when SetTestDevices was never called or was passed
        /// null.
        /// </summary>
        public string[] GetDevices()
        {
            if (testDevices == null)
            {
                return new string[0];
            }

            return testDevices;
        }

        /// <summary>
        /// Note the argument order, longitude before latitude; a later call replaces the earlier
        /// location.
        /// </summary>
        public void SetLocation(double longitude, double latitude, double accuracy)
        {
            location = new XmLocation(longitude, latitude, accuracy);
        }

        /// <summary>
        /// Null until SetLocation has run.
        /// </summary>
        public XmLocation GetLocation()
        {
            return location;
        }

        /// <summary>
        /// Returns the live map, not a copy, so entries a caller adds or removes change what later
        /// readers see.
        /// </summary>
        public Dictionary<string, string> GetTargetingParams()
        {
            return targetingParams;
        }

        /// <summary>
        /// Stored as the decimal string, e.g. 25 becomes "25"; SetIncome works the same way.
        /// </summary>
        public void SetAge(int age)
        {
            targetingParams.Add(XmTargetingParams.AGE, age.ToString());
        }

        public void SetGender(XmGender gender)
        {
            // Enum values are stored by their ToString name.
            targetingParams.Add(XmTargetingParams.GENDER, gender.ToString());
        }

        public void SetBirthdate(int month, int day, int year)
        {
            // Unpadded month-day-year: SetBirthdate(3, 7, 1990) stores "3-7-1990".
            targetingParams.Add(XmTargetingParams.DOB, month + "-" + day + "-" + year);
        }

        public void SetAreaCode(string areaCode)
        {
            targetingParams.Add(XmTargetingParams.AREA_CODE, areaCode);
        }

        public void SetIncome(int income)
        {
            targetingParams.Add(XmTargetingParams.INCOME, income.ToString());
        }

        public void SetEducation(string education)
        {
            targetingParams.Add(XmTargetingParams.EDUCATION, education);
        }

        public void SetMartialStatus(XmMaritalStatus martialStatus)
        {
            targetingParams.Add(XmTargetingParams.MARITAL_STATUS, martialStatus.ToString());
        }

        public void SetLanguage(string language)
        {
            targetingParams.Add(XmTargetingParams.LANGUAGE, language);
        }

        public void SetSexualOrientation(XmSexualOrientation sexualOrientation)
        {
            targetingParams.Add(XmTargetingParams.SEXUAL_ORIENTATION, sexualOrientation.ToString());
        }

        public void SetKeyWords(string keyWords)
        {
            targetingParams.Add(XmTargetingParams.KEYWORDS, keyWords);
        }
    }
}
