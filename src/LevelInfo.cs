/// <summary>
/// A level number paired with whether that level was completed.
/// </summary>
public class LevelInfo {
    public int Level;
    public bool Completed;
}
