namespace ZenveTec {
    public enum CommonOrientation
    {
        Portrait,
        Landscape
    }

    /// <summary>
    /// Names are sent to the tracking URL as they are
    /// </summary>
    public enum AnalyticsType
    {
        portrait,
        landscape
    }

    /// <summary>
    /// Names are sent to the tracking URL as they are
    /// </summary>
    public enum AnalyticsImpression
    {
        show,
        click
    }
}
