/// <summary>
/// Four up and down press states, two for the player and two for the opponent.
/// </summary>
public enum click_statess {
PlayerUp,p_down,OpponentUp,op_down
}

public enum click_statess_oppont{Default,Up,down,UpPressed,down_d}

public enum click_statess_player{Default,Up,down,UpPressed,down_d}
