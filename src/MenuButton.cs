/// <summary>
/// Four menu actions, with Play as zero and Setting_back as three.
/// </summary>
public enum MenuButton{  Play ,Back,Adsfree ,Setting_back }
