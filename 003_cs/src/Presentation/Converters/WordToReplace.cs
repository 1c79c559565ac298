/*
 * Names replaceable words with values 0 to 2.
 */
namespace Calvalin.Mbm.Converters
{
    internal enum WordToReplace
    {
        ModuleName,
        InstalledFWVersion,
        NewFWVersion,
        /// <summary>
        /// Model is an alias of ModuleName, so both are equal and share 0.
        /// </summary>
        Model = ModuleName
    }
}
