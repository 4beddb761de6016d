/*
 * Converts data of a named type between two version strings; the Can method reports whether
 * conversion applies.
 */
namespace DataExchange.Root
{
    public interface IVersionConverter
    {
        bool CanPrepareVersionSpecificData(string versionFrom, string versionInto, string dataType);
        object PrepareVersionSpecificData(string versionFrom, string versionInto, string dataType, object dataToPrepare);
    }
}
