/// <summary>
/// Two sides, with Player as the default zero value and Opponent as one.
/// </summary>
public enum Teams{Player ,Opponent }
