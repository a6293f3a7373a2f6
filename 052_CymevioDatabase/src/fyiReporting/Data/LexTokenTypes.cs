/*
 * Internal token kinds for a lexer, including an end-of-input marker.
 */
namespace fyiReporting.Data{
    internal enum LexTokenTypes
    {
        DATETIME = 0,
        STRING = 1,
        EOF = 2,
    }
}
