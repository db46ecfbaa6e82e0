/*
 * Parses one control-channel reply: the first three characters become Code, and the whole raw
 * string, CRLF included, becomes Text. Empty input, input shorter than three characters or a
 * non-numeric prefix leaves Code at 0.
 */
namespace Allevex.Compact.Core
{
    public class FtpResponse
    {
        private int code = 0;
        private string text = "";
        public int Code
        {
            get { return code; }
        }

        public string Text
        {
            get { return text; }
        }


        public FtpResponse(string response)
        {
            if (!string.IsNullOrEmpty(response))
            {
                try
                {
                    code = int.Parse(response.Substring(0, 3));
                }
                catch { }
                text = response;
            }
        }
    }
}
