/// <summary>
/// Item kinds that TaskController.IncrementItem counts per type.
/// </summary>
public enum ItemType
{
    LogInCart
}
