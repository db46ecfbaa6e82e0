using System;
using NativeDll;

////////////////////////////////////////////////////////////////////////////
///////////////////////////  C# for .NET ////////////////////////////////// 
////////////////////////////////////////////////////////////////////////////
//
// Include this C# file in your project
//
namespace Reader
{
	/************************************************************************
	 *
	 *	Reader API Standard
	 *	
	 * =========================LIST OF API================================
     *  public static int GetErrorCode()  ;
     *  public static int GetDllVer(ref string version);
     *  public static int InitReader();
     *  public static int GetDecodeData(ref string buf ,   int bufSize);
     *  public static void DeInitReader();
     *  public static int GetBcReaderType();
     *  public static bool GetActiveBcReader();
     *  public static int SetActiveBcReader(bool actDC);
     *  public static int GetReaderHandle(ref IntPtr   handle);
     *  public static int FreeReaderHandle(ref IntPtr   handle);
     *  public static int GetDecodeType();
     *  public static int GetOutputRecord(int  target , ref string buf ,   int bufSize);
     *  public static int GetDecoderVersion(int target, ref string buf);
     *  public static int ReadBarcodeData(ref int codeType, ref string outBuf, int bufSize, int timeout);
	 *	
	 * =========================END================================
	 */

	
	public class ReaderEngineAPI
	{

		//
		/////////Configurable Barcode Reader module//////////
		//
		public const  int      ID_MOD_1D_SE955_E             =1;
		public const  int      ID_MOD_1D_SE955_I             =2;
		public const  int      ID_MOD_2D_SE4500              =3;
		public const  int      ID_MOD_1D_SE965_E             =4;
		public const  int      ID_MOD_2D_SE4507              =5;
		public const  int      ID_INTERMEC_2D_EX25           =7;
		public const  int      ID_MOD_1D_SE1524              =8;	



		public const  int     CMD_MAXLEN                   =1024;
        public const  int     DATA_MAXLEN                  =4096;             
        public const  int     E_KEYBOARDEMULATION_IS_OPEN   =-200;
        public const  int      READ_PARAM                  =114;
        public const  int      WRITE_PARAM                 =119;
        


        //
        /////////MultiByToWideChar CodePage//////////
        //
        public const int   CP_ACP                  =0;             // default to ANSI code pag
        

		/**
		  *  \brief  Get the error code if a Reader API failed.
 		  *  \return the code.     
		  */
		public static int GetErrorCode() 
		{    
			return errCode;
		}
	
        /****************************************************************************
   
        Passed in a string to clear the garbage after '\0' char.

        Parameters	:  - gstr -	Destination string buffer (out)

        Return		: NULL`

        Remarks		: This function will clear the garbage after the '\0' char.
    
        See Also	:    
        ****************************************************************************/ 
		private static void getsubstring(ref string gstr)
        {
            int i = 0;
            while(i < gstr.Length)
            { 
                if(gstr.Substring(i,1) == "\0")
                {
                    gstr = gstr.Substring(0,i);
                    break;
                }
                ++i;
            }      
        }


	/****************************************************************************

get the version number of .Net API

Parameters	:  - dNetVer    - dotnet version (out)

Return		: always returns 0

Remarks		: get dotnet version
                                             
See Also	:    
****************************************************************************/     

        public static int GetNETDLLVersion(ref string dNetVer)
		{
            dNetVer = "0.0.0.6";
			return 0;
		}


	/****************************************************************************

get the version number of reader driver

Parameters	: version - Reader driver's version (out)

Return		: If successful, this returns 0; no copy 
if failed, this returns 1.

Remarks		: GetDllVer should be called after InitReader 
Always call DeInitReader after you're done working with reader

See Also	: InitReader DeInitReader
****************************************************************************/

		public static int GetDllVer(ref string version)
		{
            errCode =0;
			apiResult = 0;
                byte[] upstring = new byte[30];
			apiResult =	NativeDll._ReaderEngineAPI.GetDllVer(upstring,upstring.Length);
            if(apiResult == 0) // API return success
            {
                version = System.Text.Encoding.ASCII.GetString(upstring,0,upstring.Length);
                getsubstring(ref version); 
                return 0; 
            }
			else
			{
                errCode =apiResult;
				return 1;
			}
	
		}


	/****************************************************************************

initialize the reader

Parameters	:  None

Return		: If successful, this returns 0; no copy 
if failed, this returns 1.

Remarks		: Need to call InitReader before working with the reader. 
Always call DeInitReader after you're done working with reader

See Also	: 
****************************************************************************/


		public static int InitReader()
		{
            errCode =0;
			apiResult = 0;
                apiResult = NativeDll._ReaderEngineAPI.InitReader();
			if(apiResult == 0) return 0;
            else 
            { 
                errCode = apiResult;
                return 1; 
            }

		}


	/****************************************************************************

Gets the decode output buffer content

Parameters	: buf    - buffer to be copied into
bufSize  - size of buffer

Return		: If successful, the length of output string; 
if failed, return 0.  if keyboard emulation is open, return KEYBOARDEMULATION_IS_OPEN

Remarks		: 

See Also	: 
****************************************************************************/

		public static int GetDecodeData(
            ref string buf , 
            int bufSize)
		{
     
            errCode = 0;
            int i = 0;
            int  ret=0;
            byte[] upstring= new byte[bufSize];
            ret = NativeDll._ReaderEngineAPI.GetDecodeData(upstring , bufSize);
            if(ret > 0)  // API return success
            {

                byte[] buffer = new byte[ret+1];
                for(i=0 ; i < ret; i++)
                    buffer[i] = upstring[i];


                ConvertByteToWideChar(buffer,ref buf);

                return ret;
            }
            else
            {
                if(ret == E_KEYBOARDEMULATION_IS_OPEN)
                {
                    errCode = E_KEYBOARDEMULATION_IS_OPEN;
                    return E_KEYBOARDEMULATION_IS_OPEN;
                }
                else
                {
                    errCode = ret;
                    return 0; 
                }

            }  
		} 

		public static bool fRet = false;  

		/****************************************************************************

Gets the Barcode Reader module type

Parameters	: None


Return		: Module Type, see the ID_MOD_... constants;
if failed, return 1.

Remarks		: 

See Also	: 
****************************************************************************/

		public static int GetBcReaderType()
		{
            errCode =0;
			apiResult = 0;                
			apiResult = NativeDll._ReaderEngineAPI.GetBcReaderType();
			if(apiResult > 0)
				return apiResult;
			else 
            { 
                errCode = apiResult;
                return 1; 
            }   
		}


	/****************************************************************************
gets the input active Device status.

Parameters	: NONE

Return		: the input active Device status.

Remarks		: 

See Also	: 
****************************************************************************/

		public static bool GetActiveBcReader()
		{
            errCode = 0;
			apiResult = 0;
            fRet = false;
			fRet = NativeDll._ReaderEngineAPI.GetActiveBcReader();
			if(!fRet)
				return fRet;
			else 
            { 
                errCode = apiResult;
                return fRet; 
            }
		}



	/****************************************************************************
sets the input active Device type.

Parameters	: actDC    -  the input active Device.
true : .DC; false:IF device.

Return		: If successful, return 0; 
if failed, return 1.

Remarks		: sets the input  Device as active Device type. 

See Also	: 
****************************************************************************/
		public static int SetActiveBcReader(bool actDC)
		{
            errCode =0;
			apiResult = 0;
			apiResult = NativeDll._ReaderEngineAPI.SetActiveBcReader(actDC);
			if(apiResult == 0) return 0;
            else 
            { 
                errCode = apiResult;
                return 1; 
            }
		}


	/****************************************************************************
get the handle of the reader

Parameters	: handle    -  the reader handle (out)

Return		: If successful, return 0; 
if failed, return 1.

*****************************************************************************/
		public static int GetReaderHandle(ref IntPtr handle)
		{
            errCode =0;
			apiResult = 0;
			apiResult = NativeDll._ReaderEngineAPI.GetReaderHandle(ref handle);
			if(apiResult == 0) return 0;
            else 
            { 
                errCode = apiResult;
                return 1; 
            }
		}


	/****************************************************************************
free handle

Parameters	: handle    -  the reader handle to free

Return		: If successful, return 0; 
if failed, return 1.

*****************************************************************************/
		public static int FreeReaderHandle(ref IntPtr handle)
		{
            errCode =0;
			apiResult = 0;
			apiResult = NativeDll._ReaderEngineAPI.FreeReaderHandle(ref handle);
			if(apiResult == 0) return 0;
			else 
			{ 
				errCode = apiResult;
				return 1; 
			}
		}


	/****************************************************************************

Gets the decode output Barcode Reader module type, 

Parameters	: NONE

Return		: Decode Type
MOD_1D_DECODE/MOD_2D_DECODE/MOD_1D_DECODE_1D/MOD_1D_2D_DECODE
Remarks		: 

See Also	: 
****************************************************************************/

		public static int GetDecodeType()
		{
            errCode =0;
			apiResult = 0;
			apiResult =NativeDll._ReaderEngineAPI.GetDecodeType();
            if((apiResult == 1) | (apiResult < 0)) 
            { 
                errCode = apiResult;
                return 1; 
            }
            else
			    return apiResult;

		}


	/****************************************************************************

Gets the decoder version

Parameters	: target    -  module ID (not used)
buf        -  string to hold the decoder version (out)

Return		: If successful, return 0; 
if failed, return 1.

Remarks		: 

See Also	: 
****************************************************************************/
		public static int GetDecoderVersion( int target, ref string buf)
		{                
            errCode =0;
			apiResult = 0;

            byte[] bf = new byte[64];        
			apiResult = NativeDll._ReaderEngineAPI.GetDecoderVersion_1D955(bf);
			if(apiResult == 0) // API return success
			{
				buf = System.Text.Encoding.ASCII.GetString(bf,0,bf.Length);
				getsubstring(ref buf);
				return 0; 
			}
			else
			{
				errCode =  apiResult;
				return 1;
			}

		}
      
 

/************************************************
	
function: MultiByteToWideChar

Parameters	: input  - ANSI byte buffer
              output - converted string (out)

Return : If successful, return 0; 
if failed, return 1.

Remarks  : converts the ANSI byte buffer with the ANSI code page

See Also	: System.Text.Encoding.ASCII.GetString
******************************************/
		private static int ConvertByteToWideChar(byte[] input, ref string output)
		{
            
            errCode =0;
			apiResult = 0;
                    char[] da = new char[input.Length];
                    string bff = new string(da);
  
                    apiResult = NativeDll._ReaderEngineAPI.MultiByteToWideChar(CP_ACP , 0 ,
						input , input.Length , 
						bff , bff.Length); 
			if((apiResult == 1) | (apiResult < 0)) 
			{ 
				errCode = apiResult;
				return 1; 
			} 

            output = bff.Substring(0, apiResult-1); 
            return 0;  

		}

   
		/****************************************************************************

Reset the device  to Factory default

Parameters	: readerType - type of reader
1 - 1-D laser reader	
2 - 2-D image reader  
3 - 2-D laser reader                                                                       

Return		: If successful, return 0; 
if failed, return 1.

Remarks		: 

See Also	: 
****************************************************************************/

		public static int ResetReaderToDefault(int readerType)
		{
            errCode =0;
			apiResult = 0;
                apiResult =NativeDll._ReaderEngineAPI.ResetReaderToDefault();
			if(apiResult == 0) return 0;
            else 
            { 
                errCode = apiResult;
                return 1; 
            }
	

		}



	/**
	 * \remark  Close the reader driver.           
	 */
		public static void DeInitReader()
		{
      
                NativeDll._ReaderEngineAPI.DeInitReader();
		}

        
	/****************************************************************************
Obtains the barcode type and specified the buffer size.
Sends "startscan" automatically and stop at the time out of default scan time.

Parameters	: codeType - the format type of decoding barcode (out)
                outBuf   - The output of decoding content (out) 
                bufSize  - Size of string buffer
				timeout  - wait for decode output 

Return		: If successful, this returns 0; 
if failed, this returns 1.

Remarks	    :   
See Also	: GETDECODETYPE, GETDECODEDATA
****************************************************************************/

	public  static int ReadBarcodeData(
		ref int codeType, 
		ref string outBuf, 
		int bufSize,
		int timeout)
	{
            errCode =0;
			apiResult = 0;
            int i=0;
            byte[] bCodeData = new byte[bufSize];
			apiResult = NativeDll._ReaderEngineAPI.ReadBarcodeData(ref codeType ,bCodeData ,
				bufSize , timeout); 
			if((apiResult == 1) | (apiResult < 0)) 
			{ 
				errCode = apiResult;
				return 1; 
			} 
          
            byte[] buffer = new byte[apiResult+1];

            // copy to incomming buffer & null terminate it
            for(i=0 ; i < apiResult; i++)
                    buffer[i] = bCodeData[i];

            if (ConvertByteToWideChar(buffer,ref outBuf) != 0)
                return 1;

            return 0;
	}


	/****************************************************************************
Turn On/Off beep
Parameters	: mode - indicate on/off beep
			: path - indicate resource path

Return		: 0 for success
			  1 for failure

Remarks		: 
	
See Also	: 
****************************************************************************/
		public  static int Beeper(int mode, string  path)
		{
			errCode = 0;
			apiResult = 0;
			apiResult = NativeDll._ReaderEngineAPI.Beeper(mode, System.Text.Encoding.ASCII.GetBytes(path));
			if(apiResult == 0)
			{
				return 0;
			}
			else 
			{ 
				errCode = apiResult;
				return 1; 
			}

		}




  
	/****************************************************************************

Gets the output buffer of a specific target   

Parameters	: target    -  module ID 
buf         -  string to hold the output (out)
bufSize     -  size of buffer

Return		: If successful, the length of output string; 
if failed, return 0.  if keyboard emulation is open, return KEYBOARDEMULATION_IS_OPEN

Remarks		:	
    
See Also	: 
****************************************************************************/
		public  static int GetOutputRecord(int target ,ref string buf ,   int bufSize)  
		{
            errCode = 0;
            int i = 0;
            int ret=0;
            byte[] upstring= new byte[bufSize];
            ret = NativeDll._ReaderEngineAPI.GetOutputRecord(target , upstring , bufSize);
            if(ret > 0)  // API return success
            {
                byte[] buffer = new byte[ret+1];
                for(i=0 ; i < ret; i++)
                    buffer[i] = upstring[i];

                ConvertByteToWideChar(buffer,ref buf) ;

                return ret;
            }
            else
            {
                if(ret == E_KEYBOARDEMULATION_IS_OPEN)
                {
                    errCode = E_KEYBOARDEMULATION_IS_OPEN;
                    return E_KEYBOARDEMULATION_IS_OPEN;
                }
                else
                {
                    errCode = ret;
                    return 0; 
                }
            }	
  
		} 

		private static int errCode = 0;
		private static int apiResult = 0;

	}
}
