namespace Calvalin.Mbm.Enums
{
    /// <summary>
    /// Comparison the comparer converters make.
    /// </summary>
    public enum CompareType
    {
        Equal = 0,
        Greater = 1,
        GreaterEqual = 2,
        Less = 3,
        LessEqual = 4,

        IsEqual = Equal,
        IsLess = Less,
    }
}
