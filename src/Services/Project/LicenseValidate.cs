/*
 * Answers the startup license check, which here always succeeds.
 */
namespace Brarovo.Front.Api.ElavonPaymentPlugin.Services.Project
{
    static class LicenseValidate
    {
        public static bool IsLicenseValid()
        {
            return true;
        }

    }
}
