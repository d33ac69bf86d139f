// Stand-in for the maker's licence validation, which cannot be had. It refuses every key, so the
// licence window always reports a key as not valid; it makes no key and checks none.
using System;

namespace RollTheDice
{
    public class AppLicenseOperations
    {
        public AppLicenseOperations()
        {
        }

        public AppLicenseOperations(int a, int b)
        {
        }

        public bool CheckLicense(string licenseKeyA)
        {
            return false;
        }

        public bool CheckLicenseSP(string licenseKeyB)
        {
            return false;
        }

        /// <summary>
        /// The stored forms of Key A are only asked for after both checks pass, which never
        /// happens here.
        /// </summary>
        public string CheckLicenseExtendedW(string licenseKeyA)
        {
            throw new NotSupportedException("Licence validation is not available.");
        }

        public string CheckLicenseExtendedW1(string licenseKeyA)
        {
            throw new NotSupportedException("Licence validation is not available.");
        }
    }
}
