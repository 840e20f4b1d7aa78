/// <summary>
/// Holds seven named states covering touches, character movement, and camera zoom or rotation.
/// </summary>
public enum ControlStateMap
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
};
