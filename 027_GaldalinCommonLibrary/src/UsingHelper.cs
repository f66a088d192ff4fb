namespace Galdalin.CommonLibrary
{
	using System;

	using Galdalin.CommonLibrary.Tracing;

	/// <summary>
	///  Creating within a using ... block causes the IDisposable object to be disposed 
	///  as the block exists. With this, several objects passed in the constructor 
	///  can be used within one using block.
	/// IDisposable is implemented via the dispose pattern. All objects passed in the 
	/// constructor that implement IDisposable are disposed, in reverse order; the others are ignored.
	/// <example>
	/// using ( new UsingHelper(obj1, obj2))
	/// {
	/// }
	/// </example>
	/// </summary>
	public class UsingHelper : IDisposable
	{
		/// <summary>
		/// Holds the constructor arguments in order; null entries and non-disposable objects are
		/// allowed and skipped.
		/// </summary>
		readonly object[] _objects;
		bool _disposed;

		#region Constructors

		/// <summary>
		/// Accepts 1 object to use within a using block.
		/// <example>
		/// using ( new UsingHelper(obj1))
		/// {
		/// }
		/// </example>
		/// </summary>
		/// <param name="obj1"></param>
		public UsingHelper(object obj1)
		{
			// Each constructor fixes the array length, so at most six objects can be grouped
			// without nesting helpers.
			_objects = new[] { obj1 };
		}

		/// <summary>
		/// Accepts 2 objects to use within a using block.
		/// <example>
		/// using ( new UsingHelper(obj1, obj2))
		/// {
		/// }
		/// </example>
		/// </summary>
		/// <param name="obj1"></param>
		/// <param name="obj2"></param>
		public UsingHelper(object obj1, object obj2)
		{
			_objects = new[] { obj1, obj2 };
		}

		/// <summary>
		/// Accepts 3 objects to use within a using block.
		/// <example>
		/// using ( new UsingHelper(obj1, obj2, obj3))
		/// {
		/// }
		/// </example>
		/// </summary>
		/// <param name="obj1"></param>
		/// <param name="obj2"></param>
		/// <param name="obj3"></param>
		public UsingHelper(object obj1, object obj2, object obj3)
		{
			_objects = new[] { obj1, obj2, obj3 };
		}

		/// <summary>
		/// Accepts 4 objects to use within a using block.
		/// <example>
		/// using ( new UsingHelper(obj1, obj2, obj3, obj4))
		/// {
		/// }
		/// </example>
		/// </summary>
		/// <param name="obj1"></param>
		/// <param name="obj2"></param>
		/// <param name="obj3"></param>
		/// <param name="obj4"></param>
		public UsingHelper(object obj1, object obj2, object obj3,
		                   object obj4)
		{
			_objects = new[] { obj1, obj2, obj3, obj4 };
		}

		/// <summary>
		/// Accepts 5 objects to use within a using block.
		/// <example>
		/// using ( new UsingHelper(obj1, obj2, obj3, obj4, obj5))
		/// {
		/// }
		/// </example>
		/// </summary>
		/// <param name="obj1"></param>
		/// <param name="obj2"></param>
		/// <param name="obj3"></param>
		/// <param name="obj4"></param>
		/// <param name="obj5"></param>
		public UsingHelper(object obj1, object obj2, object obj3,
		                   object obj4, object obj5)
		{
			_objects = new[] { obj1, obj2, obj3, obj4, obj5 };
		}

		/// <summary>
		/// Accepts 6 objects to use within a using block.
		/// <example>
		/// using ( new UsingHelper(obj1, obj2, obj3, obj4, obj5, obj6))
		/// {
		/// }
		/// </example>
		/// </summary>
		/// <param name="obj1"></param>
		/// <param name="obj2"></param>
		/// <param name="obj3"></param>
		/// <param name="obj4"></param>
		/// <param name="obj5"></param>
		/// <param name="obj6"></param>
		public UsingHelper(object obj1, object obj2, object obj3,
		                   object obj4, object obj5, object obj6)
		{
			_objects = new[] { obj1, obj2, obj3, obj4, obj5, obj6 };
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		///  Disposes the objects passed in the constructor and
		///  suppresses finalization of this object.
		///  
		///  Do not re-implement this method.
		/// </summary>
		public void Dispose()
		{
			// Dispose(true) ignores its argument, so the same work would run from any caller.
			Dispose(true);
			// There is no finalizer in this class, so this call only matters for a derived type
			// that adds one.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose(bool disposing) executes in two distinct scenarios.
		/// If disposing equals true, the method has been called directly
		/// or indirectly by a user's code. Managed and unmanaged resources
		/// can be disposed.
		/// If disposing equals false, the method has been called by the
		/// runtime from inside the finalizer and you should not reference
		/// other objects. Only unmanaged resources can be disposed.
		/// </summary>
		/// <param name="bIgnored"></param>
		protected virtual void Dispose(bool bIgnored)
		{
			// The flag makes repeated Dispose calls a no-op, so no wrapped object is disposed
			// twice through this helper.
			if (!_disposed)
			{
				// Set before disposing so that a re-entrant call, or one made after a failure,
				// does nothing.
				_disposed = true;

				try
				{
					// See if any objects are IDisposable. If so, dispose it. 
					if (_objects != null)
					{
						// Reverse order mirrors nested using blocks: the last object passed, which
						// may depend on earlier ones, is released first.
						for (int i = _objects.Length - 1; i >= 0; --i)
						{
							var local = _objects[i] as IDisposable;
							local?.Dispose();
						}
					}
				}
				catch (Exception e)
				{
					// One exception stops the loop, so objects with a lower index than the failing
					// one stay undisposed; the error is only traced, not rethrown.
					GaldalinTrace.WriteException(e);
				}
			}
		}

		#endregion
	}
}
