/*
 * Models one networked device as a name, a host address and optional credentials, and stores the
 * address as the URL of the device's devcaps.xml file. The Name and Address setters check length
 * and character category through StringCategoryVerifier and throw FormatException on failure, and
 * the constructor goes through them. TryConnect probes in a fixed order (ping, HTTP HEAD for the
 * file, then a parse) and maps the first failing step to a ConnectionResult. It uses only the
 * credentials passed to it, while GetDevcapFile uses the stored UserName and Password, so a caller
 * must set those separately.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.IO;
using DevcapsLib;
using JSEmanaged;

namespace PaperManagementApplication
{
    /// <summary>
    /// With Serializable, all four private fields, the Uri included, are part of the serialized
    /// state.
    /// </summary>
    [Serializable]
    class Device
    {
        private string name;
        /// <summary>
        /// Holds the full devcaps URL rather than the bare address; the Address getter recovers the
        /// host from it.
        /// </summary>
        private Uri uri;
        private string username;
        private string password;
        public string Name
        {
            get { return name; }
            set 
            {
                if (IsValidName(value))
                {
                    name = value; 
                }
                else
                {
                    throw new FormatException("Device name must be maximum 64 characters and category 7.");
                }
            }
        }
        public string Address
        {
            get { return uri.Host; }
            set 
            {
                if (IsValidAddress(value))
                {
                    // An empty address becomes "_" before the URL is built, so Address then reads
                    // back "_" rather than "".
                    if (value.Equals(""))
                    {
                        value = "_";
                    }
                    uri = new Uri("http://" + value + "/cdfeUisAccess/devcaps.xml");
                }
                else
                {
                    throw new FormatException("Device address must be maximum 255 characters and category 4.");
                }
            }
        }
        public string UserName
        {
            get { return username; }
            set { username = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public static bool IsValidName(string value)
        {
            bool bIsValid = false;
            // A null value throws NullReferenceException here rather than returning false, so the
            // Name setter passes it on instead of a FormatException.
            int len = value.Length;
            if (len <= 64)
            {
                if (StringCategoryVerifier.IsCategory(value, len, JSE_IsCategoryNumType.CATEGORY_7))
                {
                    bIsValid = true;
                }
            }
            return bIsValid;
        }
        public static bool IsValidAddress(string value)
        {
            bool bIsValid = false;
            int len = value.Length;
            if (len <= 255)
            {
                if (StringCategoryVerifier.IsCategory(value, len, JSE_IsCategoryNumType.CATEGORY_4))
                {
                    bIsValid = true;
                }
            }
            return bIsValid;
        }
        /// <summary>
        /// Name is set before Address, so when both are invalid the name's FormatException is the
        /// one thrown.
        /// </summary>
        public Device(string sName, string sAddress)
        {
            Name = sName; // will thorw FormatException
            Address = sAddress; // will throw FormException
        }
        /// <summary>
        /// OK is 0 and the other values follow in order from 1 to 4.
        /// </summary>
        public enum ConnectionResult
        {
            OK = 0,
            AuthRequired,
            DevcapNotFound,
            DevcapInvalid,
            Failed
        }

        public ConnectionResult TryConnect(string uname, string passwd)
        {
            // validate ping first
            Ping p = new Ping();
            // Only PingException and SocketException are turned into Failed; any other exception
            // from Ping leaves the method.
            try
            {
                p.Send(uri.Host);  // timeout not specified, so time out will be default
                PingReply preply = p.Send(uri.Host);
                if (preply.Status != IPStatus.Success)
                {
                    return ConnectionResult.Failed;
                }
            }
            catch (Exception e) when (e is PingException || e is System.Net.Sockets.SocketException)
            {
                return ConnectionResult.Failed;
            }
            finally
            {
                // Runs on each path out of the try, the early returns included, so the Ping is
                // always disposed.
                p.Dispose();
            }
          
            // validate devcap file exists
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
                // HEAD asks only for headers, so this step checks that the file exists without
                // downloading its body.
                req.Method = "HEAD";
                // Credentials are attached only when both are non-null; if either is null the
                // request goes out anonymously.
                if (uname != null && passwd != null)
                {
                    CredentialCache cache = new CredentialCache();
                    // The cache ties the credential to this URL and the Basic scheme, so it is
                    // offered only for Basic challenges on that URL.
                    cache.Add(uri, "Basic", new NetworkCredential(uname,passwd));
                    req.Credentials = cache;
                }
                // GetResponse throws WebException for most non-2xx codes, so a 401 or 403 arrives
                // through the catch, which returns AuthRequired for them.
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                {
                    if (resp.StatusCode == HttpStatusCode.Forbidden)
                    {
                        return ConnectionResult.AuthRequired;
                    }
                    else if (resp.StatusCode != HttpStatusCode.OK)
                    {
                        // Any other status that does not throw, for example 204 No Content, counts
                        // as the file not being found.
                        return ConnectionResult.DevcapNotFound;
                    }
                    //success
                }
            }
            catch (WebException e)
            {
                // Response is null when no HTTP reply arrived, such as on a timeout or a name
                // lookup failure, and that case falls through to Failed.
                HttpWebResponse resp = e.Response as HttpWebResponse;
                if (resp != null && (resp.StatusCode == HttpStatusCode.Unauthorized || resp.StatusCode == HttpStatusCode.Forbidden))
                {
                    return ConnectionResult.AuthRequired;
                }
                return ConnectionResult.Failed;
            }
            catch (UriFormatException)
            {
                return ConnectionResult.Failed;
            }
            
            // validate parse of devcap file
            string pathDevcap = uri.ToString();
            try
            {
                // The parser fetches a URL with no credentials, so when they are given it reads a
                // copy fetched with them instead. Only InvalidOperationException maps to
                // DevcapInvalid; any other exception from the parser propagates to the caller.
                if (uname != null && passwd != null)
                {
                    // GetTempFileName creates an empty file on disk and returns its path;
                    // DownloadFile then overwrites it. A WebException from the download is not
                    // caught here and leaves the method, after the finally block deletes the file.
                    pathDevcap = Path.GetTempFileName();
                    using (WebClient client = new WebClient())
                    {
                        CredentialCache cache = new CredentialCache();
                        cache.Add(uri, "Basic", new NetworkCredential(uname, passwd));
                        client.Credentials = cache;
                        client.DownloadFile(uri, pathDevcap);
                    }
                }
                DevcapsParser.Parse(pathDevcap);
            }
            catch (System.InvalidOperationException)
            {
                return ConnectionResult.DevcapInvalid;
            }
            finally
            {
                // Deletes the temp copy whether the parse succeeded, threw, or mapped to
                // DevcapInvalid.
                if (pathDevcap != uri.ToString())
                {
                    File.Delete(pathDevcap);
                }
            }

            // Reached only after the ping, the HEAD check and the parse have all passed.
            return ConnectionResult.OK;
        }

        /// <summary>
        /// Copies the devcaps file to the given path in 256-byte chunks, overwriting any existing
        /// file, with the stored credentials if any; network or I/O errors propagate to the caller.
        /// </summary>
        public void GetDevcapFile(string pathLocalFileIn)
        {
            // A plain GET, since the method is left at its default.
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(uri);
            // The stored credentials are attached as in TryConnect, where they were proven.
            if (username != null && password != null)
            {
                CredentialCache cache = new CredentialCache();
                cache.Add(uri, "Basic", new NetworkCredential(username, password));
                req.Credentials = cache;
            }
            WebResponse resp = req.GetResponse();
            Stream instream = null;
            FileStream outfile = null;
            try
            {
                instream = resp.GetResponseStream();
                outfile = new FileStream(pathLocalFileIn, FileMode.Create, FileAccess.Write);
                int len = 256;
                byte[] buffer = new byte[len];
                // Read returns 0 only at the end of the stream. A 600-byte body might arrive as
                // 256, 256, then 88, then 0, though a read may return fewer bytes than asked.
                int bytereadcount = instream.Read(buffer, 0, len);
                while (bytereadcount > 0)
                {
                    outfile.Write(buffer, 0, bytereadcount);
                    bytereadcount = instream.Read(buffer, 0, len);
                }
            }
            finally
            {
                // The null checks cover a failure before assignment, for example FileStream
                // failing to open the target path.
                if (instream != null)
                {
                    instream.Close();
                }
                if (outfile != null)
                {
                    outfile.Close();
                }
            }
        }
    }
}
