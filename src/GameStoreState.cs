/// <summary>
/// Two values for a store: hidden, or showing on screen.
/// </summary>
public enum GameStoreState
{
    STORE_HIDDEN,
    STORE_SHOWING
}
