/*
 * Sends a blocking HTTP request with HttpWebRequest and returns the whole response body as UTF-8
 * text. HttpGet hands off to HttpPost with no body or content type, so every request takes one
 * path. That path creates the request, sets its method, content type and headers, writes a body
 * only for POST, then reads the response.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using CymeDor.Entity;

namespace CymeDor.Common
{
    /// <summary>
    /// Http请求帮助类，HTTP错误或网络故障抛出WebException
    /// </summary>
    public static class HttpHelper
    {
        /// <summary>
        /// GET请求
        /// </summary>
        /// <param name="serviceUrl">服务地址</param>
        /// <param name="urlPath">请求路径</param>
        /// <param name="headers">请求头</param>
        /// <returns>响应内容</returns>
        public static string HttpGet(string serviceUrl, string urlPath, Dictionary<string, string> headers)
        {
            // No separator is added between the parts, so the base address or the path must supply
            // any "/" itself.
            return HttpPost(serviceUrl + urlPath, null, null, EProtocolType.GET, headers);
        }

        /// <summary>
        /// 按协议类型发送请求，GET不发送请求体
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="postData">请求体</param>
        /// <param name="contentType">内容类型</param>
        /// <param name="protocolType">协议类型</param>
        /// <param name="headers">请求头</param>
        /// <returns>响应内容</returns>
        public static string HttpPost(string url, string postData, string contentType, EProtocolType protocolType, Dictionary<string, string> headers)
        {
            var request = (HttpWebRequest)WebRequest.Create(url);
            // The enum member's name is the HTTP verb, so EProtocolType.POST sends "POST".
            request.Method = protocolType.ToString();
            if (!string.IsNullOrEmpty(contentType))
            {
                request.ContentType = contentType;
            }
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    // Indexer assignment replaces an earlier value of the same header rather than
                    // adding another.
                    request.Headers[header.Key] = header.Value;
                }
            }
            // Only POST writes a body; any other verb sends none, even when postData is given.
            if (protocolType == EProtocolType.POST)
            {
                // A null body becomes zero bytes, so a POST without data still sends
                // Content-Length 0.
                var body = Encoding.UTF8.GetBytes(postData ?? string.Empty);
                // ContentLength is set before GetRequestStream and equals the bytes written.
                request.ContentLength = body.Length;
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            // The body is decoded as UTF-8 whatever charset the server declares.
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
