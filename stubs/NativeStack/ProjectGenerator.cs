// Stands in for the native fieldbus stack: the base of its schedule and code generators. It has no
// real generator: it reads the project file it is given, answers from whether it could and reports
// that through the registered messagers.

using System.IO;
using System.Runtime.InteropServices;
using RENNELIX.Codegen;

namespace RENNELIX
{
    /// <summary>
    /// A generator of the stand-in stack that works on an FF H1 project file (.ffd). Its listeners
    /// are messagers.
    /// </summary>
    internal abstract unsafe class ProjectGenerator : StackComponent
    {
        /// <summary>
        /// Runs an operation on the given project: reads the project file (see ReadProject) and
        /// reports to the messagers, under appId, an information (code 0) naming the operation,
        /// strategy, file and its size when it was read, else an error whose code is the status.
        /// Returns the status.
        /// </summary>
        protected uint Generate(string appId, string operation, SCG_STRATEGY strategy, sbyte* projectFilePath)
        {
            byte[] project;
            uint status = ReadProject(projectFilePath, out project);
            string path = Marshal.PtrToStringAnsi((nint)projectFilePath);
            if (status == (uint)TAPIError.Success)
            {
                ReportInformation(0, appId, operation + " (" + strategy + "): project " + path + " read, " + project.Length + " bytes");
            }
            else
            {
                ReportError(status, appId, operation + " (" + strategy + "): project " + path + " cannot be read");
            }
            return status;
        }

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
