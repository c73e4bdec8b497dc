/// <summary>
/// Event caching options stored as a byte; values 1 to 3 are marked obsolete, and no member takes 8
/// or 9.
/// </summary>
public enum EventCaching : byte
{
    DoNotCache = 0,
    [System.Obsolete]
    MergeCache = 1,
    [System.Obsolete]
    ReplaceCache = 2,
    [System.Obsolete]
    RemoveCache = 3,
    AddToRoomCache = 4,
    AddToRoomCacheGlobal = 5,
    RemoveFromRoomCache = 6,
    RemoveFromRoomCacheForActorsLeft = 7,
    SliceIncreaseIndex = 10,
    SliceSetIndex = 11,
    SlicePurgeIndex = 12,
    SlicePurgeUpToIndex = 13
}
