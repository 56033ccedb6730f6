using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace BrireTo.Order.Manager.Tests
{
    /// <summary>
    /// The caller's side of the settings and the request.
    /// </summary>
    static class Settings
    {
        /// <summary>
        /// Runs action in a new app domain whose settings are the tests' own with key set to value.
        /// </summary>
        public static void With(string key, string value, CrossAppDomainDelegate action)
        {
            Run(key, value, false, action);
        }

        /// <summary>
        /// Runs action in a new app domain set up as ASP.NET's host sets up a web app: the
        /// settings are read from Web.config in the app's folder.
        /// </summary>
        public static void InWebApp(CrossAppDomainDelegate action)
        {
            Run(null, null, true, action);
        }

        static void Run(string key, string value, bool web, CrossAppDomainDelegate action)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, web ? "Web.config" : "App.config");
            XDocument config = XDocument.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
            if (key != null)
            {
                config.Descendants("add").Single(e => (string)e.Attribute("key") == key).SetAttributeValue("value", value);
            }
            config.Save(file);
            AppDomainSetup setup = new AppDomainSetup() { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = file };
            AppDomain domain = AppDomain.CreateDomain("settings", null, setup);
            try
            {
                if (web)
                {
                    domain.SetData(".appVPath", "/");
                    domain.SetData(".appPath", folder);
                }
                domain.DoCallBack(new Callback() { Action = action }.Invoke);
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Brings a failure back from the other domain with its message (xunit's exceptions don't
        /// cross domains).
        /// </summary>
        [Serializable]
        class Callback
        {
            public CrossAppDomainDelegate Action;

            public void Invoke()
            {
                try
                {
                    Action();
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Makes the current request, with m_AuthId in its query string or in its cookie; in the
        /// domain of InWebApp, which ends with it.
        /// </summary>
        public static void Request(string query, string cookie = null)
        {
            HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", query), new HttpResponse(TextWriter.Null));
            if (cookie != null)
            {
                HttpContext.Current.Request.Cookies.Add(new HttpCookie("m_AuthId", cookie));
            }
        }
    }
}
