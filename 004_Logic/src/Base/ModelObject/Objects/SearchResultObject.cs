/*
 * Tells which kind of item a search result refers to.
 */
namespace Calvalin.Mbm.ModelObject
{
    public enum SearchResultObjectType { SMS, Contact, Group }
}
