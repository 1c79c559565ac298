/*
 * Signature of ModelEvent on IModel and IModelComponent: the sender and its ModelEventArgs.
 */
namespace Calvalin.Mbm.Model
{
    public delegate void ModelEventHandler(object sender, ModelEventArgs e);
}
