// Stand-in for Stan's Assets IOS Native / Android Native: the shared singleton pattern and result models.
namespace SA.Common.Pattern
{
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
		static T s_Instance;
		public static T Instance => s_Instance ??= new T();
	}
}

namespace SA.Common.Models
{
	public class Error
	{
		public int Code;
		public string Message;
		public Error(int code, string message) { Code = code; Message = message; }
	}

	public class Result
	{
		public Error Error;
		public bool IsSucceeded => Error == null;
		public Result(Error error = null) { Error = error; }
	}
}
