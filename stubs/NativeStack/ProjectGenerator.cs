// Stands in for the native fieldbus stack: the base of its schedule and code generators. It has no
// real generator: it reads the project file it is given and answers from whether it could.

using System.IO;
using System.Runtime.InteropServices;

namespace RENNELIX
{
    /// <summary>
    /// A generator of the stand-in stack that works on an FF H1 project file (.ffd).
    /// </summary>
    internal abstract unsafe class ProjectGenerator : StackComponent
    {
        /// <summary>
        /// Reads the project file at the given native path. Success when it was read; InvalidPointer
        /// for a null path; ItemNotFound when there is no such file or it cannot be read.
        /// </summary>
        protected uint ReadProject(sbyte* projectFilePath, out byte[] project)
        {
            project = null;
            if (projectFilePath == null)
            {
                return (uint)TAPIError.InvalidPointer;
            }
            string path = Marshal.PtrToStringAnsi((nint)projectFilePath);
            try
            {
                project = File.ReadAllBytes(path);
            }
            catch (IOException)
            {
                return (uint)TAPIError.ItemNotFound;
            }
            catch (System.UnauthorizedAccessException)
            {
                return (uint)TAPIError.ItemNotFound;
            }
            catch (System.ArgumentException)
            {
                return (uint)TAPIError.ItemNotFound;
            }
            return (uint)TAPIError.Success;
        }
    }
}
