namespace SWorker
{
    /// <summary>
    /// Results code for SocialApi callbacks
    /// </summary>
    public enum SocialWorkerResult
    {
        // API succeeded
        Success        = 0,

        // The requested social network services cannot be called on
        //  the device, indicating an application not installed or a
        //  version not supporting a public API required by SocialWorker.
        NotAvailable    = 1,

        // An error occurred preventing the API request from completing.
        //  Possible causes can be network conditions, or issues in the
        //  underlying service call/response.
        Error           = 2
    }
}
