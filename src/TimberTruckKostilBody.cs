/// <summary>
/// The timber truck body damper.
/// </summary>
public class TimberTruckKostilBody : kostilBody
{
}
