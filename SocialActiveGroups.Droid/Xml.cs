/*
 * Holds Android resource identifiers as integer constants nested under the partial Resource class,
 * and each nested class's static constructor asks the Android runtime's ResourceIdManager to
 * update id values.
 */
namespace SocialActiveGroups.Droid {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
    public partial class Resource {
    
        public partial class Style {
            static Style() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Style() {
            }
        }
        
        public class Xml {
            
            // aapt resource value: 0x7f080000
            public const int network_security_config = 2131230720;
            
            // aapt resource value: 0x7f080001
            public const int xamarin_essentials_fileprovider_file_paths = 2131230721;
            
            static Xml() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            /// <summary>
            /// The private constructor keeps Xml from being instantiated, so it only groups
            /// constants.
            /// </summary>
            private Xml() {
            }
        }
    }
}
#pragma warning restore 1591
