/*
 * Loads and saves Config\ServiceUrl.ini, a line-based list of name=url pairs whose first line
 * names the default server. GetServiceConfig parses the file into a ServiceConfig and also stores
 * it in GlobalUser.ServiceConfig. The string overload of SaveServiceConfig reads the default name
 * from that global, so a load must happen before that save. Both save overloads rewrite the whole
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CymeDor.Entity;

namespace CymeDor.Client
{
    public class ServiceConfigService
    {
        private static string filrPath = AppDomain.CurrentDomain.BaseDirectory + "\\Config\\ServiceUrl.ini";

        public static ServiceConfig GetServiceConfig()
        {
            var serviceConfigStr = new List<string>();
            // Blank and whitespace-only lines are dropped, so "first line" below means the first
            // non-blank line.
            using (var sr = new StreamReader(filrPath, System.Text.Encoding.UTF8))
            {
                var line = string.Empty;
                while ((line = sr.ReadLine()) != null)
                {
                    var itemStr = line.ToString();
                    if (!string.IsNullOrWhiteSpace(itemStr))
                    {
                        serviceConfigStr.Add(itemStr);
                    }
                }
            }
            var serviceConfig = new ServiceConfig();
            // An empty file returns a fresh ServiceConfig and leaves GlobalUser.ServiceConfig
            // unchanged.
            if (!serviceConfigStr.Any()) return serviceConfig;
            if (serviceConfigStr.Count > 1)
            {
                serviceConfig.ServiceConfigList =serviceConfigStr.Skip(1).Select(r =>
                {
                    var nameAndSiteUrl = r.Split(new[] { '=' });
                    if (nameAndSiteUrl.Length == 2)
                    {
                        return new ServiceConfigItem
                        {
                            Name = nameAndSiteUrl[0].Trim(),
                            SiteUrl = nameAndSiteUrl[1].Trim()
                        };
                    }
                    return null;
                }).ToList();
                serviceConfig.ServiceConfigList = serviceConfig.ServiceConfigList.Where(r => r != null).ToList();
            }
            //第一行是默认的服务器
            var defalutStrs = serviceConfigStr[0].Split(new[] { '=' });
            if (defalutStrs.Length == 2)
            {
                serviceConfig.DefaultConfig = new ServiceConfigItem
                {
                    Name = defalutStrs[1].Trim(),
                    SiteUrl = serviceConfig.ServiceConfigList.FirstOrDefault(k => k.Name == defalutStrs[1].Trim())?.SiteUrl
                };
            }
            serviceConfig.ServiceNameList = serviceConfig.ServiceConfigList.Select(r => r.Name).ToList();
                GlobalUser.ServiceConfig = serviceConfig;
            return serviceConfig;
        }

        public static void SaveServiceConfig(ServiceConfig serviceConfig)
        {
            var contentStr = new System.Text.StringBuilder();
            // Only the default's name is written, as the first line. Its URL is rebuilt from the
            // matching entry on the next load.
            contentStr.AppendLine($"默认={serviceConfig.DefaultConfig.Name}");
            serviceConfig.ServiceConfigList.ForEach(item =>
            {
                contentStr.AppendLine($"{item.Name}={item.SiteUrl}");
            });
            using (var sw = new StreamWriter(filrPath,false))
            {
                // The builder already ends with a newline, so WriteLine adds a trailing blank
                // line, which loading skips.
                sw.WriteLine(contentStr);
            }
        }

        /// <summary>
        /// fileContent is expected to hold only name=url lines; the default line is taken from
        /// GlobalUser.ServiceConfig and placed in front.
        /// </summary>
        public static void SaveServiceConfig(string fileContent)
        {
            fileContent = $"默认={GlobalUser.ServiceConfig.DefaultConfig.Name}" + Environment.NewLine + fileContent;
            using (var sw = new StreamWriter(filrPath, false))
            {
                sw.WriteLine(fileContent);
            }
        }
    }
}
