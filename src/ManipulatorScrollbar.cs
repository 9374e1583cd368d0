/// <summary>
/// The tow truck crane scrollbar.
/// </summary>
public class ManipulatorScrollbar : LoggingTruckManipulatorScrollbar
{
}
