/// <summary>
/// The timber truck crane, driven as the logging truck crane.
/// </summary>
public class TimberTruckManipulator : LoggingTruckManipulator
{
}
