/*
 * Holds the current player profile, created on first use.
 */
public class GameProfiles
{
    private static GameProfile current;

    public static GameProfile Current
    {
        get
        {
            if (current == null)
            {
                current = new GameProfile();
            }
            return current;
        }
        set
        {
            current = value;
        }
    }
}
