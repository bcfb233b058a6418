/// <summary>
/// Marks a component whose data GameManager loads from storage.
/// </summary>
public interface IUserData
{
}
