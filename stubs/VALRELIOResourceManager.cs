// 替代品：代替平台的 Ext.NET 资源管理控件（VALRELIO.Services.Lang.ExtNet），这里不使用 Ext.NET，控件不输出内容。
namespace VALRELIO.Services.Lang.ExtNet
{
    using System.Web.UI;

    /// <summary>
    /// 页面资源管理控件
    /// </summary>
    public class VALRELIOResourceManager : Control
    {
    }
}
