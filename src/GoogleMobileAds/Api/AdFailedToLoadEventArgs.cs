namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Event args passed in a failed to load ad event. 
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the error message with details of the
        /// ad failure.
        /// </summary>
        /// <value>The message.</value>
        public String Message { get; set; }
    }
}
