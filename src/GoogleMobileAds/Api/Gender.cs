namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum containing the possible values for specifying the gender of a user
    /// for ad targeting.
    /// <para>
    /// See use of setGender here
    /// https://developers.google.com/admob/android/targeting.
    /// </para>
    /// <para>
    /// See use of setGender here https://developers.google.com/mobile-ads-sdk/docs/interstitial/ios#other_optional_properties.
    /// </para>
    /// <para>
    /// See use of setGender here https://developers.google.com/mobile-ads-sdk/docs/banner/ios#other_optional_properties.
    /// </para>
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is the first value and so the default.
        /// </summary>
        Unknown,
        Male,
        Female,
    }
}
