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
                return _forcedStandardEnvironment;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set {
                _forcedStandardEnvironment = value;
            }
        }

        /// <summary>
        /// Builds the library's native custom environment object, to be handed to the component
        /// factory, from the custom environment's four paths (environment values 1 to 4: component
        /// path, common data path, user data path, default configuration file), each as a native
        /// copy. Returns null when there is no custom environment. Free it with
        /// DeleteNativeEnvironment after releasing the factory it was given to.
        /// </summary>
        internal static unsafe CCustomEnvironment* NewNativeEnvironment() {
            CCustomEnvironment* result = null;
            if (HasCustomEnvironment) {
                nuint size = (nuint)(24 * Module1.PointerScale);
                result = (CCustomEnvironment*)Module1.@new(size);
                Module1.memset(result, 0, size);
                *(int*)((nint)result + 4 * Module1.PointerScale) = 1;
                *(sbyte**)((nint)result + 8 * Module1.PointerScale) = Module1.NewString(_environment.ComponentPath);
                *(sbyte**)((nint)result + 12 * Module1.PointerScale) = Module1.NewString(_environment.CommonDataPath);
                *(sbyte**)((nint)result + 16 * Module1.PointerScale) = Module1.NewString(_environment.UserDataPath);
                *(sbyte**)((nint)result + 20 * Module1.PointerScale) = Module1.NewString(_environment.DefaultConfigFilePath);
            }
            return result;
        }

        /// <summary>
        /// Frees an object built by NewNativeEnvironment: its strings, then the object. Null does
        /// nothing.
        /// </summary>
        internal static unsafe void DeleteNativeEnvironment(CCustomEnvironment* environment) {
            if (environment != null) {
                Module1.Destroy(environment);
                Module1.delete(environment);
            }
        }

        private static IEnvironment _environment = null;
        private static bool _forcedStandardEnvironment = false;
    }
}
