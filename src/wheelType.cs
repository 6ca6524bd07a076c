/// <summary>
/// Wheel roles; wheelTypes repeats the same members in the same order, so integer casts between
/// them keep the names matched.
/// </summary>
public enum wheelType {
	Steer,
	SteerAndMotor,
	Motor ,
	JustAWheel,
}
public enum wheelTypes {
	Steer,
	SteerAndMotor,
	Motor ,
	JustAWheel,
}
