namespace GoogleMobileAds.Api
{
    // 摘要:
    //     The desired gender to be targeted.
    public enum Gender
    {
        // 摘要:
        //     Unknown gender.
        Unknown,
        // 摘要:
        //     Male.
        Male,
        // 摘要:
        //     Female.
        Female
    }
}
