/// <summary>
/// Marks a button that opens a menu window.
/// </summary>
public interface IMenuButton
{
} // end public interface
