using System;
using System.Net;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using VelnetoForms;

namespace PaperManagementApplication
{
    /// <summary>
    /// Holds the request, response, stream, read buffer and accumulated text passed between the
    /// asynchronous callbacks.
    /// </summary>
    public class RequestState
    {
        // This class stores the State of the request.
        private const int BUFFER_SIZE = 65536;
        public StringBuilder sbldRequestData;
        public byte[] abBufferRead;
        public HttpWebRequest request;
        public HttpWebResponse response;
        public Stream streamResponse;

        public RequestState()
        {
            abBufferRead = new byte[BUFFER_SIZE];
            sbldRequestData = new StringBuilder("");
            request = null;
            streamResponse = null;
        }
    }

    public class HttpWebRequest_BeginGetResponse
    {
        private const int BUFFER_SIZE = 65536;
        /// <summary>
        /// Timeout used by callers with TimeoutCallback; on expiry the request is aborted and the
        /// pending callback ends with a WebException.
        /// </summary>
        public const int DefaultTimeout = 15 * 1000; // 15 seconds expressed in ms.
    
        // Abort the request if the timer fires.
        public static void TimeoutCallback(object state, bool timedOut)
        {
            if (timedOut)
            {
               HttpWebRequest request = state as HttpWebRequest;
                if (request != null)
                {
                    request.Abort();
                }
            }
        }
        /// <summary>
        /// Signalled once the download finishes or fails, so a waiting thread can continue; callers
        /// must Reset it before starting another request.
        /// </summary>
        public static ManualResetEvent allDone = new ManualResetEvent(false);
        //The following method is the asynchronous callback method passed to BeginGetResponse method call. In this method, 
        //it acquires the response stream, stores the response and its stream in the RequestState object, and then issues 
        //the BeginRead method on this stream, which kicks off reading the XML content data. If a WebException is thrown, 
        //the waiting thread is released.
        public static void RespCallback(IAsyncResult asynchronousResult)
        {
            try
            {
                RequestState reqState = (RequestState)asynchronousResult.AsyncState;
                HttpWebRequest req = reqState.request;
                // EndGetResponse throws WebException after an abort, which releases the waiting
                // thread below.
                reqState.response = (HttpWebResponse)req.EndGetResponse(asynchronousResult);
                Stream streamResponse = reqState.response.GetResponseStream();
                reqState.streamResponse = streamResponse;
                // begin async read
                streamResponse.BeginRead(reqState.abBufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), reqState);
            }

            catch (WebException) // This is a fallback catch when the web request is aborted due to timeout
            {
                allDone.Set();
            }
        }

        //The following method is the callback method passed to BeginRead method. The EndRead method finishes the asynchronous 
        //read started by the BeginRead method and the retrieved data is appended to the sbldRequestData of the RequestState object. 
        //BeginRead is issued again from this callback until EndRead returns 0, after which the data is written to a file.
        private static void ReadCallBack(IAsyncResult asyncResult)
        {
            try
            {
                RequestState reqState = (RequestState)asyncResult.AsyncState;
                Stream streamResponse = reqState.streamResponse;
                int iReadLength = streamResponse.EndRead(asyncResult);
                
                // Read the HTML
                if (iReadLength > 0)
                {
                    // Bytes are decoded as ASCII, so characters outside that range are replaced in
                    // the saved text.
                    reqState.sbldRequestData.Append(
                        Encoding.ASCII.GetString(reqState.abBufferRead, 0, iReadLength));
                    // continue async
                    streamResponse.BeginRead(reqState.abBufferRead, 0, BUFFER_SIZE, new AsyncCallback(ReadCallBack), reqState);
                    return;
                }
                else
                {
                    string sRequestData = reqState.sbldRequestData.ToString();
                    StringBuilder strbldRequestData = new StringBuilder(sRequestData);
                    // The file goes to the current working directory and overwrites any earlier
                    // copy.
                    string httpFileName = @".\httpDevCaps.xml";
                    using (StreamWriter sw = new StreamWriter(httpFileName))
                    {
                        int length = strbldRequestData.Length;
                        int chunk = 16384;

                        int index = 0;
                        // Writes in 16384-character chunks; the last chunk takes whatever remains,
                        // e.g. 40000 characters give 16384, 16384 and 7232.
                        for (index = 0; index < length; index = index + chunk)
                        {
                            if (length - index <= chunk)
                            {
                                sw.Write(strbldRequestData.ToString(index, length - index));
                            }
                            else
                            {
                                sw.Write(strbldRequestData.ToString(index, chunk));
                            }
                        }

                        sw.Close();
                    }
                    streamResponse.Close();
                }
            }
            // The fallback when the web request is aborted due to timeout, or when the connection
            // drops or a write fails; the response and its stream are released.
            catch (Exception e) when (e is WebException || e is IOException)
            {
                ((RequestState)asyncResult.AsyncState).response.Close();
            }
            // Reached after the final read or a failure, but not after a chained read, which
            // returns early above.
            allDone.Set();
            return;
        }
    }
} //end namespace PaperManagementApplication
