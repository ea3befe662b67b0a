namespace GoogleMobileAds.Api {
    /// <summary>
    /// Options for the gender field of an ad request.
    /// </summary>
    public enum Gender {
      /// <summary>
      /// The user’s gender is not known.
      /// </summary>
      Unknown,

      /// <summary>
      /// The user is a male.
      /// </summary>
      Male,

      /// <summary>
      /// The user is a female.
      /// </summary>
      Female
    }
}
