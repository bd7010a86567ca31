/// <summary>
/// Measurement units for cooking ingredient amounts: spoon, cup, bowl, piece.
/// </summary>
public enum IngredientUnit
{
    Spoon,
    Cup,
    Bowl,
    Piece,
}
