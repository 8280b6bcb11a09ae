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
        
        internal static global::System.Drawing.Bitmap ImageAsset01() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset01")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset02() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset02")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset03() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset03")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset04() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset04")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset05() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset05")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset07() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset07")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset12() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset12")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset13() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset13")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset14() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset14")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset16() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset16")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset17() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset17")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset18() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset18")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset19() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset19")));
        }
        
        internal static global::System.Drawing.Bitmap ImageAsset20() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ImageAsset20")));
        }
        
        internal static global::System.Drawing.Bitmap PauseHoverImage() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("PauseHoverImage")));
        }
        
        internal static global::System.Drawing.Bitmap MuteImage() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("MuteImage")));
        }
        
        internal static global::System.Drawing.Bitmap VolumeImage() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("VolumeImage")));
        }
        
        internal static global::System.Drawing.Bitmap MiniNormalImage() {
            return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("MiniNormalImage")));
        }
    }
}
