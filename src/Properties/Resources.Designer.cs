namespace player233.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("player233.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap logo {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("logo")));
            }
        }
        
        internal static global::System.Drawing.Bitmap backfive {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("backfive")));
            }
        }
        
        internal static global::System.Drawing.Bitmap gofive {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("gofive")));
            }
        }
        
        internal static global::System.Drawing.Bitmap loading {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("loading")));
            }
        }
        
        internal static global::System.Drawing.Bitmap WatermarkImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("WatermarkImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap CloseNormalImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("CloseNormalImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap CloseHoverImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("CloseHoverImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap CloseDownImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("CloseDownImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap DownloadImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("DownloadImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap HideListImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("HideListImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap MiniHoverImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("MiniHoverImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap MiniDownImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("MiniDownImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap PauseImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PauseImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap EmptyTipImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("EmptyTipImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlayImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PlayImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap PlayHoverImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PlayHoverImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap ShowListImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ShowListImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap StopImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("StopImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap PauseHoverImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PauseHoverImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap MuteImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("MuteImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap VolumeImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("VolumeImage")));
            }
        }
        
        internal static global::System.Drawing.Bitmap MiniNormalImage {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("MiniNormalImage")));
            }
        }
    }
}
