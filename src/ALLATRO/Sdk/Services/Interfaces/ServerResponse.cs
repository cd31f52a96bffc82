using ALLATRO.Sdk.Services.Manager;

namespace ALLATRO.Sdk.Services.Interfaces
{
    /// <summary>
    /// The body of the SDK server's answers: code 0 with the payload in data, or an error code with
    /// its message in data.
    /// </summary>
    public class ServerResponse<T>
    {
        public int code;
        public T data;

        public bool IsSuccess()
        {
            return code == SdkReturnCode.SUCCESS;
        }
    }
}
