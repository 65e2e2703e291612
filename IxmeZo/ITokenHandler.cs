/*
 * Callback that turns a token's content and optional default into replacement text.
 */
namespace IxmeZo
{
    internal interface ITokenHandler
    {
        string HandleToken(string content, string defaultValue);
    }
}
