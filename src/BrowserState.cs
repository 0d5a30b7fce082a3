namespace CheetahRobot.Common
{
    /// <summary>
    /// Members are numbered from 0 in order, so Idle is the default value and inserting a member
    /// shifts later numbers.
    /// </summary>
    public enum BrowserState
    {
        /// <summary>
        /// کاربر سیستم وضعیت محاوره ای را انتخاب کردهاست
        /// </summary>
        Idle,

        BrowserExeDoesNotFound,

        StartingDriver,

        UserDataDirLocked,

        LoadingBrokerSite,

        WaitingForPageElements,

        WaitForPageElementsExpired,

        GeneralDriverError,

        /// <summary>
        /// مرورگر بسته شده است
        /// </summary>
        BrowserCloesed,

        Success
    }
}
