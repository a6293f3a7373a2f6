/*
 * Delegate for handlers of feature data row change events.
 */
namespace SharpMap.Data{
    public delegate void FeatureDataRowChangeEventHandler(object sender, FeatureDataRowChangeEventArgs e);
}
