namespace IPTV.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("IPTV.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   再生OFF に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PlayOffTitle {
            get {
                return ResourceManager.GetString("PlayOffTitle");
            }
        }
        
        /// <summary>
        ///   再生ON に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string PlayOnTitle {
            get {
                return ResourceManager.GetString("PlayOnTitle");
            }
        }
    }
}
