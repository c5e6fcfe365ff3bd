namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Values for gender supported by AdMob.
    /// </summary>
    public enum Gender : int
    {
        /// <summary>
        /// Do not specify gender
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Target gender male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// Target gender female.
        /// </summary>
        Female = 2
    }
}
