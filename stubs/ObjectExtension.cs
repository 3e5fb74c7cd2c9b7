// 替代品：代替平台的对象扩展（VALRELIO.Runtime.Biz.Service），平台本身无法获得。
namespace VALRELIO.Runtime.Biz.Service
{
    using System;

    /// <summary>
    /// 对象转换
    /// </summary>
    public static class ObjectExtension
    {
        /// <summary>
        /// 转换为整数，不能转换时返回默认值
        /// </summary>
        public static int ToInteger(object value, int defaultValue)
        {
            try
            {
                return Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }
    }
}
