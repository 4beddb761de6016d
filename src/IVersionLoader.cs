/*
 * Describes a version's files (file list, startup file, assembly and type) and reads a given byte
 * range from one file.
 */
namespace DataExchange.Root
{
    public interface IVersionLoader
    {
        string[] VersionFiles
        {
            get;
        }
        string StartupFile
        {
            get;
        }
        string StartupAssembly
        {
            get;
        }
        string StartupType
        {
            get;
        }
        byte[] LoadVersionFile(string file, int start, int length);
    }
}
