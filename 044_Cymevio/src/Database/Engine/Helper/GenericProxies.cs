using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using Cymevio.Database.Data;
using Cymevio.Database.Data.Serializer;

namespace Cymevio.Database.Engine.Helper
{
/// <summary>
/// Static helpers for simple HTTP REST calls.
/// </summary>
public static class GenericProxies
{
    /// <summary>
    /// Characters that StringToUrl percent-encodes in addition to control and non-ASCII bytes.
    /// </summary>
    static string wrongUrlSymbols = " \"'*,;<>[^`{|}";

    internal static ClientConfiguration DefaultConfiguration { get; set; }

    static GenericProxies()
    {
        DefaultConfiguration = new ClientConfiguration
        {
            RequrieSession = true,
            OutBoundSerializerAdapter = new JavaScriptSerializerAdapter(),
            InBoundSerializerAdapter = new JavaScriptSerializerAdapter()
        };
    }

    public static HttpWebRequest CreateRequest(string url, string uid, string pass, ClientConfiguration clientConfig)
    {
        // Without a session, the raw request gets no credentials or cookies.
        return clientConfig.RequrieSession ? CookiedHttpWebRequestFactory.Create(url, uid, pass) : (HttpWebRequest)WebRequest.Create(url);
    }

    public static void PostData<T>(HttpWebRequest request, ClientConfiguration clientConfig, T data)
    {
        string serializedData = clientConfig.OutBoundSerializerAdapter.Serialize(data);
        // The body is always sent as UTF-8 bytes, whatever ContentType says.
        byte[] utf8String = Encoding.UTF8.GetBytes(serializedData);

        using (var stream = request.GetRequestStream())
        {
            stream.Write(utf8String, 0, utf8String.Length);
        }
    }

    public static T ReceiveData<T>(HttpWebRequest request, ClientConfiguration clientConfig)
    {
        string resultString;

        using (var response = (HttpWebResponse)request.GetResponse())
        {
            var stream = response.GetResponseStream();
            // A null response stream gives default(T) instead of an exception.
            if (stream == null)
                return default(T);

            using (var reader = new StreamReader(stream))
            {
                resultString = reader.ReadToEnd();
            }
        }

        return clientConfig.InBoundSerializerAdapter.Deserialize<T>(resultString);
    }

    public static WebResponse ReceiveData(HttpWebRequest request, ClientConfiguration clientConfig)
    {
        try
        {
            StreamHelper streamHelper = new StreamHelper();
            return (HttpWebResponse)request.GetResponse();
        }
        catch (Exception e)
        {
            // Unwraps a single level of inner exception, so the message shown is from the
            // underlying failure.
            var actualException = e.InnerException ?? e; //bottom of the stack

            var webEx = e as WebException;
            if (webEx != null && webEx.Status == WebExceptionStatus.ProtocolError)
            {
                // For HTTP error statuses, the server's body, the error message and the request
                // address are joined into one exception message. The result is never empty, so the
                // else branch does not run.
                using (var reader = new StreamReader(webEx.Response.GetResponseStream()))
                {
                    string result = reader.ReadToEnd();
                    result += actualException.Message;
                    result += request.Address?.ToString();
                    if (result != string.Empty)
                        throw new Exception(result);
                    else
                        throw actualException;
                }
            }
            else
                throw actualException;
        }
    }

    public static string StringToUrl(string input)
    {
        byte[] bytes = new UTF8Encoding().GetBytes(input);
        StringBuilder sb = new StringBuilder();
        foreach (byte b in bytes)
        {
            // Works per UTF-8 byte, so multi-byte characters become several %xx escapes, e.g. "é"
            // gives "%c3%a9". A byte of 127 is also escaped.
            if (b < 32 || b > 127 || wrongUrlSymbols.IndexOf((char)b) != -1)
            {
                sb.Append(string.Format("%{0:x2}", b));
            }
            else
            {
                sb.Append((char)b);
            }
        }

        return sb.ToString();
    }

    #region Public methods

    /// <summary>
    /// Creates (then executes) a simple HTTP GET request to the given URL
    /// and expects a JSON repsonse which we deser. Use this for quick _service calls
    /// that expect JSON! .ie RestGet(url ..);
    /// </summary>
    /// <typeparam name="TR">Type the response is deserialized to.</typeparam>
    /// <param name="url2">The URL to call.</param>
    /// <param name="uid">User id, or empty for none.</param>
    /// <param name="pass">Password for the user id.</param>
    /// <param name="configuration">Client configuration, the default if null.</param>
    /// <returns>The deserialized response.</returns>
    public static TR RestGet<TR>(string url2, string uid, string pass, ClientConfiguration configuration)
    {
        // The whole URL goes through StringToUrl, so a space or comma anywhere, including the
        // query, is escaped.
        var url = StringToUrl(url2);
        var clientConfig = configuration ?? DefaultConfiguration;

        var request = CreateRequest(url, uid, pass, clientConfig);
        request.Accept = clientConfig.Accept;
        request.Method = "GET";

        return ReceiveData<TR>(request, clientConfig);
    }
    
    
    
    /// <summary>
    /// Creates (then executes) a simple HTTP GET request to the given URL (with webResponse return, user
    /// will handle the response content type)
    /// </summary>
    /// <param name="ourl">The URL to call.</param>
    /// <param name="configuration">Client configuration, the default if null.</param>
    /// <returns>The web response.</returns>
    public static WebResponse RestGet(string ourl, string contentType, string accept, string uid, string pass,  ClientConfiguration configuration)
    {
        var url = StringToUrl(ourl);
        
        var clientConfig = configuration ?? DefaultConfiguration;
        
        var request = CreateRequest(url, uid, pass, clientConfig);
        request.Accept = clientConfig.Accept;
        request.Method = "GET";
        
        // Credentials are set again with UseDefaultCredentials off, covering configurations where
        // no session is required.
        if (uid != string.Empty)
        {
            request.UseDefaultCredentials = false;
            request.Credentials = new NetworkCredential(uid, pass);
            request.PreAuthenticate = true;
        }
        
        request.UserAgent = @"Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
        
        request.ContentType = contentType;
        // The accept argument overrides the configuration's Accept set above.
        request.Accept = accept;
        
        // A 60-second timeout; errors surface through ReceiveData.
        request.Timeout = 60000;
        
        return ReceiveData(request, clientConfig);
    }
    
    public static WebResponse RestPost(string url2, string contentType, string accept, string uid, string pass, string queryString, ClientConfiguration configuration)
    {
        var clientConfig = configuration ?? DefaultConfiguration;

        // The URL is not escaped, unlike in RestGet.
        var request = CreateRequest(url2, uid, pass, clientConfig);
        request.Accept = clientConfig.Accept;

        if (uid != string.Empty)
        {
            request.UseDefaultCredentials = false;
            request.Credentials = new NetworkCredential(uid, pass);
            request.PreAuthenticate = true;
        }
        
        
        // ContentLength must equal the bytes written to the stream; both come from the same
        // queryString in UTF-8, so they match.
        byte[] buffer = Encoding.UTF8.GetBytes(queryString);
        request.Method = "POST";
        request.Timeout = 60000;
        request.ReadWriteTimeout = 60000;
        request.ContentLength = buffer.Length;
        // The body is always sent form-encoded, and contentType is ignored.
        request.ContentType = "application/x-www-form-urlencoded";
        request.UserAgent = @"Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";
        request.Accept = accept;
        
        request.Method = "POST";
        //Write POST data to the Request stream

        var payLoad = Encoding.UTF8.GetBytes(queryString);
        // The request stream has to be written and closed before GetResponse is called.
        var payStream = request.GetRequestStream();
        payStream.Write(payLoad, 0, payLoad.Length);
        payStream.Flush();
        payStream.Close();

        return ReceiveData(request, clientConfig);
    }

    public static TR RestGet<TR>(string url, string uid, string pass)
    {
        return RestGet<TR>(url, uid, pass, DefaultConfiguration);
    }
    
    public static WebResponse RestGet(string url, string contentType, string accept, string uid, string pass)
    {
        return RestGet(url, contentType, accept, uid, pass, DefaultConfiguration);
    }
    
    public static WebResponse RestPost(string url, string contentType, string accept, string uid, string pass, string queryString)
    {
        return RestPost(url, contentType, accept, uid, pass, queryString, DefaultConfiguration);
    }

    /// <summary>
    /// Creates (then executes) a simple HTTP GET request to the given URL. Use this
    /// to execute queries that do not expect data back in the response.
    /// </summary>
    /// <param name="url">The URL to call.</param>
    /// <param name="uid">User id, or empty for none.</param>
    /// <param name="pass">Password for the user id.</param>
    /// <param name="configuration">Client configuration, the default if null.</param>
    public static void RestGetNonQuery(string url, string uid, string pass, ClientConfiguration configuration)
    {
        var clientConfig = configuration ?? DefaultConfiguration;

        var request = CreateRequest(url, uid, pass, clientConfig);

        request.Method = "GET";
        // The response is closed at once, to free the connection; HTTP error statuses still throw
        // WebException.
        request.GetResponse().Close();
    }

    public static void RestGetNonQuery(string url, string uid, string pass)
    {
        RestGetNonQuery(url, uid, pass, DefaultConfiguration);
    }

    /// <summary>
    /// Make a HTTP REST POST call to the given URl with the given data; expect a result of TR,
    /// expect a JSON respone back.
    /// </summary>
    /// <typeparam name="TR">Type the response is deserialized to.</typeparam>
    /// <typeparam name="TI">Type of the posted data.</typeparam>
    /// <param name="url">The URL to call.</param>
    /// <param name="uid">User id, or empty for none.</param>
    /// <param name="pass">Password for the user id.</param>
    /// <param name="data">The data to post.</param>
    /// <param name="configuration">Client configuration, the default if null.</param>
    /// <returns>The deserialized response.</returns>
    public static TR RestPost<TR, TI>(string url, string uid, string pass, TI data, ClientConfiguration configuration)
    {
        var clientConfig = configuration ?? DefaultConfiguration;

        var request = CreateRequest(url, uid, pass, clientConfig);

        request.ContentType = clientConfig.ContentType;
        request.Accept = clientConfig.Accept;
        request.Method = "POST";

        // The body is written before the response is requested; ContentType and Accept must be set
        // before this, because headers cannot change once the stream is open.
        PostData(request, clientConfig, data);

        return ReceiveData<TR>(request, clientConfig);
    }

    internal static TR RestPost<TR, TI>(string url, string uid, string pass, TI data)
    {
        return RestPost<TR, TI>(url, uid, pass, data, DefaultConfiguration);
    }

    internal static void RestPostNonQuery<TI>(string url, string uid, string pass, TI data, ClientConfiguration configuration)
    {
        var clientConfig = configuration ?? DefaultConfiguration;

        var request = CreateRequest(url, uid, pass, clientConfig);

        request.ContentType = clientConfig.ContentType;
        request.Accept = clientConfig.Accept;
        request.Method = "POST";

        PostData(request, clientConfig, data);

        request.GetResponse().Close();
    }

    internal static void RestPostNonQuery<TI>(string url, string uid, string pass, TI data)
    {
        RestPostNonQuery<TI>(url, uid, pass, data, DefaultConfiguration);
    }

    #endregion
}
}
