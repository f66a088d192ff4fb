/*
 * Success-or-failure wrapper for deserialization. The private constructor means instances come
 * only from Fail, which leaves Value at default, or from Succeed.
 */
namespace Galdalin.CommonLibrary.AWS
{
	public class DeserializeResult<T>
	{
		private DeserializeResult()
		{
		}

		public bool Succeeded { get; private set; }

		public string ErrorMessage { get; set; }

		public T Value { get; private set; }

		public static DeserializeResult<T> Fail(string message)
		{
			return new DeserializeResult<T>
			{
				Succeeded = false,
				ErrorMessage = message,
			};
		}

		public static DeserializeResult<T> Succeed(T t)
		{
			return new DeserializeResult<T>
			{
				Succeeded = true,
				Value = t,
			};
		}
	}
}
