namespace Calvalin.Mbm.Text
{
    /// <summary>
    /// List of available regular expression filters.
    /// </summary>
    public enum RegExpressionSelection
  {
    /// <summary>
    /// No filtering using regular expressions.
    /// </summary>
    Own = 0,
        
    /// <summary>
    /// US or international phone numbers.
    /// </summary>
    PhoneNumber,
        
    /// <summary>
    /// A number not containing any other chars. All white space is removed.
    /// </summary>
    Number,
        
    /// <summary>
    /// Contact names. All white space is removed.
    /// </summary>
    ContactName,

    /// <summary>
    /// Both aliases equal Own, 0, so they also mean no filtering and are the default.
    /// </summary>
    None = Own,
    NoSelection = Own
  }
}
