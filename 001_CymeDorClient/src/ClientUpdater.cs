/*
 * Reads the installed client version and the update download location from ClientUpdater.xml, one
 * directory above the application base directory, then checks a remote manifest for a newer
 * version. GetClientVersion must run first, because it fills the static DownloadLocation that
 * IsUpdate depends on; until then IsUpdate returns false. Failures are absorbed: the version falls
 * back to "1.0" and an unreachable or malformed manifest counts as no update.
 */
using System;
using System.IO;
using System.Net;
using System.Xml.Linq;
using CymeDor.Entity;

namespace CymeDor.Client
{
    public class ClientUpdater
    {
        /// <summary>
        /// Empty until GetClientVersion reads it; IsUpdate treats an empty or whitespace value as
        /// having no update source.
        /// </summary>
        private static string DownloadLocation = string.Empty;

        public static string GetClientVersion()
        {
            try
            {
                var updateWordDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                // Parent of the base directory, e.g. a base of C:\App\bin\ gives
                // C:\App\ClientUpdater.xml; a base at a drive root has no parent and ends in the
                // catch.
                var updaterXmlPath = updateWordDir.Parent.FullName + "\\ClientUpdater.xml";
                var updateXml = XElement.Load(updaterXmlPath);
                DownloadLocation = updateXml.Element("DownloadLocation").Value.ToString();
                GlobalUser.Version = updateXml.Element("CurrentAppVersion").Value.ToString();
            }
            catch
            {
                // A missing file or a missing element lands here, so the version falls back to
                // 1.0.
                GlobalUser.Version = "1.0";
            }
            // A stored version "2.3" is returned as "V2.3".
            return "V" + GlobalUser.Version;
        }

        public static bool IsUpdate()
        {
            if (string.IsNullOrWhiteSpace(DownloadLocation)) return false;
            try
            {
                // The random GUID query parameter gives every manifest request a distinct URL.
                var manifest = XElement.Parse(GetManifestString($"{DownloadLocation}/manifest.xml?id={Guid.NewGuid()}"));
                // The versions are compared as numbers, part by part, so "1.10" is newer than "1.9".
                // Any error counts as no update.
                return new Version(manifest.Element("Version").Value) > new Version(GlobalUser.Version);
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Returns the response, or null if creating the request or getting the response throws;
        /// the caller disposes what it gets.
        /// </summary>
        private static HttpWebResponse GetDownloadFileWebResponse(string serverPath)
        {
            HttpWebResponse response = null;
            try
            {
                //创建WebRequet对象
                var request = WebRequest.Create(serverPath) as HttpWebRequest;
                response = request.GetResponse() as HttpWebResponse;
                //判断是否响应成功
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    response.Close();
                }
                return response;
            }
            catch
            {
                if (response != null) response.Close();
                return null;
            }
        }

        /// <summary>
        /// Reads the whole manifest body as one string for XElement.Parse in IsUpdate.
        /// </summary>
        private static string GetManifestString(string maifestFileURL)
        {
            using (HttpWebResponse response = GetDownloadFileWebResponse(maifestFileURL))
            {
                using (Stream myStream = response.GetResponseStream())
                {
                    using (var sr = new StreamReader(myStream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
        }
    }
}
