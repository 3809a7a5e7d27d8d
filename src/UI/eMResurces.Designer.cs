namespace norraRia.easyMarker.UI {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class eMResurces {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal eMResurces() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("norraRia.easyMarker.UI.eMResurces", typeof(eMResurces).Assembly);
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

        internal static string AlongNegativeOX {
            get {
                return ResourceManager.GetString("AlongNegativeOX", resourceCulture);
            }
        }
        
        internal static string AlongNegativeOY {
            get {
                return ResourceManager.GetString("AlongNegativeOY", resourceCulture);
            }
        }
        
        internal static string AlongOX {
            get {
                return ResourceManager.GetString("AlongOX", resourceCulture);
            }
        }
        
        internal static string AlongOY {
            get {
                return ResourceManager.GetString("AlongOY", resourceCulture);
            }
        }
        
        internal static string Calibrated {
            get {
                return ResourceManager.GetString("Calibrated", resourceCulture);
            }
        }
        
        internal static string CameraInitialized {
            get {
                return ResourceManager.GetString("CameraInitialized", resourceCulture);
            }
        }
        
        internal static string CCW {
            get {
                return ResourceManager.GetString("CCW", resourceCulture);
            }
        }
        
        internal static string ChooseCameraInterface {
            get {
                return ResourceManager.GetString("ChooseCameraInterface", resourceCulture);
            }
        }
        
        internal static string CW {
            get {
                return ResourceManager.GetString("CW", resourceCulture);
            }
        }
        
        internal static string ErrorCameraInitialization {
            get {
                return ResourceManager.GetString("ErrorCameraInitialization", resourceCulture);
            }
        }
        
        internal static string ErrorDetails {
            get {
                return ResourceManager.GetString("ErrorDetails", resourceCulture);
            }
        }
        
        internal static string LicenseRegistered {
            get {
                return ResourceManager.GetString("LicenseRegistered", resourceCulture);
            }
        }
        
        internal static string LicenseTime {
            get {
                return ResourceManager.GetString("LicenseTime", resourceCulture);
            }
        }
        
        internal static string LicenseKeyValid {
            get {
                return ResourceManager.GetString("LicenseKeyValid", resourceCulture);
            }
        }
        
        internal static string LicenseNoKey {
            get {
                return ResourceManager.GetString("LicenseNoKey", resourceCulture);
            }
        }
        
        internal static string LicenseTrialDaysLeft {
            get {
                return ResourceManager.GetString("LicenseTrialDaysLeft", resourceCulture);
            }
        }
        
        internal static string LicenseTrialOver {
            get {
                return ResourceManager.GetString("LicenseTrialOver", resourceCulture);
            }
        }
        
        internal static string LicenseWrongMachine {
            get {
                return ResourceManager.GetString("LicenseWrongMachine", resourceCulture);
            }
        }
        
        internal static string NoCamera {
            get {
                return ResourceManager.GetString("NoCamera", resourceCulture);
            }
        }
        
        internal static string NoCameraInterfaceFound {
            get {
                return ResourceManager.GetString("NoCameraInterfaceFound", resourceCulture);
            }
        }
        
        internal static string NoLicense {
            get {
                return ResourceManager.GetString("NoLicense", resourceCulture);
            }
        }
        
        internal static string NotCalibrated {
            get {
                return ResourceManager.GetString("NotCalibrated", resourceCulture);
            }
        }
    }
}
