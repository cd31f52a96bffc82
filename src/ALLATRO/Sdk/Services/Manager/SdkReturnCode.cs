/*
 * Defines the status code that load and save callbacks report on success.
 */
namespace ALLATRO.Sdk.Services.Manager
{
    public class SdkReturnCode
    {
        public const int SUCCESS = 0;
    }
}
