namespace DecodeApi.net
{
    /// <summary>
    /// Result code passed with OnScanned and OnImage.
    /// </summary>
    public static class DecodeResult
    {
        public const uint Success = (uint)RESULT.DCD_RESULT_NO_ERROR;
    }

    /// <summary>
    /// How the engine delivers its results (DECODEAPI_CONFIG_RESULT_TYPE).
    /// </summary>
    public enum DecodeResultType : uint
    {
        DecodeResultTypeMessage = (uint)RESULTTYPE.DCD_RESULT_USERMSG,
        // Past RESULTTYPE's values: the engine delivers no message.
        DecodeResultTypeDisCallback = 0xFFFFFFFF
    }
}
