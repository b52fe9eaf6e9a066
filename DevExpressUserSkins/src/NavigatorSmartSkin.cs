/*
 * Hands out a skin name and its lowercase, dot-ended form as a two-string array.
 */
namespace DevExpress.UserSkins {
    public class NavigatorSmartSkin {
        public NavigatorSmartSkin() {
        }
        public string[] SkinInfo1 {
            get {
                // Built anew per read, so caller edits never persist.
                return new string[] { 
                    "NavigatorSmartSkin",
                    "navigatorsmartskin."
                };
            }
        }
    }
}
