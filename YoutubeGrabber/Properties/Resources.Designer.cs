namespace YoutubeGrabber.Properties
{
    using System.Reflection;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance"
            , "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("YoutubeGrabber.Properties.Resources",
                                                                                                                  typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap background
        {
            get
            {
                object obj = ResourceManager.GetObject("background",resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap complete
        {
            get
            {
                object obj = ResourceManager.GetObject("complete",resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap completed
        {
            get
            {
                object obj = ResourceManager.GetObject("completed",resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap progress
        {
            get
            {
                object obj = ResourceManager.GetObject("progress",resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap start_download
        {
            get
            {
                object obj = ResourceManager.GetObject("start-download",resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap start_new_download
        {
            get
            {
                object obj = ResourceManager.GetObject("start-new-download",resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
