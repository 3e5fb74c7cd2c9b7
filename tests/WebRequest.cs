// 各测试共用一个 ASP.NET 配置，依次运行
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace VALRELIO.Org.Tests
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Web;
    using System.Web.UI;
    using System.Xml.Linq;

    /// <summary>
    /// 在测试进程中处理一个请求：文本输出到 Text，二进制输出到 Binary
    /// </summary>
    internal class WebRequest
    {
        public readonly StringWriter Text = new StringWriter();

        /// <summary>
        /// Set as the response filter, so flushed output ends up here.
        /// </summary>
        public readonly MemoryStream Binary = new MemoryStream();

        public readonly HttpContext Context;

        /// <summary>
        /// If the runtime has no such field, this is null and Host and WithRights throw
        /// NullReferenceException.
        /// </summary>
        private static readonly FieldInfo ConfigSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static);

        /// <summary>
        /// 测试进程作为 ASP.NET 应用，应用目录为测试的输出目录；须在用到 System.Web 之前调用。
        /// System.Web 初始化时把 ConfigurationManager 换成网站的配置系统，测试宿主下它读不到测试的配置文件，故换回原来的
        /// </summary>
        public static void Host()
        {
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory + "/");
            object testConfig = ConfigSystem.GetValue(null);
            // Processing one Page request makes System.Web initialise. The saved configuration
            // system is put back afterwards.
            new WebRequest("").Run(new Page());
            ConfigSystem.SetValue(null, testConfig);
        }

        public WebRequest(string query)
        {
            Context = new HttpContext(new HttpRequest("", "http://localhost/", query), new HttpResponse(Text));
            Context.Response.Filter = Binary;
            // Each new WebRequest replaces HttpContext.Current, so the most recently built one is
            // what code under test sees.
            HttpContext.Current = Context;
        }

        public WebRequest Run(IHttpHandler handler)
        {
            handler.ProcessRequest(Context);
            // Flushing pushes buffered output through the filter into Binary.
            Context.Response.Flush();
            return this;
        }

        /// <summary>
        /// 调用页面的事件处理方法
        /// </summary>
        public static void Click(Page page, string handler)
        {
            // Only non-public instance methods declared or visible on the page's runtime type are
            // found. A missing name makes the Invoke call throw NullReferenceException.
            page.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// 设置页面上的控件
        /// </summary>
        public static T Set<T>(Page page, string name, T control)
        {
            page.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(page, control);
            return control;
        }

        /// <summary>
        /// 以给定的功能权限运行，之后恢复配置中的权限。
        /// AppSettings 每次都从已读入的配置生成，故改的是 Mono 配置系统中已读入的那一项
        /// </summary>
        public static void WithRights(string rights, Action action)
        {
            object configSystem = ConfigSystem.GetValue(null);
            var config = (Configuration)configSystem.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(configSystem);
            // If FunctionRights is absent from the configuration, setting is null and the next
            // line throws.
            KeyValueConfigurationElement setting = config.AppSettings.Settings["FunctionRights"];
            string configured = setting.Value;
            setting.Value = rights;
            try
            {
                action();
            }
            finally
            {
                // Runs even when an assertion inside the action fails, so later tests see the
                // configured rights.
                setting.Value = configured;
            }
        }

        public static string NewCode()
        {
            // Produces "T" plus the first 10 hex digits of a new GUID, which is 11 characters in
            // all.
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>
        /// XML中编码为 code 的元素
        /// </summary>
        public static XElement Find(string xml, string code)
        {
            // Descendants skips the root element. SingleOrDefault returns null when no element
            // matches and throws when two elements share the code.
            return XElement.Parse(xml).Descendants().SingleOrDefault(e => (string)e.Attribute("code") == code);
        }
    }
}
