/// <summary>
/// Lists twelve menu button identifiers, with Play as the default zero value.
/// </summary>
public enum ButtonType {
Play ,Setting ,MoreGames, About ,MoreApps, Rateus, Credit,Exit,QuickPlay,Tournament,NewTournament,Back
}
