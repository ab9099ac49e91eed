// The kind of a Danger that agents avoid or flee.

public enum dangerStatus
{
	None,
	ReallyMinor,
	Minor,
	MajorMinor,
	Major,
	Fire,
	FireSpewer,
	Gas,
	Haunting,
	Hole,
	Water,
	ConveyorBelt,
	SawBlade,
	Tracks,
	Targeted,
	Prison,
	Stop,
	BadMusic1,
	BadMusic2
}
