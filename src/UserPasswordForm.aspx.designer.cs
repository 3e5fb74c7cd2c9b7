namespace VALRELIO.Org.Web {
    
    
    public partial class UserPasswordForm {
        
        /// <summary>
        /// usrPwdName control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputText usrPwdName;
        
        /// <summary>
        /// usrPwdCode control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlInputText usrPwdCode;
    }
}
