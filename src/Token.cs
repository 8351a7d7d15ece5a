using UnityEngine;

/// <summary>
/// A token on the board; TokenType is one of its BoardInfo.AvailableTokens.
/// </summary>
public class Token : MonoBehaviour {
    public string TokenType;
}
