// 替代品：代替平台的远程调用入口（VALRELIO.Auth.Common），按 Ext.Direct 的 JSON 请求调用对象的方法。
namespace VALRELIO.Auth.Common
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Web;
    using System.Web.Script.Serialization;

    /// <summary>
    /// 远程调用请求
    /// </summary>
    public class AuthDirectRequest
    {
        /// <summary>
        /// 要调用的类（请求的 action）
        /// </summary>
        public string Controller { get; set; }

        public string Method { get; set; }

        public object[] Data { get; set; }

        public object Tid { get; set; }
    }

    /// <summary>
    /// 远程调用入口：读取请求，调用对象的方法，返回JSON结果
    /// </summary>
    public abstract class WebHttpHandle : IHttpHandler
    {
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }

        public void ProcessRequest(HttpContext context)
        {
            var json = new JavaScriptSerializer();
            var body = json.Deserialize<Dictionary<string, object>>(new StreamReader(context.Request.InputStream).ReadToEnd());
            object data, tid;
            body.TryGetValue("data", out data);
            body.TryGetValue("tid", out tid);
            var dr = new AuthDirectRequest
            {
                Controller = body["action"] as string,
                Method = body["method"] as string,
                Data = data == null ? new object[0] : ((IEnumerable)data).Cast<object>().ToArray(),
                Tid = tid
            };
            var answer = new Dictionary<string, object> { { "type", "rpc" }, { "tid", tid }, { "action", dr.Controller }, { "method", dr.Method } };
            try
            {
                object obj = getNewInstance(dr);
                MethodInfo method = obj == null ? null : obj.GetType().GetMethods().FirstOrDefault(m => m.Name == dr.Method && m.GetParameters().Length == dr.Data.Length);
                if (method == null)
                {
                    throw new MissingMethodException(dr.Controller, dr.Method);
                }
                object[] args = method.GetParameters().Select((p, i) => json.ConvertToType(dr.Data[i], p.ParameterType)).ToArray();
                answer["result"] = method.Invoke(obj, args);
            }
            catch (Exception ex)
            {
                answer["type"] = "exception";
                answer["message"] = (ex.InnerException ?? ex).Message;
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(json.Serialize(answer));
        }

        /// <summary>
        /// 创建请求所调用的对象
        /// </summary>
        protected abstract object getNewInstance(AuthDirectRequest dr);
    }
}
