// Project class (written from its callers): file endings of the downloaded update packages that are unzipped after download (updater tests for ".kpz" and ".zip").
namespace CyviDor
{
    public class UpdateFile
    {
        public const string KpzSuffixes = ".kpz";
        public const string ZipSuffixes = ".zip";
    }
}
