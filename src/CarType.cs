/// <summary>
/// Eight car kinds, Track1 to Track8, held in CarView.type.
/// </summary>
public enum CarType
{
    Track1, Track2, Track3, Track4, Track5, Track6, Track7, Track8
}
