// 替代品：代替平台的服务工厂（VALRELIO.Runtime.Biz.Service），平台本身无法获得。
namespace VALRELIO.Runtime.Biz.Service
{
    using System;
    using System.Linq;

    /// <summary>
    /// 服务工厂：在接口所在的程序集中查找实现类并创建实例
    /// </summary>
    public static class ServiceFactory
    {
        /// <summary>
        /// 获取实现接口T的服务实例
        /// </summary>
        public static T GetService<T>()
        {
            Type type = typeof(T).Assembly.GetTypes().First(t => t.IsClass && !t.IsAbstract && typeof(T).IsAssignableFrom(t));
            return (T)Activator.CreateInstance(type);
        }
    }
}
