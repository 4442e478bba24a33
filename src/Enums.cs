/// <summary>
/// Plain enums. NotifyStateChange and turn list off and on in opposite order, so their integer
/// values do not match.
/// </summary>
public enum OState{
	Solid, Marked, Transparent, Highlighted, Hidden, DestroyFSM, None
}
public enum GState{
	Solid, Transparent, Hidden, None
}
public enum NotifyStateChange{
	off, on
}
public enum turn{
	on, off
}
public enum IMGFormat{
	Tga, Jpg
}
