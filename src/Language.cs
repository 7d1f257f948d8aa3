/// <summary>
/// The game's languages. The value is also the index of the language's child under the language
/// button, so the order matters.
/// </summary>
public enum Language
{
    English,
    BahasaIndonesia
}
