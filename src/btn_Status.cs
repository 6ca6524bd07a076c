/// <summary>
/// Two navigation directions, with Next as zero and Back as one.
/// </summary>
public enum btn_Status{Next,Back}
