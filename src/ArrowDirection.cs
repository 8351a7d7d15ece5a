/// <summary>
/// Four directions an arrow can point: right, down, left, up.
/// </summary>
public enum ArrowDirection {
    Right,
    Down,
    Left,
    Up
}
