/*
 * Declares callback signatures for scanned data and image events, each passing a length and an
 * error code.
 */
using System;

namespace DecodeApi.net
{
    #region Delegate Declaration 

    // Delegate Declaration
    public delegate void ScannerEventHandler(string data, UInt32 nLen, UInt32 barType, Int32 err);
    public delegate void ImageEventHandler(UInt32 nLen, Int32 err);

    #endregion 
}
