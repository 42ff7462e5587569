namespace Update.Framework.UpdateService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.312")]
    public delegate void CanUpdateCompletedEventHandler(object sender, CanUpdateCompletedEventArgs e);
}
