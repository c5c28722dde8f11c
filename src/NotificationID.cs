    /// <summary>
    /// Byte ids for game notifications; values start at 1 and skip 5.
    /// </summary>
    public enum NotificationID : byte
    {
        LuckyTime      = 1,
        CoffeTime      = 2,
        RadioActive    = 3,
        LastFortress   = 4,
        BuildingTime   = 6
    }
