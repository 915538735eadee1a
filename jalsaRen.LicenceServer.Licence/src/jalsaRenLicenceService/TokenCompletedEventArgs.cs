/*
 * Completion arguments for asynchronous calls of the licence web service proxy, one class per
 * operation. Each class stores the object array handed over on completion. Its Result property
 * first calls RaiseExceptionIfNecessary, which throws if the call failed or was cancelled, and
 * then casts the first element to the operation's response type. The constructors are internal, so
 * only this assembly creates these objects; GetCommonDataTokenCompletedEventHandler is the
 * delegate type for the common-data completion event.
 */
namespace jalsaRen.LicenceServer.Licence.jalsaRenLicenceService {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetQuickBooksTokenWithRefreshCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Holds the raw results; element 0 is the response object.
        /// </summary>
        private object[] results;
        
        /// <summary>
        /// The error, cancellation flag and user state go to AsyncCompletedEventArgs, and the
        /// results are stored as given.
        /// </summary>
        internal GetQuickBooksTokenWithRefreshCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public QuickBooksTokenResponse Result {
            get {
                // Throws TargetInvocationException wrapping Error when the call failed, or
                // InvalidOperationException when it was cancelled, so the results are never read
                // after a failure.
                this.RaiseExceptionIfNecessary();
                // A different type in slot 0 throws InvalidCastException; null passes through as
                // null.
                return ((QuickBooksTokenResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UnauthorizeQuickBooksCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        /// <summary>
        /// Same layout as above, with slot 0 holding the BooleanResponse.
        /// </summary>
        private object[] results;
        
        internal UnauthorizeQuickBooksCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public BooleanResponse Result {
            get {
                // Same guard as in GetQuickBooksTokenWithRefreshCompletedEventArgs: failures and
                // cancellations throw before any cast.
                this.RaiseExceptionIfNecessary();
                return ((BooleanResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetShoppingTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetShoppingTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public ShoppingTokenResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Cast to ShoppingTokenResponse; slot 0 must hold that type or null.
                return ((ShoppingTokenResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    public delegate void GetCommonDataTokenCompletedEventHandler(object sender, GetCommonDataTokenCompletedEventArgs e);
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetCommonDataTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        /// <summary>
        /// Internal, so these arguments are constructed only inside this assembly.
        /// </summary>
        internal GetCommonDataTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public CommonDataTokenResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                // RaiseExceptionIfNecessary runs first, so a failed common-data call never reaches
                // this cast.
                return ((CommonDataTokenResponse)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetSecuredDataTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal GetSecuredDataTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public SecuredDataTokenResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                // Returns the secured-data token response after the same failure and cancellation
                // check.
                return ((SecuredDataTokenResponse)(this.results[0]));
            }
        }
    }
}
