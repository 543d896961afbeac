namespace RENNELIX {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using RENNELIX.Common;

    /// <summary>
    /// Process-wide settings that choose between a custom environment and the forced standard one.
    /// </summary>
    public class TLibrary {
        /// <summary>
        /// Throws InvalidArgument while the standard environment is forced. Otherwise it creates
        /// one empty TEnvironment on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static IEnvironment GetCustomEnvironment() {
            if (_forcedStandardEnvironment) {
                throw new TAPIException(TAPIError.InvalidArgument);
            }
            IEnvironment result;
            // The lazy creation is not locked, so two threads calling first at once can each build
            // an instance.
            if (_environment == null) {
                _environment = new TEnvironment();
                result = _environment;
            }
            else {
                result = _environment;
            }
            return result;
        }

        /// <summary>
        /// Reports false whenever the standard environment is forced, even if a custom one was
        /// already created.
        /// </summary>
        public static bool HasCustomEnvironment {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                bool result;
                if (_forcedStandardEnvironment) {
                    result = false;
                }
                else {
                    result = _environment != null;
                }
                return result;
            }
        }

        public static bool StandardEnvironment {
            [return: MarshalAs(UnmanagedType.U1)]
            get {
                bool result = _forcedStandardEnvironment;
                return result;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                _forcedStandardEnvironment = value;
            }
        }
        private static IEnvironment _environment = null;
        private static bool _forcedStandardEnvironment = false;
    }
}
