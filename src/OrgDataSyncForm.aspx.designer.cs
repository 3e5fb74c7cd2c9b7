namespace VALRELIO.Org.Web {
    
    
    public partial class OrgDataSyncForm {
        
        /// <summary>
        /// ResourceManager1 control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::VALRELIO.Services.Lang.ExtNet.VALRELIOResourceManager ResourceManager1;
    }
}
