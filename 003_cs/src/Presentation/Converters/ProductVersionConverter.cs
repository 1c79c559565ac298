namespace Calvalin.Mbm.Converters
{
    /// <summary>
    /// Used in experession XAML to specify which Product version information to return.
    /// </summary>
    public enum ProductVersionFormat
    {
        /// <summary>
        /// Product number and product version formatted as "5/ELogic/R2A"
        /// </summary>
        ProductVersionRState,

        /// <summary>
        /// Product number without leading '5'. For instance "ELogic".
        /// </summary>
        ProductNumber,

        /// <summary>
        /// RState, for instance "R2A".
        /// </summary>
        RState,

        /// <summary>
        /// Version number, for instance "R2A".
        /// </summary>
        VersionNumber,

        /// <summary>
        /// Format of the Wireless Manager status (about) information: as ProductVersionRState.
        /// </summary>
        WmStatus = ProductVersionRState
    }
}
