namespace Calvalin.Mbm.ModelObject
{
    /// <summary>
    /// An object of a model (a contact, an SMS, a profile...) made by the ModelObjectFactory.
    /// </summary>
    public interface IModelObject
    {
    }
}
