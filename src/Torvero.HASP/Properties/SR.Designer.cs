using System.Reflection;

namespace Torvero.HASP.Properties {
    using System.Diagnostics;
    using System.Resources;
    using System.Globalization;   
    using System.CodeDom.Compiler;
    using System.Runtime.CompilerServices;
    using System.ComponentModel;
    
    [CompilerGenerated()]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode()]
    internal class SR {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal SR() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Torvero.HASP.Properties.SR", typeof(SR).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        internal static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }

        internal static string Notification {
            get {
                return ResourceManager.GetString("Notification", resourceCulture);
            }
        }

        internal static string ApplicableDongleNotFound {
            get {
                return ResourceManager.GetString("ApplicableDongleNotFound", resourceCulture);
            }
        }

        internal static string LicenseHasExpired {
            get {
                return ResourceManager.GetString("LicenseHasExpired", resourceCulture);
            }
        }

        internal static string LicenseIsExpiring {
            get {
                return ResourceManager.GetString("LicenseIsExpiring", resourceCulture);
            }
        }
    }
}
