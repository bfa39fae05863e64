/// <summary>
/// Player ids of the two player entities; they equal the Rewired player ids, so player 1 is 0.
/// </summary>
public static class PlayerId
{
    public const int Player1 = RewiredConsts.Player.Player_1;
    public const int Player2 = RewiredConsts.Player.Player_2;
}
