using System.Security.Permissions;
namespace Checkers2D.Properties {
    internal class Resources {
        private static System.Resources.ResourceManager _resMgr;
        private static System.Globalization.CultureInfo _resCulture;
        internal Resources() {
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Resources.ResourceManager ResourceManager {
            get {
                if ((Checkers2D.Properties.Resources._resMgr == null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Checkers2D.Properties.Resources", typeof(Resources).Assembly);
                    Checkers2D.Properties.Resources._resMgr = temp;
                }
                return Checkers2D.Properties.Resources._resMgr;
            }
        }
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public static System.Globalization.CultureInfo Culture {
            get {
                return Checkers2D.Properties.Resources._resCulture;
            }
            set {
                Checkers2D.Properties.Resources._resCulture = value;
            }
        }
    }
}
