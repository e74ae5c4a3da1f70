namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents gender values identifying the user's gender.
    /// </summary>
    /// <remarks>For use in MediationNetworkExtrasSetting.AddKeyword.</remarks>
    public enum Gender
    {
        /// <summary>
        /// The gender is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// The gender is male.
        /// </summary>
        Male = 1,

        /// <summary>
        /// The gender is female.
        /// </summary>
        Female = 2,
    }
}
