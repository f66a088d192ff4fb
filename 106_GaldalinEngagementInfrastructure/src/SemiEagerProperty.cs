namespace Galdalin.Engagement.Infrastructure
{
	using Galdalin.CommonLibrary.Infrastructure;

	/// <summary>Semi eager properties are used in cached entity objects to avoid loading all of the objects's properties
	/// into memory automatically as hard property can impact performance and memory usage significantly.</summary>
	/// <typeparam name="T">The instance type.</typeparam>
	public class SemiEagerProperty<T> : LazyProperty<T>
	{
		/// <summary>Initializes the specified <c>value</c>.</summary>
		/// <param name="value">The value.</param>
		public void Initialize(T value)
		{
			// Marks the value as loaded before storing it.
			Initialized = true;
			this.Value = value;
        }
    }
}
