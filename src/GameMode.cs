/// <summary>
/// The three game modes, in the order of the stored "gamemode" values 0, 1 and 2.
/// </summary>
public enum GameMode { TimeMode, CollectMode, ExploreMode }
