/// <summary>
/// A copy that returns its own type (System.ICloneable returns object). Used for the lists that a
/// save point keeps.
/// </summary>
public interface ICloneable<T>
{
	T Clone();
}
